/*
 * Drives the first input screen of stored-value account management, where the user scans a card,
 * registers a new account, logs in, or cancels. ViewLoaded fetches the stored-value activity,
 * loads texts, starts the activity's terminal session, and then chooses the prompt and button
 * visibility by credit-handler client type and by isNewAccountRegister. Register closes the
 * current dialog, sets that flag, and requests this same control again. The next ViewLoaded on
 * this instance reads the flag and resets it, showing the second prompt without a register button.
 * Login requests the login control, and Cancel completes the activity and sends the cancel
 * notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using System;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
	public class StoredValueManageUserInputViewModel : ObservableObject
    {
        private string scanFPMessage;
        string _cancelText;
        string convertText;
        string _registerText;

        string haveAnAccountText;
        string loginButtonText;

        private Visibility scanFpVisibility;
        private Visibility registerButtonVisibility;
        private Visibility convertButtonVisibility;

        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        private IStoredValueActivity storedValueActivity;
        private readonly IDeviceService deviceService;
        private readonly ICreditHandlerService creditHandlerService;

        /// <summary>
        /// Set by Register and read once by the next ViewLoaded on this instance, which resets it
        /// to false, so it affects exactly one load.
        /// </summary>
        public Boolean isNewAccountRegister;

        public ICommand CancelCommand { get; private set; }

        public ICommand ScanFPCommand { get; private set; }

        public ICommand LoginCommand { get; private set; }

        public ICommand RegisterCommand { get; private set; }

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public string ScanFPMessage
        {
            get
            {
                return scanFPMessage;
            }
            set
            {
                scanFPMessage = value;
                OnPropertyChanged("ScanFPMessage");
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

        public string ConvertText
        {
            get { return convertText; }
            set
            {
                convertText = value;
                OnPropertyChanged("ConvertText");
            }
        }

        public string RegisterText
        {
            get { return _registerText; }
            set
            {
                _registerText = value;
                OnPropertyChanged("RegisterText");
            }
        }

        public string HaveAnAccountText
        {
            get
            {
                return haveAnAccountText;
            }
            set
            {
                haveAnAccountText = value;
                OnPropertyChanged("HaveAnAccountText");
            }
        }

        public string LoginButtonText
        {
            get
            {
                return loginButtonText;
            }
            set
            {
                loginButtonText = value;
                OnPropertyChanged("LoginButtonText");
            }
        }

        public Visibility ScanFpVisibility
        {
            get
            {
                return scanFpVisibility;
            }
            set
            {
                scanFpVisibility = value;
                OnPropertyChanged("ScanFpVisibility");
            }
        }

        public Visibility RegisterButtonVisibility
        {
            get
            {
                return registerButtonVisibility;
            }
            set
            {
                registerButtonVisibility = value;
                OnPropertyChanged("RegisterButtonVisibility");
            }
        }

        public Visibility ConvertButtonVisibility
        {
            get
            {
                return convertButtonVisibility;
            }
            set
            {
                convertButtonVisibility = value;
                OnPropertyChanged("ConvertButtonVisibility");
            }
        }

        public StoredValueManageUserInputViewModel(ISessionService sessionService, IDeviceService deviceService, 
            ICreditHandlerService creditHandlerService, ILanguageService lngSvc)
        {

            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandlerService = creditHandlerService;
            this.languageService = lngSvc;

            //
            // Instantiate commands
            // 
            CancelCommand = new RelayCommand(Cancel);

            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            RegisterCommand = new RelayCommand(Register);
            LoginCommand = new RelayCommand(Login);

            // Starts false so the first load shows the register button for the two client types
            // that offer it.
            isNewAccountRegister = false;
        }

        /// <summary>
        /// Must run before Cancel, which completes the activity fetched here.
        /// </summary>
        private void ViewLoaded()
        {
            //Request the current activity
            storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);

            CancelText = languageService.GetValue("CANCEL");
            RegisterText = languageService.GetValue("REGISTER_NEW_ACCOUNT");
            LoginButtonText = languageService.GetValue("LOGIN_HERE");
            ConvertText = languageService.GetValue("CONVERT_CARD");

            storedValueActivity.NayaxTerminal_StartSession();
            HaveAnAccountText = languageService.GetValue("HAVE_ACCOUNT");
            // Hidden by default on every load; only the VeCashCard check at the end shows it
            // again.
            ConvertButtonVisibility = Visibility.Hidden;


            // Three cases. VeCashCard or Demo without the flag: register visible, first prompt.
            // Either with the flag: register hidden, second prompt, flag cleared. Any other
            // client: generic prompt, register hidden.
            if (creditHandlerService.Client is VeCashCard || creditHandlerService.Client is Demo)
            {
                // Resetting here means the second prompt appears only on the load right after
                // Register.
                if (isNewAccountRegister)
                {
                    isNewAccountRegister = false;
                    RegisterButtonVisibility = Visibility.Hidden;
                    ScanFPMessage = string.Format(languageService.GetValue("STORED_VALUE_MANAGE_USER_VECASHCARD2"), creditHandlerService.GetStoredValueName(), Environment.NewLine);
                }
                else
                {
                    RegisterButtonVisibility = Visibility.Visible;
                    ScanFPMessage = string.Format(languageService.GetValue("STORED_VALUE_MANAGE_USER_VECASHCARD"), creditHandlerService.GetStoredValueName(), Environment.NewLine);
                }
            }
            else
            {
                ScanFPMessage = string.Format(languageService.GetValue("STORED_VALUE_MANAGE_USER"), creditHandlerService.GetStoredValueName(), System.Environment.NewLine);
                RegisterButtonVisibility = Visibility.Hidden;
            }

            // Only the VeCashCard client shows the convert button, so a Demo client sees register
            // but never convert.
            if (creditHandlerService.Client is VeCashCard)
            {
                ConvertButtonVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Clears the prompt on unload, so old text is not shown before the next ViewLoaded sets it
        /// again.
        /// </summary>
        private void ViewUnloaded()
        {
            ScanFPMessage = string.Empty;
        }

        /// <summary>
        /// Sends the cancel notification first, then sets the flag and requests this control again,
        /// so the reloaded view sees the flag.
        /// </summary>
        private void Register()
        {
            //Cancel current window.
            DialogWindowMessage msgCancel = new()
            {
                UserControlType = null,
                DialogTimeout = null,
                Notification = "CancelStoredValueManagement"
            };
            WeakReferenceMessenger.Default.Send(msgCancel);

            // Set after the cancel message is sent and before the new window is requested, so the
            // next ViewLoaded reads true.
            isNewAccountRegister = true;

            //New window
            DialogWindowMessage msg = new()
            {
                UserControlType = typeof(StoredValueManageUserInputControl),
                Notification = "UserAccount"
            };
            // Requests StoredValueManageUserInputControl, the control this view model backs, with
            // the "UserAccount" notification.
            WeakReferenceMessenger.Default.Send(msg);
        }

        /// <summary>
        /// Opens the login control without completing the activity or sending a cancel first.
        /// </summary>
        private void Login()
        {
            DialogWindowMessage msg = new()
            {
                UserControlType = typeof(LogInAccountControl),
                Notification = "UserAccount"
            };

            //Request modal.
            WeakReferenceMessenger.Default.Send(msg);
        }

        /// <summary>
        /// Completes the activity before sending the cancel notification, so the session ends even
        /// if no window handles the message.
        /// </summary>
        private void Cancel()
        {
            //Data
            DialogWindowMessage msg = new()
            {
                UserControlType = null,
                DialogTimeout = null,
                Notification = "CancelStoredValueManagement"
            };

            //Request modal.
            sessionService.Complete(storedValueActivity, null);
            WeakReferenceMessenger.Default.Send(msg);
        }


    }
}
