/*
 * Card info view that takes SVCCardInfoViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class SVCCardInfoControl : UserControl
    {
        public SVCCardInfoControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<SVCCardInfoViewModel>();
        }
    }
}
