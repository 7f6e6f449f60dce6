/*
 * Hosts the wide-screen layout, bound to the LandscapeViewModel taken from the app's service
 * container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class LandscapeControl : UserControl
    {
        public LandscapeControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<LandscapeViewModel>();
        }
    }
}
