/*
 * Code-behind for the add-credit control: it loads the XAML, then binds a container-resolved
 * AddCreditViewModel.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AddCreditControl : UserControl
    {
        public AddCreditControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AddCreditViewModel>();
        }
    }
}
