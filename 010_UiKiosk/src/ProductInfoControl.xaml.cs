using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ProductInfoControl : UserControl
    {
        public ProductInfoControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ProductInfoViewModel>();
        }
    }
}
