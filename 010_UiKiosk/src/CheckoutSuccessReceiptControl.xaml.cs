/*
 * Loads the receipt variant of the success screen and binds it to CheckoutSuccessViewModel, the
 * same view model type the plain success screen uses.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class CheckoutSuccessReceiptControl : UserControl
    {
        public CheckoutSuccessReceiptControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CheckoutSuccessViewModel>();
        }
    }
}
