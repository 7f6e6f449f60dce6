/*
 * Drives the PIN step for editing a stored-value account: on-screen keyboard input fills
 * NewRegisterPin, and Register sends the raw PIN with the transaction's account info to the
 * session's stored-value activity. Loaded must run before the other commands, because it fetches
 * that activity, subscribes to its events, registers for KeyboardWindowMessage and points the
 * keyboard at NewRegisterPin as a password field; Unloaded detaches them. Masked text and raw
 * digits are kept in separate fields, and PinVisible swaps between them. Success opens the
 * registration dialog in update mode, and failure shows an error.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Language;
using Service.Session;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    /// <summary>
    /// Each notifying property stores its value in a private auto-property and raises
    /// PropertyChanged on every set.
    /// </summary>
    public class StoredValueAccountEditPINViewModel : ObservableObject
    {

        #region PRIVATE MEMBERS
        /// <summary>
        /// Name of the property that keyboard input targets, taken from the most recent
        /// KeyboardWindowMessage.
        /// </summary>
        string SelectedTextBox = string.Empty;
        /// <summary>
        /// Masked form of the PIN supplied by the keyboard; PinVisible compares NewRegisterPin with
        /// it to tell which form is on screen.
        /// </summary>
        string HideEntryForPasswords = string.Empty;
        /// <summary>
        /// Raw PIN text from the keyboard; Register sends this value, not the displayed
        /// NewRegisterPin.
        /// </summary>
        public string NumberEntryForPasswords = string.Empty;
        string SelectedTextBoxText = string.Empty;

        ILanguageService? languageService;
        Service.Device.IDeviceService deviceService;
        Service.Configuration.IConfigurationService configurationService;
        IStoredValueActivity? storedValueActivity;
        ISessionService sessionService;
        ICreditHandlerService creditHandlerService;
        /// <summary>
        /// Public static properties of this type, gathered once in the constructor;
        /// TextBoxNameUpdate matches names against them.
        /// </summary>
        PropertyInfo[] propertyInfos;

        public string AccountName;
        /// <summary>
        /// Last keyboard message that carried masked input. PinVisible resends its contents to
        /// reopen the keyboard, so it must be set before that branch runs.
        /// </summary>
        private KeyboardWindowMessage CopyforPin;
        PhoneAttribute phoneNumberValidator;
        EmailAddressAttribute emailValidator;
        /// <summary>
        /// Must be assigned from outside before Register runs, since Register reads its
        /// StoredValueInfo.
        /// </summary>
        public TransactionData Transaction;
        #endregion

        #region COMMANDS
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand RegisterCommand { get; private set; }
        public ICommand PinVisibleCommand { get; private set; }
        public ICommand ForgetPinCommand { get; private set; }
        #endregion

        #region NOTIFYING PROPERTIES

        private string newAccountHeaderText { get; set; }
        public string NewAccountHeaderText { get => newAccountHeaderText; set { newAccountHeaderText = value; OnPropertyChanged(nameof(NewAccountHeaderText)); } }

        private string newAccountDescriptionText { get; set; }
        public string NewAccountDescriptionText { get => newAccountDescriptionText; set { newAccountDescriptionText = value; OnPropertyChanged(nameof(NewAccountDescriptionText)); } }

        private string newRegisterPin { get; set; }
        public string NewRegisterPin { get => newRegisterPin; set { newRegisterPin = value; OnPropertyChanged(nameof(NewRegisterPin)); } }

        private string cancelText { get; set; }
        public string CancelText { get => cancelText; set { cancelText = value; OnPropertyChanged(nameof(CancelText)); } }


        private string pinDescriptionText { get; set; }
        public string PinDescriptionText { get => pinDescriptionText; set { pinDescriptionText = value; OnPropertyChanged(nameof(PinDescriptionText)); } }

        private string signInText { get; set; }
        public string SignInText { get => signInText; set { signInText = value; OnPropertyChanged(nameof(SignInText)); } }

        private string pinText { get; set; }
        public string PinText { get => pinText; set { pinText = value; OnPropertyChanged(nameof(PinText)); } }

        private string eyeIcon { get; set; }
        public string EyeIcon { get => eyeIcon; set { eyeIcon = value; OnPropertyChanged(nameof(EyeIcon)); } }

        private string pinErrorText { get; set; }
        public string PinErrorText { get => pinErrorText; set { pinErrorText = value; OnPropertyChanged(nameof(PinErrorText)); } }

        private Visibility pinErrorTextVisibility { get; set; }
        public Visibility PinErrorTextVisibility { get => pinErrorTextVisibility; set { pinErrorTextVisibility = value; OnPropertyChanged(nameof(PinErrorTextVisibility)); } }

        private string forgetPinText { get; set; }
        public string ForgetPinText { get => forgetPinText; set { forgetPinText = value; OnPropertyChanged(nameof(ForgetPinText)); } }

        private string registerText { get; set; }
        public string RegisterText { get => registerText; set { registerText = value; OnPropertyChanged(nameof(RegisterText)); } }
        #endregion
        #region CONSTRUCTOR
        /// <summary>
        /// Labels are loaded here, once per instance, while the stored-value activity is not
        /// fetched until Loaded.
        /// </summary>
        public StoredValueAccountEditPINViewModel(ISessionService sessionService, ILanguageService languageService, Service.Device.IDeviceService deviceService, ICreditHandlerService creditHandlerService)
        {
            this.deviceService = deviceService;
            this.languageService = languageService;
            this.sessionService = sessionService;
            this.creditHandlerService = creditHandlerService;

            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            CancelCommand = new RelayCommand(Cancel);
            RegisterCommand = new RelayCommand(Register);
            PinVisibleCommand = new RelayCommand(PinVisible);
            ForgetPinCommand = new RelayCommand(ForgetPin);

            LanguageLoads();

            propertyInfos = typeof(StoredValueAccountEditPINViewModel).GetProperties(BindingFlags.Public | BindingFlags.Static);

            phoneNumberValidator = new PhoneAttribute();
            emailValidator = new EmailAddressAttribute();
        }
        #endregion
        #region EVENT METHODS
        private void Loaded()
        {
            // The activity is kept in a field so that Register can call it and Unloaded can detach
            // the same handlers.
            storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);

            // Both success events share one handler and both failure events share another, so
            // info-lookup and registration outcomes look the same to the view.
            storedValueActivity.GetInfoSuccess += StoredValueActivity_GetInfoSuccess;
            storedValueActivity.RegistrationSuccess += StoredValueActivity_GetInfoSuccess;
            storedValueActivity.GetInfoFailure += StoredValueActivity_GetInfoFailure;
            storedValueActivity.RegistrationFailure += StoredValueActivity_GetInfoFailure;

            // Keyboard input reaches this instance only through this registration, which lasts
            // until Unloaded.
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => KeyboardMessage(m));

            var kModel = App.Current.Services.GetService<KeyboardViewModel>();

            // Configures the shared KeyboardViewModel so that its next open targets NewRegisterPin
            // as a password field starting empty.
            kModel.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage();
            kModel.KeyboardWindowMessageForOpeningKeyboard.InputScope = "Password";
            kModel.KeyboardWindowMessageForOpeningKeyboard.TextBoxName = "NewRegisterPin";
            kModel.isEmptyTextboxAsDefault = true;

            // Each load clears any PIN left from a previous visit and puts the eye icon and the
            // error text back in their hidden state.
            NewRegisterPin = string.Empty;
            EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
            PinErrorTextVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Removes the four handlers Loaded added; without this, the next Loaded would attach them
        /// again and each event would run the handlers twice.
        /// </summary>
        private void Unloaded()
        {
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);

            storedValueActivity.GetInfoSuccess -= StoredValueActivity_GetInfoSuccess;
            storedValueActivity.GetInfoFailure -= StoredValueActivity_GetInfoFailure;
            storedValueActivity.RegistrationFailure -= StoredValueActivity_GetInfoFailure;
            storedValueActivity.RegistrationSuccess -= StoredValueActivity_GetInfoSuccess;
        }
        #endregion
        #region NOTIFYING PROPERTIES METHODS
        /// <summary>
        /// Reads each label once; a language change after construction does not refresh them here.
        /// </summary>
        private void LanguageLoads()
        {
            CancelText = languageService.GetValue("CANCEL");
            ForgetPinText = languageService.GetValue("FORGOT_YOUR_PIN");
            SignInText = languageService.GetValue("SIGNIN");
            PinText = languageService.GetValue("PIN_FOR_ACCOUNT");
            PinDescriptionText = languageService.GetValue("PIN_DESCRIPTION");
            RegisterText = languageService.GetValue("CONTINUE");
            NewAccountHeaderText = languageService.GetValue("ENTER_ACCOUNT_EDIT_PIN");
        }

        /// <summary>
        /// Every message updates SelectedTextBox, but only messages with isKeyboardOpen true write
        /// text into the matching property, which is found by name through reflection.
        /// </summary>
        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            SelectedTextBox = m.TextBoxName;


            TextBoxNameUpdate();

            if (m.isKeyboardOpen == true)
            {

                SelectedTextBoxText = m.AllUserEntry;

                var property = typeof(StoredValueAccountEditPINViewModel).GetProperty(SelectedTextBox);

                // Masked input: saves the whole message, the masked text and the raw digits, shows
                // the masked text, and returns before the raw text can overwrite it.
                if (!string.IsNullOrEmpty(m.HideEntryForPasswords))
                {
                    CopyforPin = m;
                    HideEntryForPasswords = m.HideEntryForPasswords;
                    NumberEntryForPasswords = m.AllUserEntry;
                    // The value is written on the instance resolved from the application's service
                    // provider, not through this.
                    property.SetValue(App.Current.Services.GetService<StoredValueAccountEditPINViewModel>(), HideEntryForPasswords);

                    return;
                }

                property.SetValue(App.Current.Services.GetService<StoredValueAccountEditPINViewModel>(), SelectedTextBoxText);

            }

        }

        /// <summary>
        /// Compares the upper-cased name with each gathered property name and, on a match, adopts
        /// that property's exact spelling; with no match, the name stays as received.
        /// </summary>
        private void TextBoxNameUpdate()
        {
            foreach (var propertyInfo in propertyInfos)
            {
                if (SelectedTextBox.ToUpper() == propertyInfo.Name)
                {
                    SelectedTextBox = propertyInfo.Name;
                }
            }
        }

        /// <summary>
        /// Toggles a non-empty PIN between its two forms. With the masked text shown, a tap shows
        /// the raw digits, sets the open-eye icon and hides the keyboard bar. The next tap restores
        /// the masked text and resends the saved message with isKeyboardOpen true, so the keyboard
        /// reopens in its previous state.
        /// </summary>
        private void PinVisible()
        {
            if (!string.IsNullOrEmpty(NewRegisterPin))
            {
                if (NewRegisterPin == HideEntryForPasswords)
                {
                    NewRegisterPin = NumberEntryForPasswords;
                    EyeIcon = "/Ui.Kiosk;component/Images/eyeIcon.png";
                    WeakReferenceMessenger.Default.Send(new SwitchKeyboardBarVisibility() { IsVisible = false });

                }
                else
                {
                    NewRegisterPin = HideEntryForPasswords;
                    EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";

                    WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                    {
                        AllUserEntry = CopyforPin.AllUserEntry,

                        HideEntryForPasswords = CopyforPin.HideEntryForPasswords,
                        InputScope = CopyforPin.InputScope,
                        TextBoxName = CopyforPin.TextBoxName,
                        isKeyboardOpen = true,
                        LetterEntry = CopyforPin.LetterEntry,
                        isMoveLeft = CopyforPin.isMoveLeft,
                        isMoveRight = CopyforPin.isMoveRight,
                        isDeleteLastLetter = CopyforPin.isDeleteLastLetter,
                        EntryLength = CopyforPin.EntryLength,
                        CurrentIndex = CopyforPin.CurrentIndex,
                        NextIndex = CopyforPin.NextIndex
                    });
                }
            }
        }

        /// <summary>
        /// Opens ForgetPinControl through a dialog message and leaves the entered PIN as it is.
        /// </summary>
        private void ForgetPin()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(ForgetPinControl), Notification = "ForgetPin" });
        }

        /// <summary>
        /// Validates before sending: an empty PIN shows PIN_MISSING_ERROR, and fewer than 6
        /// characters shows PIN_6_DIGITS, so a five-character entry stops here. The length is
        /// measured on the displayed text, which may be the masked form.
        /// </summary>
        private void Register()
        {
            if (string.IsNullOrEmpty(NewRegisterPin))
            {
                PinErrorText = languageService.GetValue("PIN_MISSING_ERROR");
                PinErrorTextVisibility = Visibility.Visible;
                return;
            }
            else
            {
                if (NewRegisterPin.Length < 6)
                {
                    PinErrorText = languageService.GetValue("PIN_6_DIGITS");
                    PinErrorTextVisibility = Visibility.Visible;
                    return;
                }
                else
                {
                    PinErrorTextVisibility = Visibility.Collapsed;
                }


            }

            // PinNumber is set on the StoredValueInfo object read from Transaction, and that
            // object is handed to the activity with false as the second argument.
            var accountInfo = Transaction.StoredValueInfo;
            accountInfo.PinNumber = NumberEntryForPasswords;



            // The outcome arrives through the success or failure events subscribed in Loaded.
            storedValueActivity.Register(accountInfo, false);

        }

        /// <summary>
        /// Handles both info and registration failures. Dispatcher.Invoke runs the update on the UI
        /// thread and blocks the raising thread until it finishes.
        /// </summary>
        private void StoredValueActivity_GetInfoFailure(object sender, TransactionData e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {

                PinErrorText = languageService.GetValue("PIN_WRONG_ENTERED");
                PinErrorTextVisibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Hands the activity's transaction to the registration view model, marks it as updating
        /// existing info, and then opens that control through a dialog message.
        /// </summary>
        private void StoredValueActivity_GetInfoSuccess(object? sender, TransactionData e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var model = App.Current.Services.GetService<NewAccountRegistrationViewModel>();
                model.transaction = storedValueActivity.Transaction;
                model.isUpdatingInfo = true;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(NewAccountRegistrationControl), Notification = "LogInControl" });

            });
        }

        /// <summary>
        /// Returns to UserAccountControl through a dialog message without making any activity call.
        /// </summary>
        private void Cancel()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(UserAccountControl), Notification = "NewAccount" });
        }
        #endregion
    }
}
