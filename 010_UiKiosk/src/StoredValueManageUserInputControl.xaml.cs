/*
 * User input view whose DataContext, set after InitializeComponent, is
 * StoredValueManageUserInputViewModel resolved from the app's service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class StoredValueManageUserInputControl : UserControl
    {
        public StoredValueManageUserInputControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<StoredValueManageUserInputViewModel>();
        }
    }
}
