/*
 * Processing view whose DataContext, set after InitializeComponent, is
 * StoredValueManageProcessingViewModel resolved from the app's service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class StoredValueManageProcessingControl : UserControl
    {
        public StoredValueManageProcessingControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<StoredValueManageProcessingViewModel>();
        }
    }
}
