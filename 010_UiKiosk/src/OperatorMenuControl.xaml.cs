using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class OperatorMenuControl : UserControl
    {
        public OperatorMenuControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<OperatorMenuViewModel>();
        }
    }
}
