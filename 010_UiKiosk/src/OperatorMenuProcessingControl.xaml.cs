using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class OperatorMenuProcessingControl : UserControl
    {
        public OperatorMenuProcessingControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<DialogMessageViewModel>();
        }
    }
}
