using CommunityToolkit.Mvvm.ComponentModel;

namespace Ui.Kiosk
{
    // View models IocContainer registers that no screen or code uses yet; they hold nothing.
    public class AddCashProcessingViewModel : ObservableObject { }
    public class AddCreditProcessingViewModel : ObservableObject { }
    public class AddCreditFailureViewModel : ObservableObject { }
    public class AddCreditSuccessViewModel : ObservableObject { }
    public class AddCreditPresentCardViewModel : ObservableObject { }
    public class AdminLogInViewModel : ObservableObject { }
    public class AdminLogOutViewModel : ObservableObject { }
    public class ChangePinViewModel : ObservableObject { }
    public class DebugStatusViewModel : ObservableObject { }
    public class LanguageViewModel : ObservableObject { }
    public class PendingTransactionViewModel : ObservableObject { }
    public class RedeemPromoCodeProcessingViewModel : ObservableObject { }
    public class RedeemPromoCodeFailureViewModel : ObservableObject { }
    public class RedeemPromoCodeSuccessViewModel : ObservableObject { }
    public class ScreenSaverViewModel : ObservableObject { }
}
