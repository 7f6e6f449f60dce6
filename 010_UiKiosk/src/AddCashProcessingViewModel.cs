using CommunityToolkit.Mvvm.ComponentModel;

namespace Ui.Kiosk
{
    // View models IocContainer registers that no screen or code uses yet; they hold nothing.
    public class AddCashProcessingViewModel : ObservableObject { }
}
