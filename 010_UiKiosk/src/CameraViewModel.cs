using CommunityToolkit.Mvvm.ComponentModel;

namespace Ui.Kiosk
{
    /// <summary>
    /// Camera preview of the device tests; no camera is served here, so it shows nothing.
    /// </summary>
    public class CameraViewModel : ObservableObject
    {
    }
}
