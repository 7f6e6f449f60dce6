/*
 * Configuration failure view whose DataContext, set after InitializeComponent, is
 * UserAccountConfigurationFailViewModel resolved from the app's service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class UserAccountConfigurationFailControl : UserControl
    {
        public UserAccountConfigurationFailControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<UserAccountConfigurationFailViewModel>();
        }
    }
}
