/*
 * Runs the sign-in step for adding a new card to an existing stored-value account. The user enters
 * an email or phone number and a PIN on the on-screen keyboard. Keyboard messages are written into
 * bound properties by reflection, and for the PIN both a masked text and the real digits are kept
 * so the eye button can toggle between them. Register checks the PIN and fills the shared
 * processing view model's transaction with a PinCreate request, while CreateAccount and ForgetPin
 * switch to other dialogs. Loaded sets the processing view model's two card-adding flags, and
 * Cancel and CreateAccount clear them, so these calls keep that shared state in step.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using Service.ShoppingCart;
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Runtime;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Ui.Kiosk;
using ZXing;

namespace Ui.Kiosk
{
    /// <summary>
    /// View model behind the add-card sign-in dialog; every text and visibility property raises
    /// PropertyChanged when set so the view updates.
    /// </summary>
    public class LogInAccountToAddNewCardViewModel : ObservableObject
    {
        private ILanguageService languageService;
        private IDeviceService deviceService;
        private IStoredValueActivity storedValueActivity;
        private ISessionService sessionService;
        private ICheckoutActivity checkoutActivity;
        /// <summary>
        /// Filled once in the constructor and scanned by TextBoxNameUpdate to match keyboard
        /// text-box names against property names.
        /// </summary>
        private PropertyInfo[] propertyInfos;
        public string AccountName;
        /// <summary>
        /// The last keyboard message that carried a masked entry; PinVisible replays it to reopen
        /// the keyboard when the PIN is hidden again.
        /// </summary>
        private KeyboardWindowMessage CopyforPin;
        private PhoneAttribute phoneNumberValidator;
        private EmailAddressAttribute emailValidator;

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand RegisterCommand { get; private set; }
        public ICommand PinVisibleCommand { get; private set; }
        public ICommand ForgetPinCommand { get; private set; }
        public ICommand CreateAccountCommand { get; private set; }

        private string loginAccountHeaderText { set; get; }

        public string LoginAccountHeaderText
        {
            get { return loginAccountHeaderText; }
            set
            {
                loginAccountHeaderText = value;
                OnPropertyChanged(nameof(LoginAccountHeaderText));
            }
        }

        private string loginAccountDescriptionText { set; get; }

        public string LoginAccountDescriptionText
        {
            get { return loginAccountDescriptionText; }
            set
            {
                loginAccountDescriptionText = value;
                OnPropertyChanged(nameof(LoginAccountDescriptionText));
            }
        }

        private string emailOrPhoneNumberEntry { set; get; }

        public string EmailOrPhoneNumberEntry
        {
            get { return emailOrPhoneNumberEntry; }
            set
            {
                emailOrPhoneNumberEntry = value;
                OnPropertyChanged(nameof(EmailOrPhoneNumberEntry));
            }
        }

        private string newRegisterPin { set; get; }

        public string NewRegisterPin
        {
            get { return newRegisterPin; }
            set
            {
                newRegisterPin = value;
                OnPropertyChanged(nameof(NewRegisterPin));
            }
        }

        private string emailOrPhoneText { set; get; }

        public string EmailOrPhoneText
        {
            get { return emailOrPhoneText; }
            set
            {
                emailOrPhoneText = value;
                OnPropertyChanged(nameof(EmailOrPhoneText));
            }
        }

        private string cancelText { set; get; }

        public string CancelText
        {
            get { return cancelText; }
            set
            {
                cancelText = value;
                OnPropertyChanged(nameof(CancelText));
            }
        }

        private string pinDescriptionText { set; get; }

        public string PinDescriptionText
        {
            get { return pinDescriptionText; }
            set
            {
                pinDescriptionText = value;
                OnPropertyChanged(nameof(PinDescriptionText));
            }
        }

        private string signInText { set; get; }

        public string SignInText
        {
            get { return signInText; }
            set
            {
                signInText = value;
                OnPropertyChanged(nameof(SignInText));
            }
        }

        private string pinText { set; get; }

        public string PinText
        {
            get { return pinText; }
            set
            {
                pinText = value;
                OnPropertyChanged(nameof(PinText));
            }
        }

        private string eyeIcon { set; get; }

        public string EyeIcon
        {
            get { return eyeIcon; }
            set
            {
                eyeIcon = value;
                OnPropertyChanged(nameof(EyeIcon));
            }
        }

        private string pinErrorText { set; get; }

        public string PinErrorText
        {
            get { return pinErrorText; }
            set
            {
                pinErrorText = value;
                OnPropertyChanged(nameof(PinErrorText));
            }
        }

        private string forgetPinText { set; get; }

        public string ForgetPinText
        {
            get { return forgetPinText; }
            set
            {
                forgetPinText = value;
                OnPropertyChanged(nameof(ForgetPinText));
            }
        }

        private string cardNotRegisteredText { set; get; }

        public string CardNotRegisteredText
        {
            get { return cardNotRegisteredText; }
            set
            {
                cardNotRegisteredText = value;
                OnPropertyChanged(nameof(CardNotRegisteredText));
            }
        }

        private string createAccountText { set; get; }

        public string CreateAccountText
        {
            get { return createAccountText; }
            set
            {
                createAccountText = value;
                OnPropertyChanged(nameof(CreateAccountText));
            }
        }
        private Visibility pinErrorTextVisibility { set; get; }

        public Visibility PinErrorTextVisibility
        {
            get { return pinErrorTextVisibility; }
            set
            {
                pinErrorTextVisibility = value;
                OnPropertyChanged(nameof(PinErrorTextVisibility));
            }
        }

        private Visibility accountNotFoundVisibility { set; get; }

        public Visibility AccountNotFoundVisibility
        {
            get { return accountNotFoundVisibility; }
            set
            {
                accountNotFoundVisibility = value;
                OnPropertyChanged(nameof(AccountNotFoundVisibility));
            }
        }
        /// <summary>
        /// Must be assigned before CreateAccount or Register run, because they read its
        /// StoredValueInfo.Barcode and Token without checking for null.
        /// </summary>
        private TransactionData transaction { set; get; }

        public TransactionData Transaction
        {
            get { return transaction; }
            set
            {
                transaction = value;
                OnPropertyChanged(nameof(Transaction));
            }
        }
        /// <summary>
        /// HideEntryForPasswords holds the masked PIN as the keyboard sent it and
        /// NumberEntryForPasswords the real digits; NewRegisterPin shows one of the two.
        /// </summary>
        private string SelectedTextBox = string.Empty;
        private string HideEntryForPasswords = string.Empty;
        public string NumberEntryForPasswords = string.Empty;
        private string SelectedTextBoxText = string.Empty;
        /// <summary>
        /// Display texts are resolved once here, so later language changes do not reach this
        /// instance.
        /// </summary>
        public LogInAccountToAddNewCardViewModel(ISessionService sessionService, ILanguageService languageService,
            IDeviceService deviceService)
        {
            this.languageService = languageService;
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            CancelCommand = new RelayCommand(Cancel);
            RegisterCommand = new RelayCommand(Register);
            PinVisibleCommand = new RelayCommand(PinVisible);
            ForgetPinCommand = new RelayCommand(ForgetPin);
            CreateAccountCommand = new RelayCommand(CreateAccount);
            this.LanguageLoads();
            this.propertyInfos = typeof(LogInAccountToAddNewCardViewModel).GetProperties
                (BindingFlags.Static | BindingFlags.Public);
            this.phoneNumberValidator = new PhoneAttribute();
            this.emailValidator = new EmailAddressAttribute();
        }
        /// <summary>
        /// Loaded and Unloaded must alternate, since registering the same recipient twice for one
        /// message type makes the toolkit messenger throw.
        /// </summary>
        private void Loaded()
        {
            this.storedValueActivity = this.sessionService.GetActivity<IStoredValueActivity>(true);
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
            {
                this.KeyboardMessage(m);
            });
            KeyboardViewModel keyboardmodel = App.Current.Services.GetService<KeyboardViewModel>();
            keyboardmodel.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage();
            keyboardmodel.KeyboardWindowMessageForOpeningKeyboard.InputScope = "EmailSmtpAddress";
            keyboardmodel.KeyboardWindowMessageForOpeningKeyboard.TextBoxName = nameof(this.EmailOrPhoneNumberEntry);
            // A non-empty entry is passed to the keyboard so typing continues from the existing
            // text instead of starting over.
            if (!string.IsNullOrEmpty(EmailOrPhoneNumberEntry))
            {
                keyboardmodel.KeyboardWindowMessageForOpeningKeyboard.AllUserEntry = EmailOrPhoneNumberEntry;
            }
            keyboardmodel.isEmptyTextboxAsDefault = true;
            EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
            // Marks the shared processing view model as being in the add-card flow for as long as
            // this dialog is active.
            SettingsInProcessingViewmodel(true);
        }
        /// <summary>
        /// Clears the entry, both PIN copies and the error, so the next display starts blank; the
        /// processing flags are left as they are.
        /// </summary>
        private void Unloaded()
        {
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
            NumberEntryForPasswords = string.Empty;
            HideEntryForPasswords = string.Empty;
            NewRegisterPin = string.Empty;
            EmailOrPhoneNumberEntry = string.Empty;
            PinErrorTextVisibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Leaves the add-card flow and opens new-account registration, passing on the card barcode
        /// from Transaction.
        /// </summary>
        private void CreateAccount()
        {
            SettingsInProcessingViewmodel(false);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(NewAccountRegistrationControl),
                Notification = "NewAccount"
            });
            var newaccount = App.Current.Services.GetService<NewAccountRegistrationViewModel>();
            // The barcode is copied after the dialog message is sent, onto the registration view
            // model the container returns.
            newaccount.BarcodeNumber = Transaction.StoredValueInfo.Barcode;

        }
        private void LanguageLoads()
        {
            CancelText = this.languageService.GetValue("CANCEL");
            LoginAccountHeaderText = this.languageService.GetValue("LOGIN_ACCOUNT_HEADER");
            LoginAccountDescriptionText = this.languageService.GetValue("LOGIN_ACCOUNT_DESCRIPTION");
            SignInText = this.languageService.GetValue("SIGNIN");
            EmailOrPhoneText = this.languageService.GetValue("EMAIL_PHONE_NUMBER");
            PinText = this.languageService.GetValue("PIN_FOR_ACCOUNT");
            PinDescriptionText = this.languageService.GetValue("PIN_DESCRIPTION");
            ForgetPinText = this.languageService.GetValue("FORGOT_YOUR_PIN");
            CreateAccountText = this.languageService.GetValue("CREATE_ACCOUNT");
            CardNotRegisteredText = this.languageService.GetValue("CARD_NOT_REGISTERED");
        }
        /// <summary>
        /// Handles keyboard messages while loaded; text is applied only while the keyboard reports
        /// itself open.
        /// </summary>
        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            var inputScope = m.InputScope;
            this.SelectedTextBox = m.TextBoxName;
            this.TextBoxNameUpdate();

            if (m.isKeyboardOpen)
            {
                this.SelectedTextBoxText = m.AllUserEntry;
                // The resolved name must match a public instance property exactly, otherwise
                // property is null and SetValue throws.
                var property = typeof(LogInAccountToAddNewCardViewModel).GetProperty((this.SelectedTextBox));

                // A non-empty mask marks PIN entry: the message is kept for PinVisible, both the
                // mask and the digits are stored, and the bound property shows only the mask.
                if (!string.IsNullOrEmpty(m.HideEntryForPasswords))
                {
                    this.CopyforPin = m;
                    this.HideEntryForPasswords = m.HideEntryForPasswords;
                    this.NumberEntryForPasswords = m.AllUserEntry;
                    property.SetValue(App.Current.Services.GetService<LogInAccountToAddNewCardViewModel>(), HideEntryForPasswords);
                }
                else
                {
                    // Plain entries such as the email or phone number are shown as typed.
                    property.SetValue(App.Current.Services.GetService<LogInAccountToAddNewCardViewModel>(), (this.SelectedTextBoxText));
                }

            }

        }
        /// <summary>
        /// On a match between the upper-cased name and a cached property name, SelectedTextBox
        /// takes the cached spelling; otherwise it stays as the keyboard sent it.
        /// </summary>
        private void TextBoxNameUpdate()
        {
            foreach (var item in propertyInfos)
            {
                if (SelectedTextBox.ToUpper() == item.Name)
                {
                    SelectedTextBox = item.Name;
                }
            }
        }
        /// <summary>
        /// Toggles the PIN between masked and revealed; nothing happens while the PIN box is empty.
        /// </summary>
        private void PinVisible()
        {
            if (!string.IsNullOrEmpty(NewRegisterPin))
            {
                // Equality with the mask means the PIN is hidden, so for example a mask followed
                // by a press shows "123456" and hides the keyboard bar.
                if (this.NewRegisterPin == this.HideEntryForPasswords)
                {
                    NewRegisterPin = this.NumberEntryForPasswords;
                    EyeIcon = "/Ui.Kiosk;component/Images/eyeIcon.png";
                    WeakReferenceMessenger.Default.Send(new SwitchKeyboardBarVisibility()
                    {
                        IsVisible = false,
                    });
                }
                else
                {
                    // Hiding again restores the mask and resends the saved keyboard message with
                    // the keyboard open, so entry resumes with the same text, cursor indexes and
                    // length.
                    NewRegisterPin = this.HideEntryForPasswords;
                    EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
                    WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                    {
                        AllUserEntry = this.CopyforPin.AllUserEntry,
                        HideEntryForPasswords = this.CopyforPin.HideEntryForPasswords,
                        InputScope = this.CopyforPin.InputScope,
                        TextBoxName = this.CopyforPin.TextBoxName,
                        isKeyboardOpen = true,
                        LetterEntry = this.CopyforPin.LetterEntry,
                        isMoveLeft = this.CopyforPin.isMoveLeft,
                        isMoveRight = this.CopyforPin.isMoveRight,
                        isDeleteLastLetter = this.CopyforPin.isDeleteLastLetter,
                        EntryLength = this.CopyforPin.EntryLength,
                        CurrentIndex = this.CopyforPin.CurrentIndex,
                        NextIndex = this.CopyforPin.NextIndex,
                    });
                }
            }

        }
        /// <summary>
        /// Switches the dialog to the forgot-PIN control.
        /// </summary>
        private void ForgetPin()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(ForgetPinControl),
                Notification = "ForgetPin"
            });
        }
        /// <summary>
        /// Length is measured on whatever NewRegisterPin shows, masked or revealed; "12345" has 5
        /// characters and stops with the six-digit error.
        /// </summary>
        private void Register()
        {
            // An empty PIN shows its error but does not return; the check below then skips the
            // request because the PIN is empty.
            if (string.IsNullOrEmpty(this.NewRegisterPin))
            {
                this.PinErrorText = this.languageService.GetValue("PIN_MISSING_ERROR");
                this.PinErrorTextVisibility = Visibility.Visible;
            }
            else if (this.NewRegisterPin.Length < 6)
            {
                this.PinErrorText = this.languageService.GetValue("PIN_6_DIGITS");
                this.PinErrorTextVisibility = Visibility.Visible;
                return;
            }
            else
            {
                this.PinErrorTextVisibility = Visibility.Collapsed;
            }
            // An empty email or phone entry ends here without showing an error.
            if (!string.IsNullOrEmpty(NewRegisterPin) && !string.IsNullOrEmpty(EmailOrPhoneNumberEntry))
            {
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = typeof(StoredValueManageProcessingControl),
                    Notification = "LogInExistingAccount"
                });
                var viewmodel = App.Current.Services.GetService<StoredValueManageProcessingViewModel>();
                // This sign-in goes to the processing screen as an existing-account login, not as
                // the add-card step.
                viewmodel.isAddingNewCardToAccount = false;

                if (viewmodel.transaction == null)
                {
                    viewmodel.transaction = new TransactionData();
                }
                // Unlike the forgot-PIN path, an existing StoredValueInfo is kept and only the
                // fields below are overwritten.
                if (viewmodel.transaction.StoredValueInfo == null)
                {
                    viewmodel.transaction.StoredValueInfo = new AccountInfo();
                }
                viewmodel.transaction.StoredValueInfo.SearchEntry = EmailOrPhoneNumberEntry;
                // The real digits are sent, not the masked text shown on screen.
                viewmodel.transaction.StoredValueInfo.PinNumber = NumberEntryForPasswords;
                // The account id is taken from this dialog's Transaction token, so Transaction
                // must already be set.
                viewmodel.transaction.StoredValueInfo.AccountId = Transaction.Token;
                viewmodel.transaction.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.PinCreate;
            }
        }
        /// <summary>
        /// Sets both add-card flags on the shared processing view model to the same value; Loaded
        /// passes true, while Cancel and CreateAccount pass false.
        /// </summary>
        private void SettingsInProcessingViewmodel(bool set)
        {
            var viewmodel = App.Current.Services.GetService<StoredValueManageProcessingViewModel>();
            viewmodel.isAddingNewCardToAccount = set;
            viewmodel.isAddingNewCardFailMessage = set;
        }
        /// <summary>
        /// Clears the add-card flags before closing, so the processing view model does not stay in
        /// add-card mode after the dialog is dismissed.
        /// </summary>
        private void Cancel()
        {
            SettingsInProcessingViewmodel(false);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = null,
                Notification = "CloseDialog"
            });
        }
    }
}
