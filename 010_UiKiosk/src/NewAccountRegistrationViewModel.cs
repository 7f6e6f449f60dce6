/*
 * Drives the kiosk screen for creating a stored-value account or editing the contact details of an
 * existing one. Loaded fills the bound labels from the language service, registers for on-screen
 * keyboard messages, and then either prefills the fields from transaction.StoredValueInfo or
 * clears them. KeyboardMessage writes typed text into the property named by each message, keeping
 * the masked PIN and the real PIN apart. Register either checks the form against the four
 * required-field flags read at construction and builds a create request, or copies edits into the
 * existing account; in both cases it hands the transaction to StoredValueManageProcessingViewModel
 * and opens its dialog. Loaded reads isUpdatingInfo and transaction to choose edit mode, so they
 * need to be set before the view loads, and Unloaded clears both.
 */
#region using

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

using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

#endregion

namespace Ui.Kiosk;

public class NewAccountRegistrationViewModel : ObservableObject
{
    #region CommandProperties

    /// <summary>
    /// Each command wraps a parameterless handler below in a RelayCommand, and only the constructor
    /// assigns them.
    /// </summary>
    public ICommand ViewLoadedCommand { get; private set; }

    public ICommand ViewUnloadedCommand { get; private set; }

    public ICommand CancelCommand { get; private set; }

    public ICommand RegisterCommand { get; private set; }

    public ICommand PinVisibleCommand { get; private set; }

    public ICommand AddToExistingAccountCommand { get; private set; }
    #endregion

    #region Private Members
    /// <summary>
    /// The lowercase members are private auto-properties that serve as backing store. Each public
    /// wrapper raises PropertyChanged on every assignment, even when the value is unchanged, so
    /// reassigning the same text still refreshes the bound control.
    /// </summary>
    private string addToExistingAccountText { get; set; }
    public string AddToExistingAccountText
    {
        get => addToExistingAccountText;
        set
        {
            addToExistingAccountText = value;
            OnPropertyChanged(nameof(AddToExistingAccountText));
        }
    }

    private string barcodeNumberText { get; set; }

    public string BarcodeNumberText
    {
        get => barcodeNumberText;
        set
        {
            barcodeNumberText = value;
            OnPropertyChanged(nameof(BarcodeNumberText));
        }
    }

    private string cancelText { get; set; }

    public string CancelText
    {
        get => cancelText;
        set
        {
            cancelText = value;
            OnPropertyChanged(nameof(CancelText));
        }
    }

    /// <summary>
    /// Name, LastName, Email and PhoneNumber hold the localized field labels set in LanguageLoads.
    /// The values the user types are kept in the NewRegister* properties.
    /// </summary>
    private string email { get; set; }

    public string Email
    {
        get => email;
        set
        {
            email = value;
            OnPropertyChanged(nameof(Email));
        }
    }

    /// <summary>
    /// Pack URI of the image on the PIN visibility toggle. Loaded resets it to the hidden-eye image
    /// and PinVisible swaps it.
    /// </summary>
    private string eyeIcon { get; set; }

    public string EyeIcon
    {
        get => eyeIcon;
        set
        {
            eyeIcon = value;
            OnPropertyChanged(nameof(EyeIcon));
        }
    }

    private string emailErrorText { get; set; }

    public string EmailErrorText
    {
        get => emailErrorText;
        set
        {
            emailErrorText = value;
            OnPropertyChanged(nameof(EmailErrorText));
        }
    }

    private string emailAutoText { get; set; }

    public string EmailAutoText
    {
        get => emailAutoText;
        set
        {
            emailAutoText = value;
            OnPropertyChanged(nameof(EmailAutoText));
        }
    }

    private string lastNameErrorText { get; set; }

    public string LastNameErrorText
    {
        get => lastNameErrorText;
        set
        {
            lastNameErrorText = value;
            OnPropertyChanged(nameof(LastNameErrorText));
        }
    }

    private string lastName { get; set; }

    public string LastName
    {
        get => lastName;
        set
        {
            lastName = value;
            OnPropertyChanged(nameof(LastName));
        }
    }

    private string name { get; set; }

    public string Name
    {
        get => name;
        set
        {
            name = value;
            OnPropertyChanged(nameof(Name));
        }
    }


    private string nameErrorText { get; set; }

    public string NameErrorText
    {
        get => nameErrorText;
        set
        {
            nameErrorText = value;
            OnPropertyChanged(nameof(NameErrorText));
        }
    }

    private string newAccountHeaderText { get; set; }

    public string NewAccountHeaderText
    {
        get => newAccountHeaderText;
        set
        {
            newAccountHeaderText = value;
            OnPropertyChanged(nameof(NewAccountHeaderText));
        }
    }

    private string newAccountDescriptionText { get; set; }

    public string NewAccountDescriptionText
    {
        get => newAccountDescriptionText;
        set
        {
            newAccountDescriptionText = value;
            OnPropertyChanged(nameof(NewAccountDescriptionText));
        }
    }

    private string newRegisterName { get; set; }

    public string NewRegisterName
    {
        get => newRegisterName;
        set
        {
            newRegisterName = value;
            OnPropertyChanged(nameof(NewRegisterName));
        }
    }

    private string newRegisterLastName { get; set; }

    public string NewRegisterLastName
    {
        get => newRegisterLastName;
        set
        {
            newRegisterLastName = value;
            OnPropertyChanged(nameof(NewRegisterLastName));
        }
    }

    private string newRegisterEmail { get; set; }

    public string NewRegisterEmail
    {
        get => newRegisterEmail;
        set
        {
            newRegisterEmail = value;
            OnPropertyChanged(nameof(NewRegisterEmail));
        }
    }

    private string newRegisterPhoneNumber { get; set; }

    public string NewRegisterPhoneNumber
    {
        get => newRegisterPhoneNumber;
        set
        {
            newRegisterPhoneNumber = value;
            OnPropertyChanged(nameof(NewRegisterPhoneNumber));
        }
    }

    /// <summary>
    /// Holds what the PIN box displays: either the mask sent by the keyboard or, after PinVisible,
    /// the real digits. The digits themselves live in NumberEntryForPasswords, and that is what
    /// Register stores.
    /// </summary>
    private string newRegisterPin { get; set; }

    public string NewRegisterPin
    {
        get => newRegisterPin;
        set
        {
            newRegisterPin = value;
            OnPropertyChanged(nameof(NewRegisterPin));
        }
    }

    private string phoneNumber { get; set; }

    public string PhoneNumber
    {
        get => phoneNumber;
        set
        {
            phoneNumber = value;
            OnPropertyChanged(nameof(PhoneNumber));
        }
    }

    private string pinDescriptionText { get; set; }

    public string PinDescriptionText
    {
        get => pinDescriptionText;
        set
        {
            pinDescriptionText = value;
            OnPropertyChanged(nameof(PinDescriptionText));
        }
    }

    private string registerText { get; set; }

    public string RegisterText
    {
        get => registerText;
        set
        {
            registerText = value;
            OnPropertyChanged(nameof(RegisterText));
        }
    }

    private string pinText { get; set; }

    public string PinText
    {
        get => pinText;
        set
        {
            pinText = value;
            OnPropertyChanged(nameof(PinText));
        }
    }

    private string phoneNumberErrorText { get; set; }

    public string PhoneNumberErrorText
    {
        get => phoneNumberErrorText;
        set
        {
            phoneNumberErrorText = value;
            OnPropertyChanged(nameof(PhoneNumberErrorText));
        }
    }

    private string pinErrorText { get; set; }

    public string PinErrorText
    {
        get => pinErrorText;
        set
        {
            pinErrorText = value;
            OnPropertyChanged(nameof(PinErrorText));
        }
    }

    private string smsAutoText { get; set; }

    public string SMSAutoText
    {
        get => smsAutoText;
        set
        {
            smsAutoText = value;
            OnPropertyChanged(nameof(SMSAutoText));
        }
    }

    private bool emailChecked { get; set; }

    /// <summary>
    /// Only a real change raises the notification and runs EmailBoxChecked, so assigning the
    /// current value, as Loaded does on every load, has no side effect.
    /// </summary>
    public bool EmailChecked
    {
        get => emailChecked;
        set
        {
            if (value != emailChecked)
            {
                emailChecked = value;
                OnPropertyChanged(nameof(EmailChecked));
                EmailBoxChecked();
            }
        }
    }

    private bool smsChecked { get; set; }

    /// <summary>
    /// Uses the same change guard; turning this on clears EmailChecked through SmsBoxChecked.
    /// </summary>
    public bool SMSChecked
    {
        get => smsChecked;
        set
        {
            if (value != smsChecked)
            {
                smsChecked = value;
                OnPropertyChanged(nameof(SMSChecked));
                SmsBoxChecked();
            }
        }
    }

    private string accountLogoSource;
    public string AccountLogoSource
    {
        get => accountLogoSource;
        set
        {
            accountLogoSource = value;
            OnPropertyChanged(nameof(AccountLogoSource));
        }
    }


    /// <summary>
    /// Loaded sets all five error visibilities to Collapsed, and Register reads them as pass/fail
    /// flags: an account is built only when all five are Collapsed.
    /// </summary>
    private Visibility nameErrorTextVisibility { get; set; }

    public Visibility NameErrorTextVisibility
    {
        get => nameErrorTextVisibility;
        set
        {
            nameErrorTextVisibility = value;
            OnPropertyChanged(nameof(NameErrorTextVisibility));
        }
    }

    private Visibility lastNameErrorTextVisibility { get; set; }

    public Visibility LastNameErrorTextVisibility
    {
        get => lastNameErrorTextVisibility;
        set
        {
            lastNameErrorTextVisibility = value;
            OnPropertyChanged(nameof(LastNameErrorTextVisibility));
        }
    }

    private Visibility emailErrorTextVisibility { get; set; }

    public Visibility EmailErrorTextVisibility
    {
        get => emailErrorTextVisibility;
        set
        {
            emailErrorTextVisibility = value;
            OnPropertyChanged(nameof(EmailErrorTextVisibility));
        }
    }

    private Visibility phoneNumberErrorTextVisibility { get; set; }

    public Visibility PhoneNumberErrorTextVisibility
    {
        get => phoneNumberErrorTextVisibility;
        set
        {
            phoneNumberErrorTextVisibility = value;
            OnPropertyChanged(nameof(PhoneNumberErrorTextVisibility));
        }
    }

    private Visibility pinErrorTextVisibility { get; set; }

    public Visibility PinErrorTextVisibility
    {
        get => pinErrorTextVisibility;
        set
        {
            pinErrorTextVisibility = value;
            OnPropertyChanged(nameof(PinErrorTextVisibility));
        }
    }

    /// <summary>
    /// Star width of the column that holds the add-to-existing-account option. Loaded sets it to 0
    /// in edit mode, which hides the column, and to 1 otherwise.
    /// </summary>
    private GridLength addExistingAccountWidth { get; set; }

    public GridLength AddExistingAccountWidth
    {
        get => addExistingAccountWidth;
        set
        {
            addExistingAccountWidth = value;
            OnPropertyChanged(nameof(AddExistingAccountWidth));
        }
    }
    #endregion

    #region CompiledVariables

    private readonly ILanguageService languageService;
    private readonly IDeviceService deviceService;
    private readonly IConfigurationService configurationService;
    private IStoredValueActivity? storedValueActivity;
    private readonly ISessionService sessionService;
    private readonly ICreditHandlerService creditHandlerService;
    /// <summary>
    /// Name of the property the keyboard is typing into, taken from each KeyboardWindowMessage and
    /// used for the reflection lookup in KeyboardMessage.
    /// </summary>
    private string SelectedTextBox = string.Empty;
    /// <summary>
    /// Masked PIN text as sent by the keyboard. PinVisible compares NewRegisterPin against it to
    /// tell whether the box is currently masked.
    /// </summary>
    private string HideEntryForPasswords = string.Empty;
    private string SelectedTextBoxText = string.Empty;
    /// <summary>
    /// Real PIN characters behind the mask, taken from the keyboard's AllUserEntry for the PIN box.
    /// This value, not NewRegisterPin, becomes PinNumber in Register.
    /// </summary>
    public string NumberEntryForPasswords = string.Empty;
    /// <summary>
    /// Used as AccountId for a new account and as the token handed to the add-to-existing-account
    /// login.
    /// </summary>
    public string? BarcodeNumber;
    /// <summary>
    /// Selects edit mode in Loaded, Register and Cancel; Unloaded resets it to false.
    /// </summary>
    public bool isUpdatingInfo = false;
    /// <summary>
    /// Per-field requirement flags filled by LoadRequirements. Register treats the value "2" as
    /// required and any other value, including null, as optional.
    /// </summary>
    private string IsFirstNameRequired;
    private string IsLastNameRequired;
    private string IsEmailRequired;
    private string IsPhoneRequired;
    /// <summary>
    /// TextBoxNameUpdate compares the upper-cased keyboard textbox name against the names of these
    /// properties.
    /// </summary>
    private PropertyInfo[] propertyInfos;
    /// <summary>
    /// The last keyboard message that carried a masked entry. PinVisible re-sends a copy of it to
    /// put the keyboard back in its masked state.
    /// </summary>
    private KeyboardWindowMessage? CopyforPin;
    /// <summary>
    /// These DataAnnotations attributes are not placed on a model property; Register calls their
    /// IsValid method directly on the raw strings.
    /// </summary>
    private readonly PhoneAttribute phoneNumberValidator;
    private readonly EmailAddressAttribute emailValidator;
    #endregion

    #region StoredValues + Constructor
    /// <summary>
    /// Loaded prefills the form from its StoredValueInfo, the edit path in Register writes into it,
    /// and Unloaded sets it to null.
    /// </summary>
    public TransactionData transaction;
    /// <summary>
    /// Commands, validators, an empty TransactionData, the themed logo and the field requirements
    /// are all set up once here, so a later change to the theme or the required-fields setting only
    /// affects a new instance.
    /// </summary>
    public NewAccountRegistrationViewModel(ISessionService sessionService, ILanguageService languageService, IDeviceService deviceService, ICreditHandlerService creditHandlerService, IConfigurationService configurationService)
    {
        this.deviceService = deviceService;
        this.languageService = languageService;
        this.sessionService = sessionService;
        this.creditHandlerService = creditHandlerService;
        this.configurationService = configurationService;

        ViewLoadedCommand = new RelayCommand(Loaded);
        ViewUnloadedCommand = new RelayCommand(Unloaded);
        CancelCommand = new RelayCommand(Cancel);
        RegisterCommand = new RelayCommand(Register);
        PinVisibleCommand = new RelayCommand(PinVisible);
        AddToExistingAccountCommand = new RelayCommand(AddToExistingAccount);

        propertyInfos = typeof(NewAccountRegistrationViewModel)
            .GetProperties(BindingFlags.Public | BindingFlags.Static);

        phoneNumberValidator = new PhoneAttribute();
        emailValidator = new EmailAddressAttribute();

        transaction = new TransactionData();

        // The Navy theme selects the AccountImage_Navy resource and every other theme selects
        // AccountImage_Old. The interpolation stores the resource's ToString text as the image
        // source.
        if (configurationService.GetValue(SettingNames.THEME) == themeTypes.Navy.ToString())
        {
            AccountLogoSource = $"{Application.Current.Resources["AccountImage_Navy"]}";
        }
        else
        {
            AccountLogoSource = $"{Application.Current.Resources["AccountImage_Old"]}";
        }

        LoadRequirements();
    }

    /// <summary>
    /// Splits the comma-separated required-fields setting by position into first name, last name,
    /// email and phone flags; for example, "2,1,2,1" makes first name and email required. Any other
    /// number of entries leaves the four flags unassigned (null), so Register then requires none of
    /// those fields.
    /// </summary>
    private void LoadRequirements()
    {
        string[] requirements = configurationService.GetValue(SettingNames.STOREDVALUE_REQUIRED_FIELDS).Split(',');

        if (requirements.Length == 4)
        {
            IsFirstNameRequired = requirements[0];
            IsLastNameRequired = requirements[1];
            IsEmailRequired = requirements[2];
            IsPhoneRequired = requirements[3];
        }
    }
    #endregion

    #region Command Action Handlers
    /// <summary>
    /// Runs on every load of the view. LanguageLoads goes first so that the mode-specific PinText
    /// set at the end overrides the generic one.
    /// </summary>
    private void Loaded()
    {
        LanguageLoads();

        // The activity is kept for Cancel, which completes it on the new-account path.
        storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);

        // Registered here and unregistered in Unloaded, so typed text only reaches this view model
        // while the view is shown.
        WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
        {
            KeyboardMessage(m);
        });

        // Primes the shared KeyboardViewModel so the keyboard opens on NewRegisterName with the
        // default key panel; the branches below add either AllUserEntry or MakeInitialCapital to
        // the same message.
        KeyboardViewModel keyboardViewModel = App.Current.Services.GetService<KeyboardViewModel>();

        keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage();
        keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard.InputScope = KeyboardPanelList.Default.ToString();
        keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard.TextBoxName = nameof(NewRegisterName).ToString();
        keyboardViewModel.isEmptyTextboxAsDefault = true;

        // Edit-mode prefill from the stored account. EmailChecked is assigned before SMSChecked,
        // so an account with both flags true ends with only SMS checked: setting SMSChecked runs
        // SmsBoxChecked, which clears EmailChecked.
        if (transaction?.StoredValueInfo != null)
        {
            AccountInfo account = transaction.StoredValueInfo;
            NewRegisterName = account.FirstName;
            NewRegisterLastName = account.LastName;
            NewRegisterEmail = account.Email;
            NewRegisterPhoneNumber = account.PhoneNumber;
            EmailChecked = account.isEmailChecked;
            SMSChecked = account.isSMSChecked;

            // Reformats a stored phone number for display. Non-digits are stripped first, and the
            // inserts run from the highest index down so earlier positions stay valid. For
            // 5551234567: '-' at 6 gives 555123-4567, ')' at 3 gives 555)123-4567, and '(' at 0
            // gives (555)123-4567. The length test runs on the unstripped text, and the insert at
            // 6 needs at least six digits to remain.
            if (NewRegisterPhoneNumber?.Length > 6)
            {
                NewRegisterPhoneNumber = Regex.Replace(NewRegisterPhoneNumber, "[^\\d]", "");
                StringBuilder phoneNumber = new StringBuilder(NewRegisterPhoneNumber);
                phoneNumber.Insert(6, '-');
                phoneNumber.Insert(3, ')');
                phoneNumber.Insert(0, '(');
                NewRegisterPhoneNumber = phoneNumber.ToString();
            }

            // The PIN is not prefilled. Clearing the mask and the digits means the edit path in
            // Register keeps the stored PinNumber unless a new PIN is typed.
            NumberEntryForPasswords = string.Empty;
            HideEntryForPasswords = string.Empty;

            // Seeds the keyboard's entry with the prefilled first name.
            keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard.AllUserEntry = NewRegisterName;
        }
        else
        {
            // New account: every input, both PIN stores and both checkboxes start empty, and the
            // keyboard is told to capitalize the first letter.
            NewRegisterName = string.Empty;
            NewRegisterLastName = string.Empty;
            NewRegisterEmail = string.Empty;
            NewRegisterPhoneNumber = string.Empty;
            NewRegisterPin = string.Empty;
            NumberEntryForPasswords = string.Empty;
            HideEntryForPasswords = string.Empty;
            SMSChecked = false;
            EmailChecked = false;

            keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard.MakeInitialCapital = true;
        }

        EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
        NameErrorTextVisibility = Visibility.Collapsed;
        LastNameErrorTextVisibility = Visibility.Collapsed;
        EmailErrorTextVisibility = Visibility.Collapsed;
        PhoneNumberErrorTextVisibility = Visibility.Collapsed;
        PinErrorTextVisibility = Visibility.Collapsed;

        // Edit mode relabels the button and header, drops the description and hides the
        // add-to-existing column; new-account mode shows all of them.
        if (isUpdatingInfo)
        {
            RegisterText = languageService.GetValue("CONFIRM_NEW_INF0");
            NewAccountHeaderText = languageService.GetValue("EDIT_INFO");
            NewAccountDescriptionText = "";
            PinText = languageService.GetValue("PIN_FOR_ACCOUNT_NEW");
            AddExistingAccountWidth = new GridLength(0, GridUnitType.Star);
        }
        else
        {
            RegisterText = languageService.GetValue("REGISTER_NEW_ACCOUNT");
            NewAccountHeaderText = languageService.GetValue("REGISTER_NEW_ACCOUNT");
            NewAccountDescriptionText = languageService.GetValue("REGISTER_NEW_ACCOUNT_DESCRIPTION");
            PinText = languageService.GetValue("PIN_FOR_ACCOUNT");
            AddExistingAccountWidth = new GridLength(1, GridUnitType.Star);
        }
    }

    /// <summary>
    /// Undoes the registration made in Loaded and drops per-visit state: the transaction, the edit
    /// flag and both PIN stores. The next Loaded therefore starts in new-account mode with no
    /// prefill unless transaction and isUpdatingInfo are set again first.
    /// </summary>
    private void Unloaded()
    {
        WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
        transaction = null;
        isUpdatingInfo = false;
        NumberEntryForPasswords = string.Empty;
        HideEntryForPasswords = string.Empty;
        NewRegisterPin = string.Empty;
    }

    /// <summary>
    /// Fills the labels shared by both modes from the language service. Loaded overrides PinText
    /// afterwards in edit mode.
    /// </summary>
    private void LanguageLoads()
    {
        CancelText = languageService.GetValue("CANCEL");
        Name = languageService.GetValue("FIRST_NAME");
        LastName = languageService.GetValue("LAST_NAME");
        Email = languageService.GetValue("EMAIL");
        PhoneNumber = languageService.GetValue("PHONE_NUMBER");
        EmailAutoText = languageService.GetValue("AUTOMATE_EMAIL");
        SMSAutoText = languageService.GetValue("AUTOMATE_SMS");
        PinText = languageService.GetValue("PIN_FOR_ACCOUNT");
        PinDescriptionText = languageService.GetValue("PIN_DESCRIPTION");
        AddToExistingAccountText = languageService.GetValue("ADD_TO_EXISTING_ACCOUNT");
    }

    /// <summary>
    /// Prepares the login view model before opening its dialog: it gets a fresh transaction whose
    /// Token is BarcodeNumber, and its account-not-found message is hidden.
    /// </summary>
    private void AddToExistingAccount()
    {
        var addCard = App.Current.Services.GetService<LogInAccountToAddNewCardViewModel>();
        addCard!.Transaction = new();
        addCard!.Transaction.Token = BarcodeNumber;

        addCard.AccountNotFoundVisibility = Visibility.Collapsed;

        WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
        {
            UserControlType = typeof(LogInAccountToAddNewCardControl),
            Notification = "UserAccount"
        });
    }

    /// <summary>
    /// Every keyboard message updates the target name, but only messages with isKeyboardOpen write
    /// text. The target is found by reflection on the textbox name, so that name has to equal a
    /// public property of this class, such as NewRegisterEmail. Otherwise GetProperty returns null
    /// and the SetValue call throws.
    /// </summary>
    private void KeyboardMessage(KeyboardWindowMessage m)
    {
        var inputScope = m.InputScope;
        SelectedTextBox = m.TextBoxName;
        TextBoxNameUpdate();
        if (m.isKeyboardOpen)
        {
            SelectedTextBoxText = m.AllUserEntry;
            PropertyInfo propertyInfo = typeof(NewAccountRegistrationViewModel).GetProperty(SelectedTextBox);
            // A message with a mask is for the PIN box. The mask is what gets displayed, the real
            // entry goes to NumberEntryForPasswords, and the message is kept in CopyforPin for
            // PinVisible.
            if (!string.IsNullOrEmpty(m.HideEntryForPasswords))
            {
                CopyforPin = m;
                HideEntryForPasswords = m.HideEntryForPasswords;
                NumberEntryForPasswords = m.AllUserEntry;
                // The value is written to the instance resolved from App.Current.Services rather
                // than through this.
                propertyInfo.SetValue(App.Current.Services.GetService<NewAccountRegistrationViewModel>(), HideEntryForPasswords);
            }
            else
            {
                propertyInfo.SetValue(App.Current.Services.GetService<NewAccountRegistrationViewModel>(), SelectedTextBoxText);
            }
        }
    }
    /// <summary>
    /// Replaces SelectedTextBox with the name of any entry in propertyInfos that equals its
    /// upper-cased form. A name with no match is left exactly as received.
    /// </summary>
    private void TextBoxNameUpdate()
    {
        foreach (PropertyInfo info in propertyInfos)
        {
            if (SelectedTextBox.ToUpper() == info.Name)
            {
                SelectedTextBox = info.Name;
            }

        }
    }
    #endregion

    #region Check Box Handlers
    /// <summary>
    /// Keeps the two notification choices exclusive: checking SMS unchecks email. Unchecking does
    /// nothing, so both boxes may be off.
    /// </summary>
    private void SmsBoxChecked()
    {
        if (SMSChecked)
        {
            EmailChecked = false;
        }
    }

    /// <summary>
    /// Mirror of SmsBoxChecked: checking email unchecks SMS.
    /// </summary>
    private void EmailBoxChecked()
    {
        if (EmailChecked)
        {
            SMSChecked = false;
        }
    }
    #endregion

    #region Button Command Handler
    /// <summary>
    /// PinVisible(Change the visibility for creating password) button command handler
    /// </summary>
    private void PinVisible()
    {
        // There is nothing to toggle while the box is empty. If the box shows the mask, swap in
        // the real digits, show the open-eye icon and hide the keyboard bar.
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
                // Otherwise go back to the mask and re-send a copy of the stored PIN message. This
                // view model is itself registered for KeyboardWindowMessage, so with
                // isKeyboardOpen true the copy also comes back through KeyboardMessage, which
                // writes the mask into the PIN property again. This branch reads CopyforPin, which
                // KeyboardMessage stores together with the mask.
                NewRegisterPin = HideEntryForPasswords;
                EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";

                WeakReferenceMessenger.Default.Send<KeyboardWindowMessage>(new KeyboardWindowMessage()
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
    /// Register button commnad handler
    /// </summary>
    private void Register()
    {
        // The edit path writes the entered values without running the field checks below. The
        // phone is stored as shown, including any formatting added in Loaded, and the PIN is taken
        // from the unmasked digits when a new one was typed.
        if (isUpdatingInfo)
        {
            // Writes straight into the StoredValueInfo that Loaded prefilled from, so transaction
            // must still hold it at this point.
            transaction.StoredValueInfo.FirstName = NewRegisterName;
            transaction.StoredValueInfo.LastName = NewRegisterLastName;
            transaction.StoredValueInfo.Email = NewRegisterEmail;
            transaction.StoredValueInfo.PhoneNumber = NewRegisterPhoneNumber;
            if (!string.IsNullOrEmpty(NumberEntryForPasswords))
            {
                transaction.StoredValueInfo.PinNumber = NumberEntryForPasswords;
            }
            transaction.StoredValueInfo.isEmailChecked = EmailChecked;
            transaction.StoredValueInfo.isSMSChecked = SMSChecked;

            WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage()
            {
                UserControlType = typeof(StoredValueManageProcessingControl),
                Notification = StoredValueDialogNotificationTypes.GoBackToAccountManager.ToString()
            });

            // The processing dialog is opened first, then its view model receives this transaction
            // tagged UpdateAccount. The null check creates a placeholder that the final assignment
            // replaces.
            var addCard = App.Current.Services.GetService<StoredValueManageProcessingViewModel>();
            if (addCard!.transaction == null)
            {
                addCard!.transaction = new();
            }

            transaction.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.UpdateAccount;
            addCard!.transaction = transaction;
        }
        else
        {
            // New account: a fresh TransactionData replaces any earlier one, and the phone is
            // reduced to digits (for example, (555)123-4567 becomes 5551234567) for both
            // validation and storage.
            transaction = new TransactionData();
            var phone = Regex.Replace(NewRegisterPhoneNumber, "[^\\d]", "");

            // Each check sets its own error text and visibility, and none returns early, so every
            // failing field is flagged in a single press. Email is checked only when it is flagged
            // as required, using the DataAnnotations email rule.
            if (IsEmailRequired == "2" && (string.IsNullOrEmpty(NewRegisterEmail) || !emailValidator.IsValid(NewRegisterEmail)))
            {
                EmailErrorText = "Please Enter a Valid Email";
                EmailErrorTextVisibility = Visibility.Visible;
            }
            else
            {
                EmailErrorTextVisibility = Visibility.Collapsed;
            }
            // The length test reads NewRegisterPin, which holds whatever the box shows (mask or
            // digits), while the stored value is NumberEntryForPasswords. Six characters pass and
            // five fail.
            if (string.IsNullOrEmpty(NewRegisterPin))
            {
                PinErrorText = "Pin is Required";
                PinErrorTextVisibility = Visibility.Visible;
            }
            else if (NewRegisterPin.Length < 6)
            {
                PinErrorText = "6 Digits Pin is Required";
                PinErrorTextVisibility = Visibility.Visible;
            }
            else
            {
                PinErrorTextVisibility = Visibility.Collapsed;
            }
            // Reads the backing member directly; it holds the same value as NewRegisterName.
            if (IsFirstNameRequired == "2" && string.IsNullOrEmpty(newRegisterName))
            {
                NameErrorText = "Name is Required";
                NameErrorTextVisibility = Visibility.Visible;
            }
            else
            {
                NameErrorTextVisibility = Visibility.Collapsed;
            }
            if (IsLastNameRequired == "2" && string.IsNullOrEmpty(NewRegisterLastName))
            {
                LastNameErrorText = "Last Name is Required";
                LastNameErrorTextVisibility = Visibility.Visible;
            }
            else
            {
                LastNameErrorTextVisibility = Visibility.Collapsed;
            }
            // A required phone must be present, pass PhoneAttribute and have at least ten digits.
            // An optional phone is checked the same way, but only when digits were entered, so a
            // blank optional phone passes. For example, 555-1234 reduces to 5551234, seven digits,
            // and is rejected.
            if (IsPhoneRequired == "2")
            {
                if (string.IsNullOrEmpty(NewRegisterPhoneNumber) || !phoneNumberValidator.IsValid(phone) || phone.Length < 10)
                {
                    PhoneNumberErrorText = "Please Enter a Valid Phone Number";
                    PhoneNumberErrorTextVisibility = Visibility.Visible;
                }

                else
                {
                    PhoneNumberErrorTextVisibility = Visibility.Collapsed;
                }
            }
            else if (IsPhoneRequired != "2" && phone.Length>0)
            {
                    if (!phoneNumberValidator.IsValid(phone) || phone.Length < 10)
                    {
                        PhoneNumberErrorText = "Please Enter a Valid Phone Number";
                        PhoneNumberErrorTextVisibility = Visibility.Visible;
                    }

                    else
                    {
                        PhoneNumberErrorTextVisibility = Visibility.Collapsed;
                    }
            }
            else
            {
                PhoneNumberErrorTextVisibility = Visibility.Collapsed;
            }

            // The visibilities double as the result of the checks above; all five Collapsed means
            // the form passed.
            if (PhoneNumberErrorTextVisibility == Visibility.Collapsed && LastNameErrorTextVisibility == Visibility.Collapsed && NameErrorTextVisibility == Visibility.Collapsed && PinErrorTextVisibility == Visibility.Collapsed && EmailErrorTextVisibility == Visibility.Collapsed)
            {
                // The stored phone is digits only, the PIN comes from the unmasked entry, and
                // BarcodeNumber becomes the AccountId.
                transaction.StoredValueInfo = new AccountInfo()
                {
                    FirstName = NewRegisterName,
                    LastName = NewRegisterLastName,
                    Email = NewRegisterEmail,
                    PhoneNumber = phone,
                    PinNumber = NumberEntryForPasswords,
                    AccountId = BarcodeNumber,
                    isSMSChecked = SMSChecked,
                    isEmailChecked = EmailChecked
                };
                WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage()
                {
                    UserControlType = typeof(StoredValueManageProcessingControl),
                    Notification = StoredValueDialogNotificationTypes.GoBackToAccountManager.ToString()
                });

                // Same hand-off as the edit path, but the transaction is tagged CreateAccount.
                var addCard = App.Current.Services.GetService<StoredValueManageProcessingViewModel>();
                if (addCard!.transaction == null)
                {
                    addCard!.transaction = new();
                }

                transaction.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.CreateAccount;
                addCard!.transaction = transaction;
            }
        }
    }
    /// <summary>
    /// Cancel button command handler
    /// </summary>
    private void Cancel()
    {
        // Edit mode returns to the account-management dialog with a Timeout of 15000 and leaves
        // the session activity open. New-account mode completes the activity taken in Loaded, then
        // sends a dialog message with no control and the CancelStoredValueManagement notification.
        if (isUpdatingInfo)
        {
            WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage()
            {
                UserControlType = typeof(UserAccountControl),
                DialogTimeout = new DialogTimeoutMessage()
                {
                    Timeout = 15000
                },
                Notification = StoredValueDialogNotificationTypes.StoredValueManageAccount.ToString()
            });
        }
        else
        {
            sessionService.Complete(storedValueActivity);
            WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage()
            {
                UserControlType = null,
                DialogTimeout = null,
                Notification = "CancelStoredValueManagement"
            });
        }
    }
    #endregion
}
