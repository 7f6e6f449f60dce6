/*
 * Code-behind for the ad banner control: it builds the XAML content and takes its
 * AdBannerViewModel from the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AdBannerControl : UserControl
    {
        public AdBannerControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AdBannerViewModel>();
        }
    }
}
