/*
 * Swipe-card view that takes SVCSwipeCardViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class SVCSwipeCardControl : UserControl
    {
        public SVCSwipeCardControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<SVCSwipeCardViewModel>();
        }
    }
}
