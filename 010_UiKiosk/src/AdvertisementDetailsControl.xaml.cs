/*
 * Builds the advertisement details view and binds it to an AdvertisementDetailsViewModel resolved
 * from the application's service container.
 */
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for AdvertisementDetailsControl.xaml
    /// </summary>
    public partial class AdvertisementDetailsControl : UserControl
    {
        public AdvertisementDetailsControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AdvertisementDetailsViewModel>();
        }
    }
}
