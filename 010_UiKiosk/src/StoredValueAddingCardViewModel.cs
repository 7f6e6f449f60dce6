/*
 * Drives the screen where a card is added to an existing stored-value account by scanning it.
 * ViewLoaded fetches the stored-value activity, loads texts and starts the activity's terminal
 * session. It then sets the scan prompt and hides the register button. It also prepares the
 * StoredValueManageProcessingViewModel from the service container for the add-card flow: it sets
 * that model's scanning flag, gives it the activity's transaction, creating the missing parts, and
 * marks the transaction type as AddCardToAccount. Only Cancel, ViewLoaded and ViewUnloaded get
 * commands. Cancel returns to the account dialog.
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
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class StoredValueAddingCardViewModel : ObservableObject
    {
        private string scanFPMessage;
        private Visibility scanFpVisibility;
        private Visibility registerButtonVisibility;

        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        /// <summary>
        /// Assigned on each ViewLoaded; the terminal session and the transaction handed to the
        /// processing view model both come from it.
        /// </summary>
        private IStoredValueActivity storedValueActivity;
        private readonly IDeviceService deviceService;
        private readonly ICreditHandlerService creditHandlerService;

        string _cancelText;
        string _registerText;

        string haveAnAccountText;
        string loginButtonText;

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

        public string CancelText
        {
            get { return _cancelText; }
            set
            {
                _cancelText = value;
                OnPropertyChanged("CancelText");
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


        /// <summary>
        /// Only CancelCommand, ViewLoadedCommand and ViewUnloadedCommand are created here;
        /// ScanFPCommand, LoginCommand and RegisterCommand stay null.
        /// </summary>
        public StoredValueAddingCardViewModel(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandlerService
            , ILanguageService lngSvc)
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

        }

        private void ViewLoaded()
        {
            //Request the current activity
            storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);

            CancelText = languageService.GetValue("CANCEL");
            RegisterText = languageService.GetValue("REGISTER_NEW_ACCOUNT");

            // Starts the activity's terminal session on every load, before the prompt and the
            // processing view model are set up.
            storedValueActivity.NayaxTerminal_StartSession();

            // The stored-value name and a line break are the format arguments for the localized
            // prompt.
            ScanFPMessage = string.Format(languageService.GetValue("STORED_VALUE_MANAGE_USER_VECASHCARD2"), creditHandlerService.GetStoredValueName(), System.Environment.NewLine);
            RegisterButtonVisibility = Visibility.Hidden;

            StoredValueManageProcessingViewModel storedValueManageProcessingViewModel = App.Current.Services.GetService<StoredValueManageProcessingViewModel>();
            // Set before the transaction work below. The transaction is the activity's own, so
            // the checks below and the AddCardToAccount type are written onto the activity's object.
            storedValueManageProcessingViewModel.isAddingNewCardByScanning = true;
            //Update transaction information
            storedValueManageProcessingViewModel.transaction = storedValueActivity.Transaction;
            // If the activity has no transaction, the new TransactionData is assigned only to the
            // processing view model's field here, not to the activity.
            if (storedValueManageProcessingViewModel.transaction == null)
            {
                storedValueManageProcessingViewModel.transaction = new TransactionData();
            }
            // Ensures StoredValueInfo exists, so the transaction-type assignment below cannot hit
            // a null.
            if (storedValueManageProcessingViewModel.transaction.StoredValueInfo == null)
            {
                storedValueManageProcessingViewModel.transaction.StoredValueInfo = new AccountInfo();
            }

            //Set the StoredValue transaction type
            storedValueManageProcessingViewModel.transaction.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.AddCardToAccount;
        }

        private void ViewUnloaded()
        {
        }

        /// <summary>
        /// Sends a request for UserAccountControl with a DialogTimeout of 10000; no activity is
        /// completed here, unlike the cancel handlers in the registration screens.
        /// </summary>
        private void Cancel()
        {
            //Data
            DialogWindowMessage msg = new()
            {
                UserControlType = typeof(UserAccountControl),
                DialogTimeout = new DialogTimeoutMessage() { Timeout = 10000 },
                Notification = "StoredValueManageAccount"
            };

            //Request modal.
            WeakReferenceMessenger.Default.Send(msg);
        }
    }
}
