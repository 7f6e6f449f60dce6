/*
 * Loads the administration menu's markup and binds it to the AdminMainMenuViewModel resolved from
 * the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AdminMainMenuControl : UserControl
    {
        public AdminMainMenuControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AdminMainMenuViewModel>();
        }
    }
}
