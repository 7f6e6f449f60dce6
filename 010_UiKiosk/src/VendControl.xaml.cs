/*
 * Vend view that takes VendViewModel from the app's service container as its DataContext after
 * InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class VendControl : UserControl
    {
        public VendControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<VendViewModel>();
        }
    }
}
