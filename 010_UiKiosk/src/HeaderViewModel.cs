using CommunityToolkit.Mvvm.ComponentModel;
using Service.Configuration;
using Service.Configuration.Enums;

namespace Ui.Kiosk
{
    /// <summary>
    /// Header of the main menu: the kiosk's name beside the clock and language bar.
    /// </summary>
    public class HeaderViewModel : ObservableObject
    {
        public string Name { get; }

        public HeaderViewModel(IConfigurationService configurationService)
        {
            Name = configurationService.GetValue(SettingNames.NAME);
        }
    }
}
