using CommunityToolkit.Mvvm.ComponentModel;

namespace Ui.Kiosk
{
    // Ad banner and cash box screens: nothing opens them or reads them.
    public class AdBannerViewModel : ObservableObject { }
}
