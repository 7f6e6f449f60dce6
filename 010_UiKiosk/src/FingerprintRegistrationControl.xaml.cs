/*
 * Loads the fingerprint registration screen's markup and binds it to the
 * FingerprintRegistrationViewModel from the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class FingerprintRegistrationControl : UserControl
    {
        public FingerprintRegistrationControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<FingerprintRegistrationViewModel>();
        }
    }
}
