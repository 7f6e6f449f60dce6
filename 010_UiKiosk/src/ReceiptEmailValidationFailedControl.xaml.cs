using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ReceiptEmailValidationFailedControl : UserControl
    {
        public ReceiptEmailValidationFailedControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ReceiptEmailValidationFailedViewModel>();
        }
    }
}
