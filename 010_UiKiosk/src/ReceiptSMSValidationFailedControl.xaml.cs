using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ReceiptSMSValidationFailedControl : UserControl
    {
        public ReceiptSMSValidationFailedControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ReceiptSMSValidationFailedViewModel>();
        }
    }
}
