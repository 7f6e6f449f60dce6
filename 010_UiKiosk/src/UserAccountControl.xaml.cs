/*
 * User account view that takes UserAccountViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class UserAccountControl : UserControl
    {
        public UserAccountControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<UserAccountViewModel>();
        }
    }
}
