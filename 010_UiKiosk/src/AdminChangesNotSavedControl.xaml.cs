/*
 * Code-behind for the unsaved-changes prompt: it loads the XAML, then binds a container-resolved
 * AdminChangesNotSavedViewModel.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AdminChangesNotSavedControl : UserControl
    {
        public AdminChangesNotSavedControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AdminChangesNotSavedViewModel>();
        }
    }
}
