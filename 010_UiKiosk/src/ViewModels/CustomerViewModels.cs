using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Language;
using Service.Session;
using Service.ShoppingCart;

namespace Ui.Kiosk
{
    // Ad banner and cash box screens: nothing opens them or reads them.
    public class AdBannerViewModel : ObservableObject { }
    public class CashBoxRemovedViewModel : ObservableObject { }

    /// <summary>
    /// Portrait layout's twin for a wide screen: the same content, hot buttons and menu.
    /// </summary>
    public class LandscapeViewModel : PotraitViewModel
    {
        public LandscapeViewModel(IEquipmentRepository equipmentRepository) : base(equipmentRepository)
        {
        }
    }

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

    /// <summary>
    /// Help dialog; CompanyInfo (set before it opens) adds the operator's company text for
    /// customers.
    /// </summary>
    public class HelpViewModel : ObservableObject
    {
        private bool companyInfo;
        public bool CompanyInfo
        {
            get => companyInfo;
            set { SetProperty(ref companyInfo, value); OnPropertyChanged(nameof(CompanyInfoVisibility)); }
        }
        public Visibility CompanyInfoVisibility => CompanyInfo ? Visibility.Visible : Visibility.Collapsed;
        public string HelpText { get; }
        public string CompanyInfoText { get; }
        public ICommand CloseCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public HelpViewModel(ILanguageService languageService)
        {
            HelpText = languageService.GetValue("HELP");
            CompanyInfoText = languageService.GetValue("VE_INFO_HELP");
        }
    }

    /// <summary>
    /// Details of the advertisement tapped on the home screen.
    /// </summary>
    public class AdvertisementDetailsViewModel : ObservableObject
    {
        private Advertisement promo;
        public Advertisement Promo
        {
            get => promo;
            set { SetProperty(ref promo, value); OnPropertyChanged(nameof(PromoImage)); }
        }

        public ImageSource PromoImage
        {
            get
            {
                if (Promo?.DataFile?.Data == null)
                {
                    return null;
                }
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(Promo.DataFile.Data);
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                return image;
            }
        }

        public ICommand CloseCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));
    }

    /// <summary>
    /// Tells that the product is age restricted: an attendant's PIN adds it, cancel drops it.
    /// </summary>
    public class AgeRestrictionsViewModel : ObservableObject
    {
        public string AgeRestrictionText { get; }
        public string OkText { get; }
        public string CancelText { get; }
        public ICommand EnterPinCommand { get; }
        public ICommand CancelCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public AgeRestrictionsViewModel(ILanguageService languageService)
        {
            AgeRestrictionText = languageService.GetValue("AGE_RESTRICTION");
            OkText = languageService.GetValue("OK");
            CancelText = languageService.GetValue("CANCEL");
            EnterPinCommand = new RelayCommand(() =>
            {
                App.Current.Services.GetService<LogInViewModel>().AgeRestrictionLogin = true;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 20000 }, Notification = "AgeRestrictionLogin" });
            });
        }
    }

    public class AgeRestrictionsPinFailedViewModel : ObservableObject
    {
        public string PinFailedText { get; }
        public ICommand OkCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public AgeRestrictionsPinFailedViewModel(ILanguageService languageService)
        {
            PinFailedText = languageService.GetValue("PIN_WRONG_ENTERED");
        }
    }

    /// <summary>
    /// PIN entry for the operator menu (OperatorMenuLogin), for an age-restricted product
    /// (AgeRestrictionLogin) or else for the administration menu. The PIN is the kiosk's
    /// AGERESTRICTION_PIN setting.
    /// </summary>
    public class LogInViewModel : ObservableObject
    {
        private readonly IConfigurationService configurationService;
        private readonly ISessionService sessionService;
        private string pinEntry;
        private string pinDigits = string.Empty;
        private Visibility pinErrorTextVisibility = Visibility.Collapsed;

        public bool isAgeRestrictionPinSuccess { get; set; }
        public bool OperatorMenuLogin { get; set; }
        public bool AgeRestrictionLogin { get; set; }

        public string PinEntry { get => pinEntry; set => SetProperty(ref pinEntry, value); }
        public string PinErrorText { get; }
        public Visibility PinErrorTextVisibility { get => pinErrorTextVisibility; set => SetProperty(ref pinErrorTextVisibility, value); }
        public string SignInText { get; }
        public string CancelText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand LogInCommand { get; }
        public ICommand CancelCommand { get; }

        public LogInViewModel(IConfigurationService configurationService, ISessionService sessionService, ILanguageService languageService)
        {
            this.configurationService = configurationService;
            this.sessionService = sessionService;
            PinErrorText = languageService.GetValue("PIN_WRONG_ENTERED");
            SignInText = languageService.GetValue("SIGNIN");
            CancelText = languageService.GetValue("CANCEL");
            ViewLoadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
            {
                // The PIN is shown masked; its digits are kept apart.
                if (m.isKeyboardOpen && m.TextBoxName == nameof(PinEntry))
                {
                    pinDigits = m.AllUserEntry ?? string.Empty;
                    PinEntry = string.IsNullOrEmpty(m.HideEntryForPasswords) ? m.AllUserEntry : m.HideEntryForPasswords;
                }
            }));
            ViewUnloadedCommand = new RelayCommand(() =>
            {
                WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
                pinDigits = string.Empty;
                PinEntry = string.Empty;
                PinErrorTextVisibility = Visibility.Collapsed;
            });
            LogInCommand = new RelayCommand(LogIn);
            CancelCommand = new RelayCommand(Cancel);
        }

        private void LogIn()
        {
            bool valid = pinDigits == configurationService.GetValue(SettingNames.AGERESTRICTION_PIN, 1234).ToString();

            if (AgeRestrictionLogin)
            {
                AgeRestrictionLogin = false;
                if (valid)
                {
                    isAgeRestrictionPinSuccess = true;
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" });
                    App.Current.Services.GetService<ShoppingCartViewModel>().ReSendTheProduct();
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(AgeRestrictionsPinFailedControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 5000 }, Notification = "AgeRestrictionsPinFailed" });
                }
                return;
            }

            if (!valid)
            {
                PinErrorTextVisibility = Visibility.Visible;
                return;
            }

            if (OperatorMenuLogin)
            {
                OperatorMenuLogin = false;
                sessionService.GetActivity<IOperatorMenuActivity>(true);
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(OperatorMenuControl), Notification = "OperatorMenu" });
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage { UserControlType = typeof(AdminMainMenuControl), Notification = "ShowMenu" });
            }
        }

        private void Cancel()
        {
            OperatorMenuLogin = false;
            AgeRestrictionLogin = false;
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" });
        }
    }

    /// <summary>
    /// Asks before the last unit of a product leaves the cart.
    /// </summary>
    public class RemoveProductConfirmationViewModel : ObservableObject
    {
        private readonly IShoppingCartService shoppingCartService;
        private ShoppingCartItem selectedProduct;

        public ShoppingCartItem SelectedProduct { get => selectedProduct; set => SetProperty(ref selectedProduct, value); }
        public string YesText { get; }
        public string NoText { get; }
        public ICommand YesCommand { get; }
        public ICommand NoCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public RemoveProductConfirmationViewModel(IShoppingCartService shoppingCartService, ILanguageService languageService)
        {
            this.shoppingCartService = shoppingCartService;
            YesText = languageService.GetValue("YES");
            NoText = languageService.GetValue("NO");
            YesCommand = new RelayCommand(() =>
            {
                shoppingCartService.RemoveItem(SelectedProduct.Product, false);
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" });
            });
        }
    }

    /// <summary>
    /// Stored-value payment refused for want of funds.
    /// </summary>
    public class CheckoutFailureInsufficientFundsViewModel : ObservableObject
    {
        private TransactionData transaction;
        public TransactionData Transaction { get => transaction; set { SetProperty(ref transaction, value); OnPropertyChanged(nameof(BalanceText)); } }
        public string BalanceText => Transaction?.StoredValueInfo != null ? Transaction.StoredValueInfo.Balance.ToString("c") : string.Empty;
        public string OkText { get; }
        public string CancelText { get; }
        public ICommand OkCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "OK" }));
        public ICommand CancelCommand { get; }

        public CheckoutFailureInsufficientFundsViewModel(ISessionService sessionService, ILanguageService languageService)
        {
            OkText = languageService.GetValue("OK");
            CancelText = languageService.GetValue("CANCEL");
            CancelCommand = new RelayCommand(() =>
            {
                sessionService.ResetActivities();
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "Cancel" });
            });
        }
    }

    /// <summary>
    /// Account the customer tried to register exists already: log in to it or cancel.
    /// </summary>
    public class StoredValueExistingAccountViewModel : ObservableObject
    {
        private TransactionData transaction;
        public TransactionData Transaction { get => transaction; set => SetProperty(ref transaction, value); }
        public string LogInText { get; }
        public string CancelText { get; }
        public ICommand LogInCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInAccountControl), Notification = "LogInExistingAccount" }));
        public ICommand CancelCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public StoredValueExistingAccountViewModel(ILanguageService languageService)
        {
            LogInText = languageService.GetValue("LOGIN_HERE");
            CancelText = languageService.GetValue("CANCEL");
        }
    }
}
