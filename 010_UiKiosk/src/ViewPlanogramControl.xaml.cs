/*
 * Planogram view that takes ViewPlanogramViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ViewPlanogramControl : UserControl
    {
        public ViewPlanogramControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ViewPlanogramViewModel>();
        }
    }
}
