/*
 * Loads the registration failure screen's markup but binds it to the general
 * DialogMessageViewModel rather than a view model of its own.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class FingerprintRegistrationFailureControl : UserControl
    {
        public FingerprintRegistrationFailureControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<DialogMessageViewModel>();
        }
    }
}
