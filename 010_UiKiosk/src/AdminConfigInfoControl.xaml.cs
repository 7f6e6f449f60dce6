/*
 * Code-behind for the configuration info control: it loads the XAML, then binds a
 * container-resolved AdminConfigInfoViewModel.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AdminConfigInfoControl : UserControl
    {
        public AdminConfigInfoControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AdminConfigInfoViewModel>();
        }
    }
}
