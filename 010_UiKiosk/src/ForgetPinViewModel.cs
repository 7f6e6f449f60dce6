/*
 * Shows the "forgot PIN" dialog on the kiosk, collects an email or phone number, and hands it to
 * the stored-value processing screen as a PIN-forget request. Loaded subscribes to keyboard
 * messages and points the shared keyboard at the entry box, and Unloaded drops that subscription.
 * Keys typed on the on-screen keyboard come back through KeyboardMessage, which writes them into
 * the bound property by name using reflection. Register, ForgetPin and Cancel each send a
 * DialogWindowMessage that swaps or closes the dialog content, and Register also leaves its
 * request on the processing view model.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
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

namespace Ui.Kiosk
{
    /// <summary>
    /// View model behind the forgot-PIN dialog; each display text raises PropertyChanged so the
    /// bound view refreshes when it is reassigned.
    /// </summary>
    public class ForgetPinViewModel : ObservableObject
    {
        private ILanguageService languageService;
        private IDeviceService deviceService;
        private IConfigurationService configurationService;
        private IStoredValueActivity storedValueActivity;
        private ISessionService sessionService;
        private ICreditHandlerService creditHandlerService;
        /// <summary>
        /// Cached once in the constructor and read by TextBoxNameUpdate when it maps a keyboard
        /// text-box name onto a property name.
        /// </summary>
        private PropertyInfo[] propertyInfos;
        public string AccountName;
        private KeyboardWindowMessage CopyforPin;
        private PhoneAttribute phoneNumberValidator;
        private EmailAddressAttribute emailValidator;

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand RegisterCommand { get; private set; }
        public ICommand PinVisibleCommand { get; private set; }
        public ICommand ForgetPinCommand { get; private set; }

        private string forgetPinHeaderText { set; get; }

        public string ForgetPinHeaderText
        {
            get { return forgetPinHeaderText; }
            set
            {
                forgetPinHeaderText = value;
                OnPropertyChanged(nameof(ForgetPinHeaderText));
            }
        }

        private string forgetPinDescriptionText { set; get; }

        public string ForgetPinDescriptionText
        {
            get { return forgetPinDescriptionText; }
            set
            {
                forgetPinDescriptionText = value;
                OnPropertyChanged(nameof(ForgetPinDescriptionText));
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

        private string pinRecoverStatusText { set; get; }

        public string PinRecoverStatusText
        {
            get { return pinRecoverStatusText; }
            set
            {
                pinRecoverStatusText = value;
                OnPropertyChanged(nameof(PinRecoverStatusText));
            }
        }
        /// <summary>
        /// Name of the property the keyboard is typing into and the latest full text it reported,
        /// both taken from the last KeyboardWindowMessage.
        /// </summary>
        private string SelectedTextBox = string.Empty;
        private string SelectedTextBoxText = string.Empty;
        /// <summary>
        /// Texts are loaded here, so a language change after construction is not picked up by this
        /// instance.
        /// </summary>
        public ForgetPinViewModel(ISessionService sessionService, ILanguageService languageService,
            IDeviceService deviceService, ICreditHandlerService creditHandlerService)
        {
            this.deviceService = deviceService;
            this.languageService = languageService;
            this.sessionService = sessionService;
            this.creditHandlerService = creditHandlerService;
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            CancelCommand = new RelayCommand(Cancel);
            RegisterCommand = new RelayCommand(Register);
            ForgetPinCommand = new RelayCommand(ForgetPin);
            this.LanguageLoads();
            this.propertyInfos = typeof(ForgetPinViewModel).GetProperties
                (BindingFlags.Static | BindingFlags.Public);
            this.phoneNumberValidator = new PhoneAttribute();
            this.emailValidator = new EmailAddressAttribute();
        }
        /// <summary>
        /// Loaded and Unloaded must alternate, because the toolkit messenger throws if the same
        /// recipient registers twice for the same message type.
        /// </summary>
        private void Loaded()
        {
            this.storedValueActivity = this.sessionService.GetActivity<IStoredValueActivity>(true);
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
            {
                this.KeyboardMessage(m);
            });
            // Prepares the keyboard view model resolved from the container so the keyboard opens
            // on EmailOrPhoneNumberEntry with an email-address layout.
            KeyboardViewModel keyboardmodel = App.Current.Services.GetService<KeyboardViewModel>();
            keyboardmodel.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage();
            keyboardmodel.KeyboardWindowMessageForOpeningKeyboard.InputScope = "EmailSmtpAddress";
            keyboardmodel.KeyboardWindowMessageForOpeningKeyboard.TextBoxName = nameof(this.EmailOrPhoneNumberEntry);
            keyboardmodel.isEmptyTextboxAsDefault = true;

            // Each time the view is shown it starts with the hidden-eye icon, an empty entry and
            // no status message.
            EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
            EmailOrPhoneNumberEntry = string.Empty;
            PinRecoverStatusText = string.Empty;


        }
        /// <summary>
        /// Stops keyboard messages from reaching this instance while the dialog is not shown.
        /// </summary>
        private void Unloaded()
        {
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
        }
        private void LanguageLoads()
        {
            CancelText = this.languageService.GetValue("CANCEL");
            ForgetPinHeaderText = this.languageService.GetValue("FORGET_PIN_HEADER");
            ForgetPinDescriptionText = this.languageService.GetValue("FORGET_PIN_DESCRIPTION");
            SignInText = this.languageService.GetValue("SIGNIN");
            EmailOrPhoneText = this.languageService.GetValue("EMAIL_PHONE_NUMBER");
        }
        /// <summary>
        /// Handles every keyboard message while the view is loaded; the text is copied into the
        /// target property only while the keyboard reports itself open.
        /// </summary>
        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            var inputScope = m.InputScope;
            this.SelectedTextBox = m.TextBoxName;
            this.TextBoxNameUpdate();

            if (m.isKeyboardOpen)
            {
                this.SelectedTextBoxText = m.AllUserEntry;
                // The text-box name must exactly match a public instance property of this class,
                // because GetProperty is case-sensitive here and a null result would make SetValue
                // throw.
                var property = typeof(ForgetPinViewModel).GetProperty((this.SelectedTextBox));
                // Writes to the instance the service container returns for this type, so the bound
                // view sees the value through that property's change notification.
                property.SetValue(App.Current.Services.GetService<ForgetPinViewModel>(), this.SelectedTextBoxText);
            }

        }
        /// <summary>
        /// If the upper-cased name equals a cached property name, the cached spelling replaces
        /// SelectedTextBox; otherwise the name is left unchanged.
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
        /// Asks the dialog host to show the forgot-PIN control again.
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
        /// An empty entry stops here and shows a status message; unlike the other texts, this one
        /// is a literal and not looked up through the language service.
        /// </summary>
        private void Register()
        {
            if (string.IsNullOrEmpty(EmailOrPhoneNumberEntry))
            {
                this.PinRecoverStatusText = "Please enter your phone number or email";
                return;
            }
            var userinfo = new AccountInfo();
            userinfo.SearchEntry = EmailOrPhoneNumberEntry;
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(StoredValueManageProcessingControl),
                Notification = "GoBackToAccountManager"
            });
            // The processing view model comes from the container, so the request is left on the
            // instance that the processing dialog shares.
            var viewmodel = App.Current.Services.GetService<StoredValueManageProcessingViewModel>();
            userinfo.StoredValueTransactionType = StoredValueTransactionType.PinForget;
            if (viewmodel.transaction == null)
            {
                viewmodel.transaction = new TransactionData();
            }
            // Replaces any StoredValueInfo already on the transaction, so only this search entry
            // and the PinForget type are carried forward.
            viewmodel.transaction.StoredValueInfo = userinfo;
        }
        /// <summary>
        /// A null control type together with "CloseDialog" asks the dialog host to close the dialog
        /// without opening another screen.
        /// </summary>
        private void Cancel()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = null,
                Notification = "CloseDialog"
            });
        }
    }
}
