/*
 * Account failure view that takes UserAccountFailureViewModel from the app's service container as
 * its DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class UserAccountFailControl : UserControl
    {
        public UserAccountFailControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<UserAccountFailureViewModel>();
        }
    }
}
