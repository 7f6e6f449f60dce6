using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ReceiptEmailControl : UserControl
    {
        public ReceiptEmailControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ReceiptEmailViewModel>();
        }
    }
}
