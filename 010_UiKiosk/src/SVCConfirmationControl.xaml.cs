/*
 * Confirmation view that takes SVCConfirmationViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class SVCConfirmationControl : UserControl
    {
        public SVCConfirmationControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<SVCConfirmationViewModel>();
        }
    }
}
