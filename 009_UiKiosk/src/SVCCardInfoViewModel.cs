/*
 * Drives the kiosk screen where a user enters a stored-value card number and security code. A
 * configuration setting, read on every load, picks one of two layouts: a full-number layout, or an
 * auto layout that wraps up to 12 typed digits in CardPrefix and CardLast3. ViewLoaded sets up the
 * texts, the registration object and the on-screen numeric keyboard, whose messages write typed
 * text into the bound properties by reflection. LostFocus builds and checks the number and
 * security code and paints a failing field red. Next reruns that check and, when both pass, hands
 * the number and registration to the user-info view model and asks for the next dialog.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Language;
using Service.Session;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;


namespace Ui.Kiosk
{
    public class SVCCardInfoViewModel : ObservableObject
    {
        private string _bannerMessage;
        private string _instructions;
        private string _cardPrefix;
        private string _cardLast3;
        private Visibility _cardFullVisible;
        private Visibility _cardAutoVisible;
        private bool _isFullNumberFocused;
        private bool _isAutoNumberFocused;
        private SVCRegistration _registration;
        /// <summary>
        /// Backing field for PrevRegistration; when it is non-null at load time, ViewLoaded reuses
        /// it instead of creating a fresh SVCRegistration.
        /// </summary>
        private SVCRegistration _prevRegistration;

        private string _cancelText;
        private string registration_CardNumberFull;
        private string registration_CardNumberAuto;
        private string registration_CardSecurityCode;
        private string _nextText;
        /// <summary>
        /// Number built by LostFocus from the visible field; Next reads it and passes it on, so
        /// LostFocus has to run before that read.
        /// </summary>
        private string cardNumber;
        private ISVCRegistrationActivity svcRegistrationActivity;

        private ISessionService sessionService;
        private ILanguageService languageService;
        private IConfigurationService configurationService;
        /// <summary>
        /// Filled once in the constructor and scanned by TextBoxNameUpdate to map a keyboard
        /// message's text-box name onto a property name.
        /// </summary>
        PropertyInfo[] propertyInfos;

        public ICommand NextCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand GotFocusCommand { get; private set; }
        public ICommand LostFocusCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public string BannerMessage
        {
            get { return _bannerMessage; }
            set
            {
                _bannerMessage = value;
                OnPropertyChanged("BannerMessage");
            }
        }
        public string Instructions
        {
            get { return _instructions; }
            set
            {
                _instructions = value;
                OnPropertyChanged("Instructions");
            }
        }
        public string CardPrefix
        {
            get { return _cardPrefix; }
            set
            {
                _cardPrefix = value;
                OnPropertyChanged("CardPrefix");
            }
        }
        public string CardLast3
        {
            get { return _cardLast3; }
            set
            {
                _cardLast3 = value;
                OnPropertyChanged("CardLast3");
            }
        }
        public Visibility CardFullVisible
        {
            get { return _cardFullVisible; }
            set
            {
                _cardFullVisible = value;
                OnPropertyChanged("CardFullVisible");
            }
        }
        public Visibility CardAutoVisible
        {
            get { return _cardAutoVisible; }
            set
            {
                _cardAutoVisible = value;
                OnPropertyChanged("CardAutoVisible");
            }
        }
        public bool IsFullNumberFocused
        {
            get { return _isFullNumberFocused; }
            set
            {
                _isFullNumberFocused = value;
                OnPropertyChanged("IsFullNumberFocused");
            }
        }
        public bool IsAutoNumberFocused
        {
            get { return _isAutoNumberFocused; }
            set
            {
                _isAutoNumberFocused = value;
                OnPropertyChanged("IsAutoNumberFocused");
            }
        }
        public SVCRegistration Registration
        {
            get { return _registration; }
            set
            {
                _registration = value;
                OnPropertyChanged("Registration");
            }
        }
        public SVCRegistration PrevRegistration
        {
            get { return _prevRegistration; }
            set
            {
                _prevRegistration = value;
                OnPropertyChanged("PrevRegistration");
            }
        }
        public string CancelText
        {
            get { return _cancelText; }
            set
            {
                _cancelText = value;
                OnPropertyChanged("CancelText");
            }
        }

        /// <summary>
        /// Text of the full-number box, written by keyboard messages through reflection; LostFocus
        /// keeps only its digits.
        /// </summary>
        public string Registration_CardNumberFull
        {
            get { return registration_CardNumberFull; }
            set
            {
                registration_CardNumberFull = value;
                OnPropertyChanged("Registration_CardNumberFull");
            }
        }

        /// <summary>
        /// Text of the auto-layout box; LostFocus keeps at most 12 of its digits and wraps them in
        /// CardPrefix and CardLast3.
        /// </summary>
        public string Registration_CardNumberAuto
        {
            get { return registration_CardNumberAuto; }
            set
            {
                registration_CardNumberAuto = value;
                OnPropertyChanged("Registration_CardNumberAuto");
            }
        }

        /// <summary>
        /// Security code text; ViewLoaded empties it after the focus delay, and LostFocus copies it
        /// into Registration before validating.
        /// </summary>
        public string Registration_CardSecurityCode
        {
            get { return registration_CardSecurityCode; }
            set
            {
                registration_CardSecurityCode = value;
                OnPropertyChanged("Registration_CardSecurityCode");
            }
        }
        public string NextText
        {
            get { return _nextText; }
            set
            {
                _nextText = value;
                OnPropertyChanged("NextText");
            }
        }

        private Brush registration_CardNumberAuto_Background { get; set; }
        /// <summary>
        /// LostFocus sets this to red when the number fails in the auto layout, and every keyboard
        /// message sets it back to transparent.
        /// </summary>
        public Brush Registration_CardNumberAuto_Background
        {
            get { return registration_CardNumberAuto_Background; }
            set
            {
                registration_CardNumberAuto_Background = value;
                OnPropertyChanged("Registration_CardNumberAuto_Background");
            }
        }

        private Brush registration_CardNumberFull_Background { get; set; }
        public Brush Registration_CardNumberFull_Background
        {
            get { return registration_CardNumberFull_Background; }
            set
            {
                registration_CardNumberFull_Background = value;
                OnPropertyChanged("Registration_CardNumberFull_Background");
            }
        }

        private Brush registration_CardSecurityCode_Background { get; set; }
        public Brush Registration_CardSecurityCode_Background
        {
            get { return registration_CardSecurityCode_Background; }
            set
            {
                registration_CardSecurityCode_Background = value;
                OnPropertyChanged("Registration_CardSecurityCode_Background");
            }
        }
        /// <summary>
        /// Name and text from the latest keyboard message; KeyboardMessage uses the name as a
        /// property name for its reflective write.
        /// </summary>
        string SelectedTextBox = string.Empty;
        string SelectedTextBoxText = string.Empty;

        /// <summary>
        /// PrevRegistration starts null, so the first load always creates a new SVCRegistration.
        /// </summary>
        public SVCCardInfoViewModel(ISessionService session, ILanguageService lngSvc, IConfigurationService configurationService)
        {
            NextCommand = new RelayCommand(Next);
            CancelCommand = new RelayCommand(Cancel);
            GotFocusCommand = new RelayCommand(GotFocus);
            LostFocusCommand = new RelayCommand(LostFocus);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            sessionService = session;
            PrevRegistration = null;
            languageService = lngSvc;
            this.configurationService = configurationService;
            // Caches the public static properties of this type for TextBoxNameUpdate.
            propertyInfos = typeof(SVCCardInfoViewModel).GetProperties(BindingFlags.Public | BindingFlags.Static);

        }

        /// <summary>
        /// Reads the auto-fill setting with a default of true, so exactly one of the two layouts is
        /// visible. The instruction text follows the same choice.
        /// </summary>
        private async void ViewLoaded()
        {
            // Both focus flags are cleared before the delay and exactly one is raised after it, so
            // a binding sees it change from false to true on every load, even when the same field
            // was focused last time.
            IsAutoNumberFocused = false;
            IsFullNumberFocused = false;
            svcRegistrationActivity = sessionService.GetActivity<ISVCRegistrationActivity>(true);
            bool cardRegistrationAutoFill = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDREGISTRATIONAUTOFILL, true);
            CardFullVisible = (cardRegistrationAutoFill ? Visibility.Collapsed : Visibility.Visible);
            CardAutoVisible = (cardRegistrationAutoFill ? Visibility.Visible : Visibility.Collapsed);
            // Runs after the visibilities are set, because KeyboardInitalize reads CardAutoVisible
            // to pick which field the keyboard targets.
            KeyboardInitalize();
            BannerMessage = languageService.GetValue("FILL_IN_CARD_NUMBER_AND_SECURITY_CODE");
            Instructions = (cardRegistrationAutoFill ? languageService.GetValue("CARD_REGISTRATION_INSTRUCTIONS_AUTO") : languageService.GetValue("CARD_REGISTRATION_INSTRUCTIONS"));
            CancelText = languageService.GetValue("CANCEL");
            NextText = languageService.GetValue("NEXT");
            // A reused registration keeps the last built cardNumber; only a fresh one clears it.
            // ViewUnloaded sets PrevRegistration to null, so reuse needs it to be set again
            // between an unload and the next load.
            if (PrevRegistration != null)
            {
                Registration = PrevRegistration;
            }
            else
            {
                Registration = new SVCRegistration(languageService);
                cardNumber = string.Empty;
            }
            // After a 250 ms pause, the flag for the visible layout becomes true, and the security
            // code box is emptied even when an earlier registration is reused.
            await Task.Delay(250);
            IsAutoNumberFocused = (cardRegistrationAutoFill ? true : false);
            IsFullNumberFocused = (!cardRegistrationAutoFill ? true : false);
            Registration_CardSecurityCode = string.Empty;
        }

        /// <summary>
        /// Unregisters the keyboard handler so that the next ViewLoaded can register again;
        /// WeakReferenceMessenger throws if the same recipient registers twice for one message
        /// type.
        /// </summary>
        private void ViewUnloaded()
        {
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
            PrevRegistration = null;
        }

        /// <summary>
        /// Subscribes this instance to keyboard messages and prepares the keyboard view model from
        /// the container to open with the "Number" input scope, an empty box by default, and the
        /// visible card-number field as its target. The target names come from nameof, so they
        /// match the public property names that KeyboardMessage later sets by reflection.
        /// </summary>
        private void KeyboardInitalize()
        {
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
            {
                KeyboardMessage(m);
            });
            KeyboardViewModel vm = App.Current.Services.GetService<KeyboardViewModel>();
            vm.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage();
            vm.KeyboardWindowMessageForOpeningKeyboard.InputScope = "Number";
            vm.isEmptyTextboxAsDefault = true;
            if (CardAutoVisible == Visibility.Visible)
            {
                vm.KeyboardWindowMessageForOpeningKeyboard.TextBoxName = nameof(Registration_CardNumberAuto);
            }
            else
            {
                vm.KeyboardWindowMessageForOpeningKeyboard.TextBoxName = nameof(Registration_CardNumberFull);
            }
        }

        /// <summary>
        /// When isKeyboardOpen is set, AllUserEntry replaces the value of the property named by
        /// TextBoxName on the SVCCardInfoViewModel resolved from the service container; GetProperty
        /// returns null when no public property has that exact name. Every message, open or not,
        /// then resets all three backgrounds to transparent, which clears the red marks left by
        /// LostFocus.
        /// </summary>
        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            string InputScope = m.InputScope;
            SelectedTextBox = m.TextBoxName;
            TextBoxNameUpdate();
            if (m.isKeyboardOpen)
            {
                SelectedTextBoxText = m.AllUserEntry;
                var viewModel = App.Current.Services.GetService<SVCCardInfoViewModel>();
                var property = typeof(SVCCardInfoViewModel).GetProperty(SelectedTextBox);
                property.SetValue(viewModel, SelectedTextBoxText);
            }
            Registration_CardSecurityCode_Background = Brushes.Transparent;
            Registration_CardNumberAuto_Background = Brushes.Transparent;
            Registration_CardNumberFull_Background = Brushes.Transparent;

        }

        /// <summary>
        /// Replaces SelectedTextBox with the name of any cached property whose name equals the
        /// upper-cased incoming name; when none match, the name stays as received.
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
        /// Clears the card-number field of the visible layout on the registration through
        /// ClearField, so each focus starts that field over; the security code is left as it is.
        /// </summary>
        private async void GotFocus()
        {
            if (CardFullVisible == Visibility.Visible)
            {
                string field = "CardNumberFull";
                Registration.ClearField(field);
            }
            else if (CardAutoVisible == Visibility.Visible)
            {
                string field = "CardNumberAuto";
                Registration.ClearField(field);
            }
            await Task.Delay(250);
        }

        /// <summary>
        /// Rebuilds cardNumber from the visible field and checks it together with the security
        /// code. In the full layout only digits are kept, cut to the first 19, so "4111 2222 3333
        /// 4444 555" gives 19 digits. A number under 19 characters marks the number field red. Only
        /// a number that passes can lead to the security code being marked, when Validate("CSV") is
        /// nonzero, so at most one field turns red per call.
        /// </summary>
        private async void LostFocus()
        {
            if (CardFullVisible == Visibility.Visible)
            {
                cardNumber = string.Empty;
                cardNumber = new string((Registration_CardNumberFull ?? string.Empty).Where(char.IsDigit).ToArray());
                if (cardNumber.Length > 19)
                {
                    cardNumber = cardNumber.Substring(0, 19);
                }
            }
            else if (CardAutoVisible == Visibility.Visible)
            {
                cardNumber = string.Empty;
                string input = new string((Registration_CardNumberAuto ?? string.Empty).Where(char.IsDigit).ToArray());
                // Example: with a four-character prefix and a three-character suffix, 12 digits
                // give exactly 19 characters, while 11 digits give 18 and fail the length check
                // below.
                if (input.Length > 12)
                {
                    input = input.Substring(0, 12);
                }
                cardNumber = CardPrefix + input + CardLast3;
            }
            // The security code is copied into the registration before Validate, so the check sees
            // the current entry.
            Registration.CardSecurityCode = Registration_CardSecurityCode;
            Registration.Validate("CSV");

            if (string.IsNullOrEmpty(cardNumber) || cardNumber.Length < 19)
            {
                if (CardFullVisible == Visibility.Visible)
                {
                    Registration_CardNumberFull_Background = Brushes.Red;
                }
                else if (CardAutoVisible == Visibility.Visible)
                {
                    Registration_CardNumberAuto_Background = Brushes.Red;
                }
            }
            else if (Registration.Validate("CSV") != 0)
            {
                Registration_CardSecurityCode_Background = Brushes.Red;
            }
            await Task.Delay(250);
        }

        /// <summary>
        /// LostFocus is async void but runs synchronously up to its first await, so cardNumber and
        /// the red marks are updated before the check below. The rule matches LostFocus: at least
        /// 19 characters and a Validate("CSV") result of 0. Otherwise nothing more happens, and the
        /// red marks are the only feedback.
        /// </summary>
        private void Next()
        {
            LostFocus();
            if (!string.IsNullOrEmpty(cardNumber) && cardNumber.Length >= 19 && Registration.Validate("CSV") == 0)
            {
                if (CardFullVisible == Visibility.Visible)
                {
                    Registration.CardNumberFull = cardNumber;
                    Registration.CardSecurityCode = Registration_CardSecurityCode;
                }
                else if (CardAutoVisible == Visibility.Visible)
                {
                    Registration.CardNumberAuto = cardNumber;
                    Registration.CardSecurityCode = Registration_CardSecurityCode;
                }
                // The user-info view model from the container gets the number and registration
                // before the message asking to show SVCUserInfoControl is sent.
                var svcUserInfoVm = App.Current.Services.GetService<SVCUserInfoViewModel>();
                svcUserInfoVm.CardNumber = cardNumber;
                svcUserInfoVm.Registration = Registration;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = typeof(SVCUserInfoControl),
                    Notification = "GetUserInfo"
                });
            }
        }

        /// <summary>
        /// Completes the registration activity from the session and asks the dialog host to close
        /// the registration flow, without passing the entered card data anywhere.
        /// </summary>
        private void Cancel()
        {
            sessionService.Complete(svcRegistrationActivity);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = null,
                Notification = "CloseSVCRegistration"
            });
        }
    }
}
