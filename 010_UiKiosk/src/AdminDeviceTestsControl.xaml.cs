/*
 * Loads the device tests screen's markup and binds it to the AdminDeviceTestsViewModel taken from
 * the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AdminDeviceTestsControl : UserControl
    {
        public AdminDeviceTestsControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AdminDeviceTestsViewModel>();
        }
    }
}
