/*
 * Loads the credit processing screen's markup and binds it to the
 * CheckoutProcessingCreditViewModel from the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class CheckoutProcessingCreditControl : UserControl
    {
        public CheckoutProcessingCreditControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CheckoutProcessingCreditViewModel>();
        }
    }
}
