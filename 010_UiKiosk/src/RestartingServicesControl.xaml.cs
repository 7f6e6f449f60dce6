/*
 * Hosts the restarting-services view, setting its DataContext after InitializeComponent to the
 * RestartingServicesViewModel from the app's service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class RestartingServicesControl : UserControl
    {
        public RestartingServicesControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<RestartingServicesViewModel>();
        }
    }
}
