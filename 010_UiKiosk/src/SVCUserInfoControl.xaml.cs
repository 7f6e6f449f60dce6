/*
 * User info view that takes SVCUserInfoViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class SVCUserInfoControl : UserControl
    {
        public SVCUserInfoControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<SVCUserInfoViewModel>();
        }
    }
}
