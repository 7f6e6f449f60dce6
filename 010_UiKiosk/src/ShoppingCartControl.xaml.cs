/*
 * Shopping cart view that takes ShoppingCartViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ShoppingCartControl : UserControl
    {
        public ShoppingCartControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ShoppingCartViewModel>();
        }
    }
}
