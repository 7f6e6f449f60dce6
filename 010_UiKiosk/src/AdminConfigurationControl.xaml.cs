/*
 * Code-behind for the configuration screen: it loads its markup, then sets the data context to the
 * AdminConfigurationViewModel resolved from the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AdminConfigurationControl : UserControl
    {
        public AdminConfigurationControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AdminConfigurationViewModel>();
        }
    }
}
