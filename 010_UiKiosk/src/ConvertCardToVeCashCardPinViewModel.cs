/*
 * Backs the PIN entry dialog used when a scanned card is converted into a stored-value account.
 * While loaded, it listens for on-screen keyboard messages and writes each entry by reflection
 * into the named bound property. It keeps both a masked and a plain copy of the PIN so the eye
 * button can switch between them. ConvertMoreCard checks the PIN, opens the processing dialog and
 * passes the transaction with the plain PIN to ConvertCardProcessingViewModel. Cancel clears the
 * converting flag that the not-registered dialog sets on the credit handler client. The public
 * transaction field must be set by the caller before converting.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using System;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class ConvertCardToVeCashCardPinViewModel : ObservableObject
    {
        #region Commands

        public ICommand CancelCommand { get; private set; }
        public ICommand ConvertCommand { get; private set; }
        public ICommand PinVisibleCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        #endregion

        #region Bound Properties
        string scanFPMessage;

        public string ScanFPMessage
        {
            get { return scanFPMessage; }
            set { scanFPMessage = value; OnPropertyChanged("ScanFPMessage"); }
        }
        string _cancelText;
        public string CancelText
        {
            get { return _cancelText; }
            set { _cancelText = value; OnPropertyChanged("CancelText"); }
        }

        string convertText;

        public string ConvertText
        {
            get { return convertText; }
            set { convertText = value; OnPropertyChanged("ConvertText"); }
        }

        /// <summary>
        /// The bound PIN text box. It holds either the masked entry or the plain digits, depending
        /// on the eye toggle.
        /// </summary>
        private string newRegisterPin { get; set; }

        public string NewRegisterPin
        {
            get { return newRegisterPin; }
            set 
            {
                newRegisterPin = value; 
                OnPropertyChanged("NewRegisterPin");
            }
        }

        /// <summary>
        /// Image path for the eye toggle; the hidden-eye image means the PIN is currently masked.
        /// </summary>
        private string eyeIcon { get; set; }

        public string EyeIcon
        {
            get { return eyeIcon; }
            set
            {
                eyeIcon = value;
                OnPropertyChanged("EyeIcon");
            }
        }

        private string pinErrorText { get; set; }

        public string PinErrorText
        {
            get { return pinErrorText; }
            set
            {
                pinErrorText = value;
                OnPropertyChanged("PinErrorText");
            }
        }

        private string pinText { get; set; }

        public string PinText
        {
            get { return pinText; }
            set
            {
                pinText = value;
                OnPropertyChanged("PinText");
            }
        }

        private string pinDescriptionText { get; set; }

        public string PinDescriptionText
        {
            get { return pinDescriptionText; }
            set
            {
                pinDescriptionText = value;
                OnPropertyChanged("PinDescriptionText");
            }
        }
        /// <summary>
        /// ConvertMoreCard also reads this visibility as its pass/fail flag, so it doubles as
        /// validation state.
        /// </summary>
        private System.Windows.Visibility pinErrorTextVisibility { get; set; }

        public System.Windows.Visibility PinErrorTextVisibility
        {
            get { return pinErrorTextVisibility; }
            set
            {
                pinErrorTextVisibility = value;
                OnPropertyChanged("PinErrorTextVisibility");
            }
        }

        #endregion

        #region Member Variables
        readonly ISessionService sessionService;
        readonly ILanguageService languageService;
        IStoredValueActivity storedValueActivity;
        readonly IDeviceService deviceService;
        readonly ICreditHandlerService creditHandlerService;

        /// <summary>
        /// Must reference a transaction with StoredValueInfo before ConvertMoreCard runs, because
        /// the PIN is written into it there.
        /// </summary>
        public TransactionData transaction;
        /// <summary>
        /// HideEntryForPasswords is the masked text from the keyboard and NumberEntryForPasswords
        /// the plain digits; both are refreshed by each masked keyboard message. CopyforPin keeps
        /// that last message so the keyboard can be reopened in the same state.
        /// </summary>
        string HideEntryForPasswords = string.Empty;
        public string NumberEntryForPasswords = string.Empty;
        string SelectedTextBox = string.Empty;
        string SelectedTextBoxText = string.Empty;
        KeyboardWindowMessage CopyforPin;

        #endregion
        #region Constructor/Loaded/Unloaded

        public ConvertCardToVeCashCardPinViewModel(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandlerService, ILanguageService lngSvc)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandlerService = creditHandlerService;
            languageService = lngSvc;
            // Collects only the public static properties of this type; TextBoxNameUpdate matches
            // keyboard target names against them.
            propertyInfos = typeof(ConvertCardToVeCashCardPinViewModel).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            PinVisibleCommand = new RelayCommand(PinVisible);
            CancelCommand = new RelayCommand(Cancel);
            ConvertCommand = new RelayCommand(ConvertMoreCard);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            PinErrorTextVisibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Registers this instance for keyboard messages. WeakReferenceMessenger throws if the same
        /// recipient registers twice for one message type, so ViewUnloaded must unregister before
        /// the next load. It then primes the shared keyboard view model to open in password mode
        /// aimed at NewRegisterPin, with an empty box.
        /// </summary>
        private void ViewLoaded()
        {
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
            {
                KeyboardMessage(m);
            });
            KeyboardViewModel keyboardViewModel = App.Current.Services.GetService<KeyboardViewModel>();
            keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage();
            keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard.InputScope = "Password";
            keyboardViewModel.KeyboardWindowMessageForOpeningKeyboard.TextBoxName = "NewRegisterPin";
            keyboardViewModel.isEmptyTextboxAsDefault = true;
            // Starts in the masked state, matching the masked value the keyboard writes into
            // NewRegisterPin.
            EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
            CancelText = languageService.GetValue("CANCEL");
            PinText = languageService.GetValue("PIN_FOR_ACCOUNT");
            PinDescriptionText = languageService.GetValue("PIN_DESCRIPTION");
            ScanFPMessage = string.Format(languageService.GetValue("CONVERT_CARD_PIN"));
            ConvertText = string.Format(languageService.GetValue("CREATE_ACCOUNT"));

        }

       

        /// <summary>
        /// Unregistering stops keyboard traffic meant for other dialogs from being written into
        /// this one. The message and error texts are cleared so the next showing starts blank.
        /// </summary>
        private void ViewUnloaded()
        {   WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
            ScanFPMessage = string.Empty;
            PinErrorText = string.Empty;
        }


        #endregion

        #region Events

        /// <summary>
        /// Does nothing while the PIN box is empty. When the box shows the mask, it switches to the
        /// plain digits, shows the open-eye icon and hides the keyboard bar. Otherwise it restores
        /// the mask and replays the last masked keyboard message with isKeyboardOpen set, reopening
        /// the keyboard at the same cursor and entry state. That branch reads CopyforPin, which is
        /// only set once a masked keyboard message has arrived.
        /// </summary>
        private void PinVisible()
        {
            if(!string.IsNullOrEmpty(NewRegisterPin))
            {
                if (NewRegisterPin == HideEntryForPasswords)
                {
                    NewRegisterPin = NumberEntryForPasswords;
                    EyeIcon = "/Ui.Kiosk;component/Images/eyeIcon.png";
                    WeakReferenceMessenger.Default.Send<SwitchKeyboardBarVisibility>(new SwitchKeyboardBarVisibility() { IsVisible = false });
                }
                else
                {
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
        /// Checks the PIN in the box: empty gives "Pin is Required", and fewer than six characters
        /// gives "6 Digits Pin is Required". Example: "1234" has length 4 &lt; 6, so the error
        /// shows and nothing is sent. Only when the error stays collapsed does it open the
        /// processing dialog and set the processing view model's flags for conversion of an
        /// unregistered card. The plain NumberEntryForPasswords, not the possibly masked box text,
        /// becomes the stored PIN.
        /// </summary>
        private void ConvertMoreCard()
        {
            if (string.IsNullOrEmpty(NewRegisterPin))
            { 
                PinErrorText = "Pin is Required";
                PinErrorTextVisibility = System.Windows.Visibility.Visible;
            }else if (NewRegisterPin.Length<6)
            {
                PinErrorText = "6 Digits Pin is Required";
                PinErrorTextVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                PinErrorTextVisibility = System.Windows.Visibility.Collapsed;
            }
            if(PinErrorTextVisibility == System.Windows.Visibility.Collapsed)
            {
                WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage()
                {
                    UserControlType = typeof(ConvertCardProcessingControl),
                    Notification = "ConvertCardProcessingControl"
                });
                var convertCardProcessingViewModel = App.Current.Services.GetService<ConvertCardProcessingViewModel>();
                if (convertCardProcessingViewModel.transaction == null)
                {
                    convertCardProcessingViewModel.transaction = new TransactionData();
                }
                convertCardProcessingViewModel.isCoverting = true;
                convertCardProcessingViewModel.isRegistered = false;
                transaction.StoredValueInfo.PinNumber = NumberEntryForPasswords;
                convertCardProcessingViewModel.transaction = transaction;
            }
        }

        /// <summary>
        /// Each keyboard message names its target box. Only messages with isKeyboardOpen set change
        /// a property. A message with a mask stores the mask into the property and keeps the plain
        /// entry and the whole message aside; a message without one stores the plain entry. The
        /// write goes to the instance the service container returns, not necessarily to this.
        /// </summary>
        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            string inputScope = m.InputScope;
            SelectedTextBox = m.TextBoxName;
            TextBoxNameUpdate();
            if (m.isKeyboardOpen)
            {
                SelectedTextBoxText = m.AllUserEntry;
                // GetProperty is case-sensitive and returns null for an unknown name, so
                // TextBoxName must match a public property name exactly after TextBoxNameUpdate.
                var textBoxProp = typeof(ConvertCardToVeCashCardPinViewModel).GetProperty(SelectedTextBox);
                if (!string.IsNullOrEmpty(m.HideEntryForPasswords))
                {
                    CopyforPin = m;
                    HideEntryForPasswords = m.HideEntryForPasswords;
                    NumberEntryForPasswords = m.AllUserEntry;
                    textBoxProp.SetValue(App.Current.Services.GetService<ConvertCardToVeCashCardPinViewModel>(), HideEntryForPasswords);
                }
                else
                {
                    textBoxProp.SetValue(App.Current.Services.GetService<ConvertCardToVeCashCardPinViewModel>(), SelectedTextBoxText);
                }
            }
        }


        /// <summary>
        /// Replaces SelectedTextBox with a property's exact name when the upper-cased text equals
        /// that name. For example, "pin" becomes "PIN" only if a static property named "PIN"
        /// exists; otherwise the name is left unchanged.
        /// </summary>
        void TextBoxNameUpdate()
        {
            foreach (var prop in propertyInfos)
            {
                if (SelectedTextBox.ToUpper() == prop.Name)
                {
                    SelectedTextBox = prop.Name;
                }
            }
        }

        System.Reflection.PropertyInfo[] propertyInfos;

        /// <summary>
        /// Clears isConvertingBarcode on the credit handler client, which must be a VeCashCard for
        /// the cast to succeed. It then sends CancelStoredValueManagement with no control type or
        /// timeout to close the stored-value flow.
        /// </summary>
        private void Cancel()
        {
            (creditHandlerService.Client as VeCashCard).isConvertingBarcode = false;
            WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage()
            {
                UserControlType = null,
                DialogTimeout = null,
                Notification = "CancelStoredValueManagement",
            });
        }
        #endregion
    }
}
