using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ProductListControl : UserControl
    {
        public ProductListControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ProductListViewModel>();
        }
    }
}
