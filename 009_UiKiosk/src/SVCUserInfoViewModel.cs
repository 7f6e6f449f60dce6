/*
 * Drives the account-details step of a stored-value registration on the kiosk: it shows localized
 * labels, collects first name, last name, account name and PIN from an on-screen keyboard, and
 * checks them against an SVCRegistration before moving on. Keyboard entries arrive as
 * KeyboardWindowMessage broadcasts, which ViewLoaded subscribes to and ViewUnloaded drops. Each
 * message is written by reflection into the NewRegister* property whose name it carries. The PIN
 * is held twice, as masked display text and as the real digits, and PinVisible swaps between them.
 * Next, Previous and Cancel hand the Registration on or close the flow through
 * DialogWindowMessage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Extensions.DependencyInjection;
using CommunityToolkit.Mvvm;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using NLog;
using Service.CreditHandler;
using Service.Language;
using Service.Session;

namespace Ui.Kiosk
{
    public class SVCUserInfoViewModel : ObservableObject
    {
        private Logger logger = LogManager.GetCurrentClassLogger();

        #region Observed Properties
        private string _bannerMessage;
        private string _cardMessage;
        private string _cardNumber;
        private string _passwordText;
        private Brush _passwordDescColor;
        private SVCRegistration _registration;
        private SVCRegistration _prevRegistration;
        private string _passwordMessageText;
        private string _cancelText;
        private string _goBackText;
        private string _nextText;

        public ICommand NextCommand { get; private set; }
        public ICommand PreviousCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand GotFocusCommand { get; private set; }
        public ICommand LostFocusCommand { get; private set; }
        public ICommand PasswordChangedCommand { get; private set; }
        public ICommand PinVisibleCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        /// <summary>
        /// Every setter in this class raises PropertyChanged even when the new value equals the old
        /// one, so assigning the same value still refreshes the bound view.
        /// </summary>
        public string BannerMessage
        {
            get => _bannerMessage;
            set
            {
                _bannerMessage = value;
                OnPropertyChanged("BannerMessage");
            }
        }

        public string CardMessage
        {
            get => _cardMessage;
            set
            {
                _cardMessage = value;
                OnPropertyChanged("CardMessage");
            }
        }

        public string CardNumber
        {
            get => _cardNumber;
            set
            {
                _cardNumber = value;
                OnPropertyChanged("CardNumber");
            }

        }
        public string PasswordText
        {
            get => _passwordText;
            set
            {
                _passwordText = value;
                OnPropertyChanged("PasswordText");
            }
        }
        
        public Brush PasswordDescColor
        {
            get => _passwordDescColor;
            set
            {
                _passwordDescColor = value;
                OnPropertyChanged("PasswordDescColor");
            }
        }

        /// <summary>
        /// The record being filled in. Next copies the keyboard fields into it, and ViewLoaded,
        /// GotFocus, LostFocus and PasswordChanged all dereference it, so it must be set before the
        /// view loads unless PrevRegistration is set.
        /// </summary>
        public SVCRegistration Registration
        {
            get => _registration;
            set
            {
                _registration = value;
                OnPropertyChanged("Registration");
            }
        }

        /// <summary>
        /// When non-null at load time it replaces Registration, so a record handed back to this
        /// screen is shown again; ViewUnloaded resets it to null so the restore happens only once.
        /// </summary>
        public SVCRegistration PrevRegistration
        {
            get => _prevRegistration;
            set
            {
                _prevRegistration = value;
                OnPropertyChanged("PrevRegistration");
            }
        }

        public string PasswordMessageText
        {
            get => _passwordMessageText;
            set
            {
                _passwordMessageText = value;
                OnPropertyChanged("PasswordMessageText");
            }
        }

        public string CancelText
        {
            get => _cancelText;
            set
            {
                _cancelText = value;
                OnPropertyChanged("CancelText");
            }
        }

        public string GoBackText
        {
            get => _goBackText;
            set
            {
                _goBackText = value;
                OnPropertyChanged("GoBackText");
            }
        }

        public string NextText
        {
            get => _nextText;
            set
            {
                _nextText = value;
                OnPropertyChanged("NextText");
            }
        }

        /// <summary>
        /// Name, LastName, AccountName, PhoneNumber and Password carry localized field labels set
        /// in LanguageLoads, not the user's entries, which live in the NewRegister* properties.
        /// </summary>
        private string accountName { get; set; }
        public string AccountName
        {
            get
            {
                return accountName;
            }
            set
            {
                accountName = value;
                OnPropertyChanged("AccountName");
            }
        }

        private string lastName { get; set; }
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
                OnPropertyChanged("LastName");
            }
        }

        private string name { get; set; }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        private string phoneNumber { get; set; }
        public string PhoneNumber
        {
            get
            {
                return phoneNumber;
            }
            set
            {
                phoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }

        private string password { get; set; }
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
                OnPropertyChanged("Password");
            }
        }

        private string eyeIcon { get; set; }
        public string EyeIcon
        {
            get
            {
                return eyeIcon;
            }
            set
            {
                eyeIcon = value;
                OnPropertyChanged("EyeIcon");
            }
        }

        #region variable from the keyboard

        /// <summary>
        /// The NewRegister* strings are written by KeyboardMessage through reflection, so each name
        /// must match the TextBoxName the keyboard sends, for example "NewRegisterName"; renaming
        /// one breaks that lookup.
        /// </summary>
        private string newRegisterName { get; set; }
        public string NewRegisterName
        { 
            get { 
                return newRegisterName;
            }
            set
            {
                newRegisterName = value;
                OnPropertyChanged("NewRegisterName");
            } 
        }
        private string newRegisterLastName { get; set; }
        public string NewRegisterLastName
        {
            get
            {
                return newRegisterLastName;
            }
            set
            {
                newRegisterLastName = value;
                OnPropertyChanged("NewRegisterLastName");
            }
        }
        private string newRegisterAccountName { get; set; }
        public string NewRegisterAccountName
        {
            get
            {
                return newRegisterAccountName;
            } 
            set
            {
                newRegisterAccountName = value;
                OnPropertyChanged("NewRegisterAccountName");
            }
        }
        private string newRegisterPhoneNumber { get; set; }
        public string NewRegisterPhoneNumber
        {
            get
            {
                return newRegisterPhoneNumber;
            } 
            set
            {
                newRegisterPhoneNumber = value;
                OnPropertyChanged("NewRegisterPhoneNumber");
            }
        }
        /// <summary>
        /// Shows either the masked text from HideEntryForPasswords or, after PinVisible reveals it,
        /// the real digits from NumberEntryForPasswords.
        /// </summary>
        private string newRegisterPin { get; set; }
        public string NewRegisterPin
        {
            get
            {
                return newRegisterPin;
            }
            set
            {
                newRegisterPin = value;
                OnPropertyChanged("NewRegisterPin");
            }
        }

        /// <summary>
        /// Background brushes for the four fields: Next turns a field red when its validation
        /// fails, and the next open-keyboard message resets all four to Transparent.
        /// </summary>
        private Brush newRegisterName_Background { get; set; }
        public Brush NewRegisterName_Background
        {
            get
            {
                return newRegisterName_Background;
            }
            set
            {
                newRegisterName_Background = value;
                OnPropertyChanged("NewRegisterName_Background");
            }
        }
        private Brush newRegisterLastName_Background { get; set; }
        public Brush NewRegisterLastName_Background
        {
            get
            {
                return newRegisterLastName_Background;
            }
            set
            {
                newRegisterLastName_Background = value;
                OnPropertyChanged("NewRegisterLastName_Background");
            }
        }
        private Brush newRegisterAccountName_Background { get; set; }
        public Brush NewRegisterAccountName_Background
        {
            get
            {
                return newRegisterAccountName_Background;
            }
            set
            {
                newRegisterAccountName_Background = value;
                OnPropertyChanged("NewRegisterAccountName_Background");
            }
        }
        private Brush newRegisterPin_Background { get; set; }
        public Brush NewRegisterPin_Background
        {
            get
            {
                return newRegisterPin_Background;
            } 
            set
            {
                newRegisterPin_Background = value;
                OnPropertyChanged("NewRegisterPin_Background");
            }
        }

        private string SelectedTextBox = string.Empty;
        private string SelectedTextBoxText = string.Empty;
        /// <summary>
        /// The last keyboard message that carried masked password text, kept so PinVisible can
        /// resend it when it masks the PIN again.
        /// </summary>
        private KeyboardWindowMessage CopyforPin;
        /// <summary>
        /// Masked display form of the PIN as supplied by the keyboard; PinVisible compares
        /// NewRegisterPin with it to tell whether the field currently shows the mask.
        /// </summary>
        private string HideEntryForPasswords = string.Empty;
        /// <summary>
        /// Unmasked PIN digits. Next copies this, not NewRegisterPin, into Registration.Password,
        /// so validation sees the real entry even while the field shows the mask.
        /// </summary>
        public string NumberEntryForPasswords = string.Empty;

        //capturing all properties for SVCUserinfoViewModel
        private System.Reflection.PropertyInfo[] propertyInfos = typeof(SVCUserInfoViewModel).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
        #endregion


        #endregion

        #region Services
        private ISVCRegistrationActivity svcRegistrationActivity;
        private ISessionService sessionService;
        private ILanguageService languageService;
        /// <summary>
        /// When a caller sets this before the view loads, KeyboardLoads copies Registration's
        /// existing values into the keyboard fields one time and then clears it.
        /// </summary>
        public bool isNewData;
        #endregion

        #region Constructor
        /// <summary>
        /// Only wires commands and stores services. The registration activity and the messenger
        /// subscription are obtained in ViewLoaded, and Cancel uses that activity.
        /// </summary>
        public SVCUserInfoViewModel(ISessionService session, ILanguageService lngSvc)
        {
            NextCommand = new RelayCommand(Next);
            PreviousCommand = new RelayCommand(Previous);
            CancelCommand = new RelayCommand(Cancel);
            GotFocusCommand = new RelayCommand<string>(GotFocus);
            LostFocusCommand = new RelayCommand<string>(LostFocus);
            PasswordChangedCommand = new RelayCommand<Object>(PasswordChanged);
            PinVisibleCommand = new RelayCommand(PinVisible);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            sessionService = session;
            languageService = lngSvc;

            this.PrevRegistration = null;

            
        }

        /// <summary>
        /// KeyboardLoads runs before PrevRegistration can replace Registration, so the isNewData
        /// copy reads the record that was current before the restore.
        /// </summary>
        private async void ViewLoaded()
        {
            svcRegistrationActivity = sessionService.GetActivity<ISVCRegistrationActivity>(true);
            LanguageLoads();
            KeyboardLoads();
            
            if(this.PrevRegistration != null)
            {
                this.Registration = this.PrevRegistration;
            }

            // The PIN is cleared on every load, including when a previous record is restored.
            // NumberEntryForPasswords is not cleared here and may still hold the value
            // KeyboardLoads copied in.
            Registration.Password = string.Empty;
            EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
            await Task.Delay(250);

        }

        private void KeyboardLoads()
        {

            // Subscribes with this instance as recipient, and ViewUnloaded unsubscribes it. Each
            // load must be paired with an unload, because WeakReferenceMessenger rejects a second
            // registration of the same recipient for the same message type.
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
            {
                KeyboardMessage(m);
            });

            // Points the shared KeyboardViewModel from the service container at the first-name
            // field with the "Default" input scope.
            KeyboardViewModel keyboardViewModel = App.Current.Services.GetService<KeyboardViewModel>();
            
            keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage();
            keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard.InputScope = "Default";
            keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard.TextBoxName = "NewRegisterName";
            keyboardViewModel.isEmptyTextboxAsDefault = true;
            
            // Seeds the keyboard fields from Registration. AllUserEntry gets the first name so the
            // keyboard starts with the existing text of the field it opens on. The phone number is
            // not copied.
            if (this.isNewData)
            {
                this.NewRegisterName = Registration.FirstName;
                this.NewRegisterLastName = Registration.LastName;
                this.NumberEntryForPasswords = Registration.Password;
                this.NewRegisterAccountName = Registration.AccountName;
                this.isNewData = false;

                keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard.AllUserEntry = this.NewRegisterName;
            }
        }

        /// <summary>
        /// Runs for each KeyboardWindowMessage, but writes only when isKeyboardOpen is true.
        /// Type.GetProperty returns null for a TextBoxName that matches no public property, and
        /// SetValue then throws. The value goes to the SVCUserInfoViewModel resolved from
        /// App.Current.Services, not explicitly to this reference.
        /// </summary>
        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            string inputsope = m.InputScope;
            SelectedTextBox = m.TextBoxName;
            TextBoxNameUpdate();

            if (m.isKeyboardOpen)
            {
                SelectedTextBoxText = m.AllUserEntry;

                Type type = typeof(SVCUserInfoViewModel);
                System.Reflection.PropertyInfo pi = type.GetProperty(SelectedTextBox);
                // A non-empty HideEntryForPasswords marks a password entry: the masked text is
                // displayed, the real entry goes to NumberEntryForPasswords, and the whole message
                // is kept for PinVisible.
                if (!string.IsNullOrEmpty(m.HideEntryForPasswords))
                {
                    CopyforPin = m;
                    HideEntryForPasswords = m.HideEntryForPasswords;
                    NumberEntryForPasswords = m.AllUserEntry;
                    pi.SetValue(App.Current.Services.GetService<SVCUserInfoViewModel>(), HideEntryForPasswords);
                }
                else
                {
                    pi.SetValue(App.Current.Services.GetService<SVCUserInfoViewModel>(), SelectedTextBoxText);
                }
                // Any open-keyboard entry clears the red error backgrounds on all four fields, not
                // only on the field being edited.
                NewRegisterName_Background = Brushes.Transparent;
                NewRegisterLastName_Background = Brushes.Transparent;
                NewRegisterAccountName_Background = Brushes.Transparent;
                NewRegisterPin_Background = Brushes.Transparent;
            }
        }

        private void TextBoxNameUpdate()
        {
            foreach (System.Reflection.PropertyInfo propertyInfo in propertyInfos)
            {
                if (SelectedTextBox.ToUpper() == propertyInfo.Name)
                {
                    SelectedTextBox = propertyInfo.Name;
                }
            }
        }

        private void LanguageLoads()
        {
            BannerMessage = languageService.GetValue("ENTER_NEW_ACCOUNT_INFO");

            // CardMessage shows the card number as is, or an empty string when none has been set.
            string cardMessage = !string.IsNullOrEmpty(CardNumber) ? CardNumber : string.Empty;
            string val = cardMessage;
            CardMessage = cardMessage;
            CardMessage = val;

            // The colon is appended here rather than taken from the language entry. GotFocus
            // empties this label, and LostFocus empties it again when password validation fails.
            PasswordText = languageService.GetValue("PASSWORD") + ":";

            PasswordDescColor = Brushes.Gray;

            PasswordMessageText = languageService.GetValue("PASSWORD_REQUIREMENT");

            CancelText = languageService.GetValue("CANCEL");

            GoBackText = languageService.GetValue("GO_BACK");

            NextText = languageService.GetValue("NEXT");

            Name = languageService.GetValue("FIRST_NAME");

            LastName = languageService.GetValue("LAST_NAME");

            AccountName = languageService.GetValue("ACCOUNTNAME_DEFAULT");

            PhoneNumber = languageService.GetValue("PHONE_NUMBER");

            Password = languageService.GetValue("PASSWORD");
        }

        /// <summary>
        /// Stops keyboard handling so an unloaded view no longer writes into its fields, and drops
        /// PrevRegistration so a later load keeps the current Registration.
        /// </summary>
        private void ViewUnloaded()
        {
            
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
            
            this.PrevRegistration = null;
        }

        /// <summary>
        /// Toggles the PIN field between mask and real digits, and does nothing while the field is
        /// empty. Revealing also hides the keyboard bar. Masking resends a copy of CopyforPin with
        /// isKeyboardOpen set to true; every registered recipient receives it, including this
        /// instance's own KeyboardMessage handler.
        /// </summary>
        private void PinVisible()
        {
            if (!string.IsNullOrEmpty(NewRegisterPin))
            {
                if(NewRegisterPin == HideEntryForPasswords)
                {
                    NewRegisterPin = NumberEntryForPasswords;

                    EyeIcon = "/Ui.Kiosk;component/Images/eyeIcon.png";

                    WeakReferenceMessenger.Default.Send<SwitchKeyboardBarVisibility>(new SwitchKeyboardBarVisibility
                    {
                        IsVisible = false
                    });
                }
                else 
                {
                    NewRegisterPin = HideEntryForPasswords;
                    EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
                    WeakReferenceMessenger.Default.Send<KeyboardWindowMessage>(new KeyboardWindowMessage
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
        /// The parameter is a field name from the view. "Password" clears its label and resets its
        /// colour to gray; any other name is passed to Registration.ClearField.
        /// </summary>
        private void GotFocus(string value)
        {
            if(value == "Password")
            {
                PasswordText = String.Empty;
                PasswordDescColor = Brushes.Gray;
            }
            else
            {
                Registration.ClearField(value);
            }
        }
        
        /// <summary>
        /// For the password, a Validate result above zero counts as a failure and turns the label
        /// red. For other fields the result is ignored here, and an empty name skips validation.
        /// </summary>
        private async void LostFocus(string value)
        {
            if(value == "Password")
            {
                if (Registration.Validate(value) > 0)
                {
                    PasswordText = String.Empty;
                    PasswordDescColor = Brushes.Red;
                }
            }
            else
            {
                if(!string.IsNullOrEmpty(value))
                {
                    Registration.Validate(value);
                }
            }

            await Task.Delay(250);
        }
        /// <summary>
        /// Copies a PasswordBox's text into Registration.Password and ignores any other control.
        /// Next later overwrites this value with NumberEntryForPasswords.
        /// </summary>
        private void PasswordChanged(Object control)
        {
            if(control is PasswordBox)
            {
                PasswordBox passwordBox = control as PasswordBox;
                Registration.Password = passwordBox.Password;
            }
        }

        /// <summary>
        /// Validates all four fields even after a failure, so every bad field is marked at once,
        /// and moves on only when the summed results are zero. For example, results 0, 2, 0, 0 sum
        /// to 2: only the last-name field turns red and the screen stays.
        /// </summary>
        private void Next()
        {
            int valResult = 0;
            Registration.FirstName = NewRegisterName;
            Registration.LastName = NewRegisterLastName;
            Registration.Password = NumberEntryForPasswords;  
            Registration.AccountName = NewRegisterAccountName;

            int fieldResult = Registration.Validate("FirstName");
            valResult += fieldResult;
            if (fieldResult != 0)
            {
                NewRegisterName_Background = Brushes.Red;
            }

            fieldResult = Registration.Validate("LastName");
            valResult += fieldResult;
            if (fieldResult != 0)
            {
                NewRegisterLastName_Background = Brushes.Red;
            }

            fieldResult = Registration.Validate("AccountName");
            valResult += fieldResult;
            if(fieldResult != 0)
            {
                NewRegisterAccountName_Background = Brushes.Red;
            }

            fieldResult = Registration.Validate("Password");
            valResult += fieldResult;
            if(fieldResult != 0)
            {
                NewRegisterPin_Background = Brushes.Red;
            }
                
            if(valResult == 0)
            {
                // The confirmation view model receives the same Registration reference and the
                // card text before the switch to its control is requested.
                SVCConfirmationViewModel confirmViewModel = App.Current.Services.GetService<SVCConfirmationViewModel>();
                confirmViewModel.Registration = Registration;
                confirmViewModel.CardMessage = CardMessage;
                confirmViewModel.CardNumber = CardNumber;

                WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
                {
                    UserControlType = typeof(SVCConfirmationControl),
                    Notification = "ViewConfirmation"
                });
            }
        }

        /// <summary>
        /// Hands the current Registration to the card-info view model as its PrevRegistration
        /// before going back, without validating, so the entries can be restored there.
        /// </summary>
        private void Previous()
        {
            SVCCardInfoViewModel svcCardInfoViewModel = App.Current.Services.GetService<SVCCardInfoViewModel>();
            svcCardInfoViewModel.PrevRegistration = Registration;

            WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
            {
                UserControlType = typeof(SVCCardInfoControl),
                Notification = "GoBack"
            });
        }
        /// <summary>
        /// Completes the activity obtained in ViewLoaded, then sends a message with no control type
        /// and the close notification. Entered data is not passed on.
        /// </summary>
        private void Cancel()
        {
            sessionService.Complete(svcRegistrationActivity);
            WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
            {
                UserControlType = null,
                Notification = "CloseSVCRegistration"
            });
        }
        #endregion
    }
}
