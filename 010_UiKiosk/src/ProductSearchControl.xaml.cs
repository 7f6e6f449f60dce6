using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ProductSearchControl : UserControl
    {
        public ProductSearchControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ProductSearchViewModel>();
        }
    }
}
