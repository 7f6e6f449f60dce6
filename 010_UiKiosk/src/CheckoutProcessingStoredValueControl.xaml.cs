/*
 * Loads the stored-value processing screen's markup and sets its data context to the
 * CheckoutProcessingStoredValueViewModel from the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class CheckoutProcessingStoredValueControl : UserControl
    {
        public CheckoutProcessingStoredValueControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CheckoutProcessingStoredValueViewModel>();
        }
    }
}
