/*
 * Tiered pricing view that takes TieredPricingOptViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class TieredPricingOptControl : UserControl
    {
        public TieredPricingOptControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<TieredPricingOptViewModel>();
        }
    }
}
