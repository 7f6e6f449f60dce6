using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.Language;
using Service.Session;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ui.Kiosk
{
    /// <summary>
    /// Screen for the new account's names, account name and password. Registration must be set
    /// before the view loads. It is shared by reference with the confirmation and card info
    /// screens.
    /// </summary>
    public class SVCUserInfoViewModel : ObservableObject
    {
        Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// A command whenever the next button is clicked
        /// </summary>
        public ICommand NextCommand { get; private set; }

        /// <summary>
        /// A command whenever the previous button is clicked
        /// </summary>
        public ICommand PreviousCommand { get; private set; }

        /// <summary>
        /// A command whenever the cancel button is clicked
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// A command whenever a field gets focus
        /// </summary>
        public ICommand GotFocusCommand { get; private set; }

        /// <summary>
        /// A command whenever a field loses focus
        /// </summary>
        public ICommand LostFocusCommand { get; private set; }

        /// <summary>
        /// A command whenever the password is changed
        /// </summary>
        public ICommand PasswordChangedCommand { get; private set; }

        /// <summary>
        /// A command whenever the view is loaded
        /// </summary>
        public ICommand ViewLoadedCommand { get; private set; }

        /// <summary>
        /// A command whenever the view is unloaded
        /// </summary>
        public ICommand ViewUnloadedCommand { get; private set; }

        private string _bannerMessage;

        /// <summary>
        /// Gets and sets the banner message
        /// </summary>
        public string BannerMessage
        {
            get
            {
                return _bannerMessage;
            }
            set
            {
                _bannerMessage = value;
                OnPropertyChanged("BannerMessage");
            }
        }

        private string _cardMessage;

        /// <summary>
        /// Gets and sets the card message
        /// </summary>
        public string CardMessage
        {
            get
            {
                return _cardMessage;
            }
            set
            {
                _cardMessage = value;
                OnPropertyChanged("CardMessage");
            }
        }

        private string _cardNumber;

        /// <summary>
        /// Gets and sets the card number
        /// </summary>
        public string CardNumber
        {
            get
            {
                return _cardNumber;
            }
            set
            {
                _cardNumber = value;
                OnPropertyChanged("CardNumber");
            }
        }


        private string _passwordText;

        /// <summary>
        /// Gets and sets the password text
        /// </summary>
        public string PasswordText
        {
            get
            {
                return _passwordText;
            }
            set
            {
                _passwordText = value;
                OnPropertyChanged("PasswordText");
            }
        }

        private Brush _passwordDescColor;

        public Brush PasswordDescColor
        {
            get
            {
                return _passwordDescColor;
            }
            set
            {
                _passwordDescColor = value;
                OnPropertyChanged("PasswordDescColor");
            }
        }

        /// <summary>
        /// Whether the first name field has focus
        /// </summary>
        private bool _isFirstNameFocused;

        public bool IsFirstNameFocused
        {
            get
            {
                return _isFirstNameFocused;
            }
            set
            {
                _isFirstNameFocused = value;
                OnPropertyChanged("IsFirstNameFocused");
            }
        }

        private SVCRegistration _registration;

        /// <summary>
        /// gets and sets the registration
        /// </summary>
        public SVCRegistration Registration
        {
            get
            {
                return _registration;
            }
            set
            {
                _registration = value;
                OnPropertyChanged("Registration");
            }
        }

        private SVCRegistration _prevRegistration;

        /// <summary>
        /// gets and sets the prev registration
        /// </summary>
        public SVCRegistration PrevRegistration
        {
            get
            {
                return _prevRegistration;
            }
            set
            {
                _prevRegistration = value;
                OnPropertyChanged("PrevRegistration");
            }
        }

        private string _passwordMessageText;

        /// <summary>
        /// Gets and sets the password requirement text
        /// </summary>
        public string PasswordMessageText
        {
            get
            {
                return _passwordMessageText;
            }
            set
            {
                _passwordMessageText = value;
                OnPropertyChanged("PasswordMessageText");
            }
        }

        private string _cancelText;

        /// <summary>
        /// Gets and sets the Cancel button dispaly text
        /// </summary>
        public string CancelText
        {
            get
            {
                return _cancelText;
            }
            set
            {
                _cancelText = value;
                OnPropertyChanged("CancelText");
            }
        }


        private string _goBackText;

        /// <summary>
        /// Gets and sets the GoBack button dispaly text
        /// </summary>
        public string GoBackText
        {
            get
            {
                return _goBackText;
            }
            set
            {
                _goBackText = value;
                OnPropertyChanged("GoBackText");
            }
        }

        private string _nextText;

        /// <summary>
        /// Gets and sets the Next button dispaly text
        /// </summary>
        public string NextText
        {
            get
            {
                return _nextText;
            }
            set
            {
                _nextText = value;
                OnPropertyChanged("NextText");
            }
        }

        /// <summary>
        /// The session activity
        /// </summary>
        private ISVCRegistrationActivity svcRegistrationActivity;

        /// <summary>
        /// The session service
        /// </summary>
        private ISessionService sessionService;

        /// <summary>
        /// The language service
        /// </summary>
        private ILanguageService languageService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="session"></param>
        /// <param name="lngSvc"></param>
        public SVCUserInfoViewModel(ISessionService session, ILanguageService lngSvc)
        {
            NextCommand = new RelayCommand(Next);
            PreviousCommand = new RelayCommand(Previous);
            CancelCommand = new RelayCommand(Cancel);
            GotFocusCommand = new RelayCommand<string>(GotFocus);
            LostFocusCommand = new RelayCommand<string>(LostFocus);
            PasswordChangedCommand = new RelayCommand<object>(PasswordChanged);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);

            sessionService = session;
            languageService = lngSvc;

            PrevRegistration = null;
        }

        /// <summary>
        /// When the view is loaded
        /// </summary>
        private async void ViewLoaded()
        {
            // Focus is set false here and true further down, so the bound first-name field sees a
            // false-to-true change on every load, including when returning to this screen.
            IsFirstNameFocused = false;

            svcRegistrationActivity = sessionService.GetActivity<ISVCRegistrationActivity>(true);

            BannerMessage = languageService.GetValue("ENTER_NEW_ACCOUNT_INFO");

            var cardNumberMessage = (!string.IsNullOrEmpty(CardNumber)) ? $"{CardNumber}" : string.Empty;
            CardMessage = $"{cardNumberMessage}";
            CardMessage = cardNumberMessage;

            PasswordText = languageService.GetValue("PASSWORD") + ":";
            PasswordDescColor = Brushes.Gray;
            PasswordMessageText = languageService.GetValue("PASSWORD_REQUIREMENT");

            CancelText = languageService.GetValue("CANCEL");
            GoBackText = languageService.GetValue("GO_BACK");
            NextText = languageService.GetValue("NEXT");

            IsFirstNameFocused = true;

            // PrevRegistration, when set, restores the details entered earlier. It is cleared on
            // unload, so it applies to one load only.
            if (PrevRegistration != null) { Registration = PrevRegistration; }

            // The password is always emptied, so it must be typed again each time the screen is
            // shown, even when the other details are restored.
            Registration.Password = string.Empty;

            // give it time to display
            await Task.Delay(250);
        }

        /// <summary>
        /// When the view is unloaded
        /// </summary>
        private void ViewUnloaded()
        {
            PrevRegistration = null;
        }

        /// <summary>
        /// When  a field has focus
        /// </summary>
        /// <param name="value"></param>
        private void GotFocus(string value)
        {
            // The command parameter is a field name matching a Registration property name. The
            // password field clears its label and resets its colour. Any other field has its
            // content cleared by Registration.ClearField on entry.
            if (value == "Password")
            {
                PasswordText = string.Empty;
                PasswordDescColor = Brushes.Gray;
            }
            else
            {
                Registration.ClearField(value);
            }
        }

        /// <summary>
        /// When the field loses focus
        /// </summary>
        /// <param name="value"></param>
        private async void LostFocus(string value)
        {
            int validationError = 0;
            // Validate returns an error count. Only the password reacts to it here: on any error
            // its label is hidden and turns red. Other named fields are validated and the count is
            // dropped. An empty or null name validates nothing.
            if (value == "Password")
            {
                validationError += Registration.Validate(value);

                if (validationError > 0)
                {
                    PasswordText = string.Empty;
                    PasswordDescColor = Brushes.Red;
                }
            }
            else if (!string.IsNullOrEmpty(value))
            {
                Registration.Validate(value);
            }

            // give it time to display
            await Task.Delay(250);
        }

        /// <summary>
        /// When the password is updated
        /// </summary>
        /// <param name="control"></param>
        private void PasswordChanged(object control)
        {
            // PasswordBox.Password is not a dependency property and cannot be bound, so the
            // control itself is passed in and read. Any other parameter is ignored.
            if (control is PasswordBox)
            {
                var passwordBox = control as PasswordBox;
                Registration.Password = passwordBox.Password;
            }
        }

        /// <summary>
        /// When the next button is clicked
        /// </summary>
        private void Next()
        {
            // All four fields are validated even after one fails, so every field reports at once.
            // The confirmation screen opens only when the total is zero.
            int validationError = 0;
            validationError += Registration.Validate(nameof(Registration.FirstName));
            validationError += Registration.Validate(nameof(Registration.LastName));
            validationError += Registration.Validate(nameof(Registration.AccountName));
            validationError += Registration.Validate(nameof(Registration.Password));

            if (validationError == 0)
            {
                var confirmationViewModel = App.Current.Services.GetService<SVCConfirmationViewModel>();
                // The confirmation screen receives this same Registration instance rather than a
                // copy, so changes made there are visible here.
                confirmationViewModel.Registration = Registration;
                confirmationViewModel.CardMessage = CardMessage;
                confirmationViewModel.CardNumber = CardNumber;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = (typeof(Ui.Kiosk.SVCConfirmationControl)), Notification = "ViewConfirmation" });
            }
        }

        /// <summary>
        /// When the previous button is clicked
        /// </summary>
        private void Previous()
        {
            // Save the card info data in case the user wants to go back
            SVCCardInfoViewModel cardInfoViewModel = App.Current.Services.GetService<SVCCardInfoViewModel>();
            cardInfoViewModel.PrevRegistration = Registration;

            // Go back to the last view
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = (typeof(SVCCardInfoControl)), Notification = "GoBack" });
        }

        /// <summary>
        /// When the cancel button is clicked
        /// </summary>
        private void Cancel()
        {
            // As on the swipe screen, the registration activity is completed before the dialog is
            // told to close.
            sessionService.Complete(svcRegistrationActivity);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = null, Notification = "CloseSVCRegistration" });
        }
    }
}
