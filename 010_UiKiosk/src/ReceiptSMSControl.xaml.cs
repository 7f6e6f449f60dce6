using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ReceiptSMSControl : UserControl
    {
        public ReceiptSMSControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ReceiptSMSViewModel>();
        }
    }
}
