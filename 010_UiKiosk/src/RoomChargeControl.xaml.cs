/*
 * Room charge view that takes RoomChargeViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class RoomChargeControl : UserControl
    {
        public RoomChargeControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<RoomChargeViewModel>();
        }
    }
}
