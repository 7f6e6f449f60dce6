using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class PotraitControl : UserControl
    {
        public PotraitControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<PotraitViewModel>();
        }
    }
}
