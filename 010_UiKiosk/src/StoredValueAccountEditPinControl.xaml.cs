/*
 * PIN editing view whose DataContext, set after InitializeComponent, is
 * StoredValueAccountEditPINViewModel resolved from the app's service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class StoredValueAccountEditPinControl : UserControl
    {
        public StoredValueAccountEditPinControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<StoredValueAccountEditPINViewModel>();
        }
    }
}
