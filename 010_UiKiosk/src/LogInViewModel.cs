/*
 * Checks a PIN typed on the on-screen keyboard against the AGERESTRICTION_PIN setting and routes
 * by the mode flag the caller set. In age-restriction mode it reports pass or fail through dialogs
 * and re-sends the product to the cart. Operator mode opens the operator menu, and with neither
 * flag set the administration menu opens. Each flag is cleared when it is used or on Cancel.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Language;
using Service.Session;

namespace Ui.Kiosk
{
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
        /// <summary>
        /// Holds the real digits, while PinEntry shows the masked text; LogIn compares only this
        /// field.
        /// </summary>
        private string pinDigits = string.Empty;
        private Visibility pinErrorTextVisibility = Visibility.Collapsed;

        /// <summary>
        /// Set true on a correct age-restriction PIN; nothing here sets it back to false.
        /// </summary>
        public bool isAgeRestrictionPinSuccess { get; set; }
        /// <summary>
        /// If both flags are set, the age-restriction path runs first and returns, and this flag
        /// stays set.
        /// </summary>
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
            // Messages for any field other than PinEntry are ignored.
            ViewLoadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
            {
                // The PIN is shown masked; its digits are kept apart.
                if (m.isKeyboardOpen && m.TextBoxName == nameof(PinEntry))
                {
                    pinDigits = m.AllUserEntry ?? string.Empty;
                    PinEntry = string.IsNullOrEmpty(m.HideEntryForPasswords) ? m.AllUserEntry : m.HideEntryForPasswords;
                }
            }));
            // Unloading clears the digits, the masked text and the error, so the next opening
            // starts empty.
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
            // The setting's value is turned into text and must equal the typed digits exactly. An
            // empty entry never matches.
            bool valid = pinDigits == configurationService.GetValue(SettingNames.AGERESTRICTION_PIN, 1234).ToString();

            if (AgeRestrictionLogin)
            {
                // Cleared before the result is known, so a retry needs the caller to set it again.
                AgeRestrictionLogin = false;
                if (valid)
                {
                    isAgeRestrictionPinSuccess = true;
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" });
                    // The success flag is set before the cart view model re-sends the product.
                    App.Current.Services.GetService<ShoppingCartViewModel>().ReSendTheProduct();
                }
                else
                {
                    // The failure dialog carries a 5000 ms timeout, so MainViewModel closes it
                    // after five seconds if it is still shown.
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(AgeRestrictionsPinFailedControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 5000 }, Notification = "AgeRestrictionsPinFailed" });
                }
                return;
            }

            // On the operator or administration path, a wrong PIN keeps the form open and shows
            // the error text.
            if (!valid)
            {
                PinErrorTextVisibility = Visibility.Visible;
                return;
            }

            if (OperatorMenuLogin)
            {
                OperatorMenuLogin = false;
                // MainViewModel completes this same activity when an OperatorMenuMessage arrives.
                sessionService.GetActivity<IOperatorMenuActivity>(true);
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(OperatorMenuControl), Notification = "OperatorMenu" });
            }
            else
            {
                // MainViewModel closes the dialog and shows this control on the administration
                // screen.
                WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage { UserControlType = typeof(AdminMainMenuControl), Notification = "ShowMenu" });
            }
        }

        private void Cancel()
        {
            // After a cancel, the next opening is a plain administration login unless the caller
            // sets a flag again.
            OperatorMenuLogin = false;
            AgeRestrictionLogin = false;
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" });
        }
    }
}
