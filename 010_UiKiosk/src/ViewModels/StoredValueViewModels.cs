using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Shared end of the account dialogs: a timed message that returns to the account screen.
    /// </summary>
    internal static class AccountDialogs
    {
        public static void ShowResult(string message)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var vm = App.Current.Services.GetService<DialogMessageViewModel>();
                vm.DialogMessage = message;
                vm.ReturnType = typeof(UserAccountControl);
                vm.DialogTimeout = new DialogTimeoutMessage { Timeout = 15000 };
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(DialogMessageControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "StoredValueResult" });
            });
        }

        public static void BackToAccount()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 15000 }, Notification = "StoredValueManageAccount" });
        }
    }

    /// <summary>
    /// Add cash to the account: bills inserted while the screen shows are counted, Done reloads
    /// the account with them.
    /// </summary>
    public class AddCashViewModel : ObservableObject
    {
        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        private IStoredValueCashReloadActivity activity;
        private string cashInsertedText;

        public TransactionData InfoTransaction { get; set; }
        public string AddCashText { get; }
        public string CashInsertedText { get => cashInsertedText; set => SetProperty(ref cashInsertedText, value); }
        public string DoneText { get; }
        public string CancelText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand DoneCommand { get; }
        public ICommand CancelCommand { get; }

        public AddCashViewModel(ISessionService sessionService, ILanguageService languageService)
        {
            this.sessionService = sessionService;
            this.languageService = languageService;
            AddCashText = languageService.GetValue("ADD_CASH");
            DoneText = languageService.GetValue("OK");
            CancelText = languageService.GetValue("CANCEL");
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            DoneCommand = new RelayCommand(() => activity.Reload());
            CancelCommand = new RelayCommand(Cancel);
        }

        private void ViewLoaded()
        {
            activity = sessionService.GetActivity<IStoredValueCashReloadActivity>(true);
            activity.CashInserted += Activity_CashInserted;
            activity.ReloadSuccess += Activity_ReloadSuccess;
            activity.ReloadFailure += Activity_ReloadFailure;
            activity.BeginReload(InfoTransaction);
            CashInsertedText = $"{languageService.GetValue("CASH_INSERTED")} {0m:c}";
        }

        private void ViewUnloaded()
        {
            activity.CashInserted -= Activity_CashInserted;
            activity.ReloadSuccess -= Activity_ReloadSuccess;
            activity.ReloadFailure -= Activity_ReloadFailure;
        }

        private void Activity_CashInserted(object sender, decimal amount)
        {
            Application.Current.Dispatcher.Invoke(() => CashInsertedText = $"{languageService.GetValue("CASH_INSERTED")} {amount:c}");
        }

        private void Activity_ReloadSuccess(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            AccountDialogs.ShowResult(languageService.GetValue("RELOAD_COMPLETED"));
        }

        private void Activity_ReloadFailure(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            Application.Current.Dispatcher.Invoke(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(AddCashFailureControl), Notification = "AddCashFailure" }));
        }

        private void Cancel()
        {
            sessionService.Complete(activity);
            AccountDialogs.BackToAccount();
        }
    }

    /// <summary>
    /// The cash reload failed; the inserted amount is kept by the credit handler for later.
    /// </summary>
    public class AddCashFailureViewModel : ObservableObject
    {
        public string FailureText { get; }
        public string OkText { get; }
        public ICommand OkCommand { get; } = new RelayCommand(AccountDialogs.BackToAccount);

        public AddCashFailureViewModel(ILanguageService languageService)
        {
            FailureText = string.Format(languageService.GetValue("CHECKOUT_FAILURE"), Environment.NewLine, string.Empty);
            OkText = languageService.GetValue("OK");
        }
    }

    /// <summary>
    /// Add credit to the account: the customer picks an amount (CREDITHANDLER_CREDITHANDLERCCRELOADAMOUNTS)
    /// and swipes the card that pays it.
    /// </summary>
    public class AddCreditViewModel : ObservableObject
    {
        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        private IStoredValueCreditReloadActivity activity;
        private Visibility presentCardVisibility = Visibility.Collapsed;

        public TransactionData InfoTransaction { get; set; }
        public List<string> ReloadAmounts { get; }
        public string AddCreditText { get; }
        public string PresentCardText { get; } = "SWIPE CARD";
        public string CancelText { get; }
        public Visibility PresentCardVisibility { get => presentCardVisibility; set => SetProperty(ref presentCardVisibility, value); }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand SelectAmountCommand { get; }
        public ICommand CancelCommand { get; }

        public AddCreditViewModel(ISessionService sessionService, ILanguageService languageService, IConfigurationService configurationService)
        {
            this.sessionService = sessionService;
            this.languageService = languageService;
            AddCreditText = languageService.GetValue("ADD_CREDIT");
            CancelText = languageService.GetValue("CANCEL");
            ReloadAmounts = (configurationService.GetValue(SettingNames.CREDITHANDLER_CREDITHANDLERCCRELOADAMOUNTS) ?? string.Empty)
                .Split(',').Select(x => x.Trim()).Where(x => decimal.TryParse(x, out _)).ToList();
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            SelectAmountCommand = new RelayCommand<string>(SelectAmount);
            CancelCommand = new RelayCommand(Cancel);
        }

        private void ViewLoaded()
        {
            activity = sessionService.GetActivity<IStoredValueCreditReloadActivity>(true);
            activity.ReloadSuccess += Activity_ReloadSuccess;
            activity.ReloadFailure += Activity_ReloadFailure;
            PresentCardVisibility = Visibility.Collapsed;
        }

        private void ViewUnloaded()
        {
            activity.ReloadSuccess -= Activity_ReloadSuccess;
            activity.ReloadFailure -= Activity_ReloadFailure;
        }

        private void SelectAmount(string amount)
        {
            activity.BeginReload(InfoTransaction, decimal.Parse(amount));
            PresentCardVisibility = Visibility.Visible;
        }

        private void Activity_ReloadSuccess(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            AccountDialogs.ShowResult(languageService.GetValue("RELOAD_COMPLETED"));
        }

        private void Activity_ReloadFailure(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            AccountDialogs.ShowResult(string.Format(languageService.GetValue("CHECKOUT_FAILURE"), Environment.NewLine, string.Empty));
        }

        private void Cancel()
        {
            sessionService.Complete(activity);
            AccountDialogs.BackToAccount();
        }
    }

    /// <summary>
    /// Redeem a promotion code onto the account.
    /// </summary>
    public class RedeemPromoCodeViewModel : ObservableObject
    {
        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        private IStoredValueRedeemPromoActivity activity;
        private string promoCodeEntry;

        public TransactionData InfoTransaction { get; set; }
        public string PromoCodeEntry { get => promoCodeEntry; set => SetProperty(ref promoCodeEntry, value); }
        public string RedeemPromoCodeText { get; }
        public string SubmitText { get; }
        public string CancelText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand SubmitCommand { get; }
        public ICommand CancelCommand { get; }

        public RedeemPromoCodeViewModel(ISessionService sessionService, ILanguageService languageService)
        {
            this.sessionService = sessionService;
            this.languageService = languageService;
            RedeemPromoCodeText = languageService.GetValue("REDEEM_PROMO_CODE");
            SubmitText = languageService.GetValue("SUBMIT");
            CancelText = languageService.GetValue("CANCEL");
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            SubmitCommand = new RelayCommand(Submit);
            CancelCommand = new RelayCommand(Cancel);
        }

        private void ViewLoaded()
        {
            PromoCodeEntry = string.Empty;
            activity = sessionService.GetActivity<IStoredValueRedeemPromoActivity>(true);
            activity.RedeemSuccess += Activity_RedeemSuccess;
            activity.RedeemFailure += Activity_RedeemFailure;
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => KeyboardEntry.Apply(this, m));
        }

        private void ViewUnloaded()
        {
            activity.RedeemSuccess -= Activity_RedeemSuccess;
            activity.RedeemFailure -= Activity_RedeemFailure;
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
        }

        private void Submit()
        {
            if (!string.IsNullOrWhiteSpace(PromoCodeEntry))
            {
                activity.Redeem(InfoTransaction, PromoCodeEntry.Trim());
            }
        }

        private void Activity_RedeemSuccess(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            AccountDialogs.ShowResult(languageService.GetValue("PROMOTIONAL_DISCOUNT"));
        }

        private void Activity_RedeemFailure(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            AccountDialogs.ShowResult(string.Format(languageService.GetValue("CHECKOUT_FAILURE"), Environment.NewLine, string.Empty));
        }

        private void Cancel()
        {
            sessionService.Complete(activity);
            AccountDialogs.BackToAccount();
        }
    }

    /// <summary>
    /// Collects the fingerprint scans (and for ELBENEX the billing zip code) and hands them to
    /// the fingerprint processing screen, which registers them.
    /// </summary>
    public class FingerprintRegistrationViewModel : ObservableObject
    {
        private const int RequiredScans = 4;
        private readonly ISessionService sessionService;
        private readonly IDeviceService deviceService;
        private readonly ILanguageService languageService;
        private readonly List<FingerprintData> enrollment = new List<FingerprintData>();
        private IFingerprintScanner fingerprintScanner;
        private string zipCode;
        private string scanText;

        public TransactionData InfoTransaction { get; set; }
        public string ZipCode { get => zipCode; set => SetProperty(ref zipCode, value); }
        public string ScanText { get => scanText; set => SetProperty(ref scanText, value); }
        public string CancelText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand CancelCommand { get; }

        public FingerprintRegistrationViewModel(ISessionService sessionService, IDeviceService deviceService, ILanguageService languageService)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.languageService = languageService;
            CancelText = languageService.GetValue("CANCEL");
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            CancelCommand = new RelayCommand(AccountDialogs.BackToAccount);
        }

        private void ViewLoaded()
        {
            enrollment.Clear();
            ZipCode = string.Empty;
            ScanText = $"{languageService.GetValue("SCAN_FINGERPRINT")} (1/{RequiredScans})";
            fingerprintScanner = deviceService.GetDevice<IFingerprintScanner>();
            fingerprintScanner.FingerprintScanned += FingerprintScanner_FingerprintScanned;
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => KeyboardEntry.Apply(this, m));
        }

        private void ViewUnloaded()
        {
            fingerprintScanner.FingerprintScanned -= FingerprintScanner_FingerprintScanned;
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
        }

        private void FingerprintScanner_FingerprintScanned(object sender, FingerprintData e)
        {
            sessionService.ActivityDetected(this, "FingerprintRegistration - Fingerprint Scanned");
            enrollment.Add(e);
            if (enrollment.Count < RequiredScans)
            {
                Application.Current.Dispatcher.Invoke(() => ScanText = $"{languageService.GetValue("SCAN_FINGERPRINT")} ({enrollment.Count + 1}/{RequiredScans})");
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                sessionService.GetActivity<IStoredValueFingerprintRegistrationActivity>(true).SetInfoTransaction(InfoTransaction);
                var processing = App.Current.Services.GetService<FingerprintRegistrationProcessingViewModel>();
                processing.Enrollment = new List<FingerprintData>(enrollment);
                processing.ZipCode = ZipCode;
                processing.Register = true;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(FingerprintRegistrationProcessingControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 10000 }, Notification = "FingerprintRegistration" });
            });
        }
    }
}
