/*
 * Loads the checkout success screen's markup and binds it to the CheckoutSuccessViewModel from the
 * app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class CheckoutSuccessControl : UserControl
    {
        public CheckoutSuccessControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CheckoutSuccessViewModel>();
        }
    }
}
