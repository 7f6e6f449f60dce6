/*
 * Collects an e-mail or phone entry and a PIN from on-screen keyboard messages, then prepares a
 * stored-value request on the processing view model and opens its screen. The keyboard
 * subscription lasts from the view's load to its unload, and unloading clears the PIN. The caller
 * sets isCheckout before the screen opens, and sign-in or cancel resets it, so it covers one
 * attempt.
 */
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// Stored-value login by e-mail or phone and PIN. For a checkout (isCheckout) the account pays
    /// the cart; otherwise the account screen opens. The request itself runs on the processing
    /// screen.
    /// </summary>
    public class LogInAccountViewModel : ObservableObject
    {
        /// <summary>
        /// Filled by KeyboardEntry.Apply, which matches the message's TextBoxName to this
        /// property's name.
        /// </summary>
        private string emailOrPhoneNumberEntry;
        private string newRegisterPin;
        private string pinErrorText;
        private Visibility pinErrorTextVisibility = Visibility.Collapsed;
        /// <summary>
        /// Holds the real PIN digits, while NewRegisterPin holds what is displayed. Register checks
        /// this field, not NewRegisterPin.
        /// </summary>
        private string numberEntryForPasswords = string.Empty;

        /// <summary>
        /// The caller sets this before opening the screen. It chooses the request type in Register
        /// and is cleared by Register and Cancel.
        /// </summary>
        public bool isCheckout;

        public string EmailOrPhoneNumberEntry { get => emailOrPhoneNumberEntry; set => SetProperty(ref emailOrPhoneNumberEntry, value); }
        public string NewRegisterPin { get => newRegisterPin; set => SetProperty(ref newRegisterPin, value); }
        public string PinErrorText { get => pinErrorText; set => SetProperty(ref pinErrorText, value); }
        public Visibility PinErrorTextVisibility { get => pinErrorTextVisibility; set => SetProperty(ref pinErrorTextVisibility, value); }

        public string LoginAccountHeaderText { get; }
        public string LoginAccountDescriptionText { get; }
        public string EmailOrPhoneText { get; }
        public string PinText { get; }
        public string SignInText { get; }
        public string CancelText { get; }
        public string ForgetPinText { get; }
        public string CreateAccountText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand RegisterCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand ForgetPinCommand { get; }
        public ICommand CreateAccountCommand { get; }

        private readonly ILanguageService languageService;

        public LogInAccountViewModel(ILanguageService languageService)
        {
            this.languageService = languageService;
            // The labels are read once, when the view model is built, and keep those texts
            // afterwards.
            LoginAccountHeaderText = languageService.GetValue("LOGIN_ACCOUNT_HEADER");
            LoginAccountDescriptionText = languageService.GetValue("LOGIN_ACCOUNT_DESCRIPTION");
            EmailOrPhoneText = languageService.GetValue("EMAIL_PHONE_NUMBER");
            PinText = languageService.GetValue("PIN_FOR_ACCOUNT");
            SignInText = languageService.GetValue("SIGNIN");
            CancelText = languageService.GetValue("CANCEL");
            ForgetPinText = languageService.GetValue("FORGOT_YOUR_PIN");
            CreateAccountText = languageService.GetValue("CREATE_ACCOUNT");

            // Pairs with the Unregister in ViewUnloaded, so keyboard messages reach this form only
            // while its view is loaded.
            ViewLoadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => KeyboardMessage(m)));
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            RegisterCommand = new RelayCommand(Register);
            CancelCommand = new RelayCommand(Cancel);
            // Both buttons open another dialog through the messenger, and MainViewModel creates
            // the control from the message's type.
            ForgetPinCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ForgetPinControl), Notification = "ForgetPin" }));
            CreateAccountCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(NewAccountRegistrationControl), Notification = "NewAccount" }));
        }

        /// <summary>
        /// A PIN arrives masked for display (HideEntryForPasswords); its digits are kept apart.
        /// </summary>
        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            // Only the PIN field takes the masked path. Any other field goes to
            // KeyboardEntry.Apply; for example, TextBoxName "EmailOrPhoneNumberEntry" sets that
            // property to AllUserEntry.
            if (m.isKeyboardOpen && m.TextBoxName == nameof(NewRegisterPin))
            {
                numberEntryForPasswords = m.AllUserEntry ?? string.Empty;
                // With digits "1234" and masked text "****", the field keeps 1234 and the screen
                // shows ****. If no masked text comes, the raw entry is shown.
                NewRegisterPin = string.IsNullOrEmpty(m.HideEntryForPasswords) ? m.AllUserEntry : m.HideEntryForPasswords;
            }
            else
            {
                KeyboardEntry.Apply(this, m);
            }
        }

        private void ViewUnloaded()
        {
            // Stops later keyboard messages from writing into a closed form. The PIN is cleared so
            // the next opening starts empty, but the e-mail or phone entry is kept.
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
            numberEntryForPasswords = string.Empty;
            NewRegisterPin = string.Empty;
            PinErrorTextVisibility = Visibility.Collapsed;
        }

        private void Register()
        {
            // The PIN is checked first, so if both entries are empty the PIN error shows. A
            // missing e-mail or phone entry returns without any message.
            if (string.IsNullOrEmpty(numberEntryForPasswords))
            {
                PinErrorText = languageService.GetValue("PIN_MISSING_ERROR");
                PinErrorTextVisibility = Visibility.Visible;
                return;
            }
            if (string.IsNullOrEmpty(EmailOrPhoneNumberEntry))
            {
                return;
            }
            // Hides an earlier PIN error once both entries are present.
            PinErrorTextVisibility = Visibility.Collapsed;

            // The request is set on the processing view model before the dialog message opens its
            // screen.
            var viewmodel = App.Current.Services.GetService<StoredValueManageProcessingViewModel>();
            viewmodel.isCheckout = isCheckout;
            // A checkout sends the NoPinValidation type and any other login sends GetInfo. The PIN
            // digits go with both.
            viewmodel.transaction = new TransactionData
            {
                StoredValueInfo = new AccountInfo
                {
                    SearchEntry = EmailOrPhoneNumberEntry,
                    PinNumber = numberEntryForPasswords,
                    StoredValueTransactionType = isCheckout ? StoredValueTransactionType.NoPinValidation : StoredValueTransactionType.GetInfo
                }
            };
            // Reset after it has been copied to the processing view model, so the next login is
            // not a checkout unless the caller sets it again.
            isCheckout = false;
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(StoredValueManageProcessingControl), Notification = "LogInExistingAccount" });
        }

        private void Cancel()
        {
            // The dialog message carries no control type, so MainViewModel closes the dialog.
            isCheckout = false;
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" });
        }
    }
}
