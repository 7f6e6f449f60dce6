/*
 * Backs the stored-value account screen where a user can log in, start a new card registration, or
 * switch this same screen into its registration layout. Each load fetches the session's
 * stored-value activity, starts its terminal session, and picks the message and the visible
 * buttons from the credit handler's client class and the isNewAccountRegister flag. Register
 * closes the flow, sets that flag and shows this control again, so the next load uses the second
 * message with the register button hidden and then clears the flag. NewAccount picks the
 * swipe-card or typed card-info screen from the auto-fill setting, and Cancel completes the
 * activity before closing.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Configuration;
using Service.Session;
using Service.Device;
using Service.Language;
using System.Windows;
using Service.CreditHandler;

namespace Ui.Kiosk
{
    public class StoredValueManageUserInputViewModel : ObservableObject
    {
        private string scanFPMessage;
        private string _cancelText;
        private string convertText;
        private string _registerText;
        private string haveAnAccountText;
        private string loginButtonText;

        /// <summary>
        /// Set by Register and consumed by the next ViewLoaded, which clears it; it is public, so
        /// other code can also set it before a load.
        /// </summary>
        public bool isNewAccountRegister;
        private Visibility scanFpVisibility;
        private Visibility registerButtonVisibility;
        private Visibility convertButtonVisibility;
        private Visibility newAccountButtonVisibility;

        private ISessionService sessionService;
        private ILanguageService languageService;
        private IStoredValueActivity storedValueActivity;
        private IDeviceService deviceService;
        private ICreditHandlerService creditHandlerService;
        private IConfigurationService configurationService;

        public ICommand CancelCommand { get; private set; }
        public ICommand ScanFPCommand { get; private set; }
        public ICommand LoginCommand { get; private set; }
        public ICommand NewAccountCommand { get; private set; }
        public ICommand RegisterCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public string ScanFPMessage
        {
            get { return scanFPMessage; }
            set
            {
                scanFPMessage = value;
                OnPropertyChanged(nameof(ScanFPMessage));
            }
        }

        public string CancelText
        {
            get { return _cancelText; }
            set
            {
                _cancelText = value;
                OnPropertyChanged(nameof(CancelText));
            }
        }

        public string ConvertText
        {
            get { return convertText; }
            set
            {
                convertText = value;
                OnPropertyChanged(nameof(ConvertText));
            }
        }

        public string RegisterText
        {
            get { return _registerText; }
            set
            {
                _registerText = value;
                OnPropertyChanged(nameof(RegisterText));
            }
        }

        public string HaveAnAccountText
        {
            get { return haveAnAccountText; }
            set
            {
                haveAnAccountText = value;
                OnPropertyChanged(nameof(HaveAnAccountText));
            }
        }

        public string LoginButtonText
        {
            get { return loginButtonText; }
            set
            {
                loginButtonText = value;
                OnPropertyChanged(nameof(LoginButtonText));
            }
        }


        public Visibility ScanFpVisibility
        {
            get { return scanFpVisibility; }
            set
            {
                scanFpVisibility = value;
                OnPropertyChanged(nameof(ScanFpVisibility));
            }
        }

        public Visibility RegisterButtonVisibility
        {
            get { return registerButtonVisibility; }
            set
            {
                registerButtonVisibility = value;
                OnPropertyChanged(nameof(RegisterButtonVisibility));
            }
        }

        public Visibility ConvertButtonVisibility
        {
            get { return convertButtonVisibility; }
            set
            {
                convertButtonVisibility = value;
                OnPropertyChanged(nameof(ConvertButtonVisibility));
            }
        }

        public Visibility NewAccountButtonVisibility
        {
            get { return newAccountButtonVisibility; }
            set
            {
                newAccountButtonVisibility = value;
                OnPropertyChanged(nameof(NewAccountButtonVisibility));
            }
        }


        public StoredValueManageUserInputViewModel(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandlerService, ILanguageService lngSvc, IConfigurationService configurationService)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandlerService = creditHandlerService;
            this.languageService = lngSvc;
            this.configurationService = configurationService;
            this.CancelCommand = new RelayCommand(this.Cancel);
            this.ViewLoadedCommand = new RelayCommand(this.ViewLoaded);
            this.ViewUnloadedCommand = new RelayCommand(this.ViewUnloaded);
            this.RegisterCommand = new RelayCommand(this.Register);
            this.LoginCommand = new RelayCommand(this.Login);
            this.NewAccountCommand = new RelayCommand(this.NewAccount);
            // The flag starts false, so the first load shows the standard layout.
            isNewAccountRegister = false;

        }

        private void ViewLoaded()
        {
            storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);
            this.CancelText = languageService.GetValue("CANCEL");
            this.RegisterText = languageService.GetValue("REGISTER_NEW_ACCOUNT");
            this.LoginButtonText = languageService.GetValue("LOGIN_HERE");
            this.ConvertText = languageService.GetValue("CONVERT_CARD");
            storedValueActivity.NayaxTerminal_StartSession();

            HaveAnAccountText = languageService.GetValue("HAVE_ACCOUNT");
            // The convert button starts hidden on every load and is shown below only for the first
            // of the two tested client classes.
            ConvertButtonVisibility = Visibility.Hidden;
            if (creditHandlerService.Client is VeCashCard || creditHandlerService.Client is Demo)
            {
                // For either tested client class, a set flag is cleared so its layout applies to
                // one load only; that load hides the register button and uses the alternate
                // message. Otherwise the register button shows with the standard message. Both
                // templates take the stored-value name and a line break.
                if (isNewAccountRegister)
                {
                    isNewAccountRegister = false;
                    RegisterButtonVisibility = Visibility.Hidden;
                    ScanFPMessage = string.Format(languageService.GetValue("STORED_VALUE_MANAGE_USER_VECASHCARD2"), creditHandlerService.GetStoredValueName(), Environment.NewLine);
                }
                else
                {
                    this.RegisterButtonVisibility = Visibility.Visible;
                    ScanFPMessage = string.Format(languageService.GetValue("STORED_VALUE_MANAGE_USER_VECASHCARD"), creditHandlerService.GetStoredValueName(), Environment.NewLine);
                }


            }
            else
            {
                // Any other client gets the generic message and no register button.
                ScanFPMessage = string.Format(languageService.GetValue("STORED_VALUE_MANAGE_USER"), creditHandlerService.GetStoredValueName(), Environment.NewLine);
                this.RegisterButtonVisibility = Visibility.Hidden;
            }
            if (creditHandlerService.Client is VeCashCard)
            {
                ConvertButtonVisibility = Visibility.Visible;
            }

            // The new-account button is shown only for the Demo client and hidden for every other
            // client.
            if (creditHandlerService.Client is Demo)
            {
                NewAccountButtonVisibility = Visibility.Visible;
            }
            else
            {
                NewAccountButtonVisibility = Visibility.Hidden;
            }

        }
        /// <summary>
        /// Empties the message; ViewLoaded sets it again on every load.
        /// </summary>
        private void ViewUnloaded()
        {
            this.ScanFPMessage = string.Empty;
        }

        /// <summary>
        /// Reads the same auto-fill setting as SVCCardInfoViewModel, with a default of true. When
        /// it is on, registration starts at SVCSwipeCardControl; otherwise it starts at
        /// SVCCardInfoControl. Both use the SVCRegistrationStart notification, and the session
        /// activity is left open.
        /// </summary>
        private void NewAccount()
        {
            bool result = configurationService.GetValue(Service.Configuration.Enums.SettingNames.CREDITHANDLER_ELBENEX_CARDREGISTRATIONAUTOFILL, true);

            if (result)
            {
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = typeof(SVCSwipeCardControl),
                    Notification = "SVCRegistrationStart"
                });
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = typeof(SVCCardInfoControl),
                    Notification = "SVCRegistrationStart"
                });
            }
        }

        /// <summary>
        /// Sends CancelStoredValueManagement first, then sets the flag and sends UserAccount with
        /// this same control, so the control loads again in the new-account state.
        /// WeakReferenceMessenger.Send delivers synchronously, so handlers of the first message run
        /// before the flag is set; it only has to be set before the control loads again.
        /// </summary>
        private void Register()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = null,
                DialogTimeout = null,
                Notification = "CancelStoredValueManagement"
            });

            isNewAccountRegister = true;

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(StoredValueManageUserInputControl),
                Notification = "UserAccount"
            });
        }
        /// <summary>
        /// Switches the account dialog to LogInAccountControl; the stored-value activity stays
        /// open.
        /// </summary>
        private void Login()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(LogInAccountControl),
                Notification = "UserAccount"
            });
        }

        /// <summary>
        /// Completes the activity fetched in ViewLoaded, so a load must come first. It then sends
        /// CancelStoredValueManagement with no control and no timeout to close the dialog.
        /// </summary>
        private void Cancel()
        {
            sessionService.Complete(storedValueActivity);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = null,
                DialogTimeout = null,
                Notification = "CancelStoredValueManagement"
            });
        }
    }
}
