/*
 * Hosts the restart confirmation view, setting its DataContext after InitializeComponent to the
 * RestartConfirmationViewModel taken from the app's service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class RestartConfirmationControl : UserControl
    {
        public RestartConfirmationControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<RestartConfirmationViewModel>();
        }
    }
}
