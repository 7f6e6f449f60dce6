using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class RemoveProductConfirmationControl : UserControl
    {
        public RemoveProductConfirmationControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<RemoveProductConfirmationViewModel>();
        }
    }
}
