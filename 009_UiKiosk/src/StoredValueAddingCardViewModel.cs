/*
 * Backs the stored-value screen shown while a new card is added by scanning. Each load fetches the
 * session's stored-value activity, starts the activity's terminal session, sets localized texts
 * with the register button hidden, and prepares the processing view model from the service
 * container for a house-account registration. Cancel returns to the user-account dialog rather
 * than completing the activity.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Session;
using Service.Language;
using System.Windows;
using Service.CreditHandler;
using Service.Device;
using CommunityToolkit.Mvvm.Messaging;

namespace Ui.Kiosk
{
    public class StoredValueAddingCardViewModel : ObservableObject
    {
        private string scanFPMessage;
        private string _cancelText;
        private string _registerText;
        private string haveAnAccountText;
        private string loginButtonText;
        private Visibility scanFpVisibility;
        private Visibility registerButtonVisibility;

        public ICommand CancelCommand { get; private set; }
        public ICommand ScanFPCommand { get; private set; }
        public ICommand LoginCommand { get; private set; }
        public ICommand RegisterCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public string ScanFPMessage
        {
            get { return scanFPMessage; }
            set
            {
                scanFPMessage = value;
                OnPropertyChanged("ScanFPMessage");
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
            get { return haveAnAccountText; }
            set
            {
                haveAnAccountText = value;
                OnPropertyChanged("HaveAnAccountText");
            }
        }

        public string LoginButtonText
        {
            get { return loginButtonText; }
            set
            {
                loginButtonText = value;
                OnPropertyChanged("LoginButtonText");
            }
        }
        private ISessionService sessionService;
        private ILanguageService languageService;
        private IStoredValueActivity storedValueActivity;
        private IDeviceService deviceService;

        private ICreditHandlerService creditHandlerService;


        public StoredValueAddingCardViewModel(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandlerService, ILanguageService lngSvc)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandlerService = creditHandlerService;
            this.languageService = lngSvc;
            CancelCommand = new RelayCommand(Cancel);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        private void ViewLoaded()
        {

            storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);
            this.CancelText = languageService.GetValue("CANCEL");
            this.RegisterText = languageService.GetValue("REGISTER_NEW_ACCOUNT");
            storedValueActivity.NayaxTerminal_StartSession();
            // The localized template gets the stored-value name as argument 0 and a line break as
            // argument 1.
            ScanFPMessage = string.Format(languageService.GetValue("STORED_VALUE_MANAGE_USER_VECASHCARD2"), creditHandlerService.GetStoredValueName(), Environment.NewLine);
            RegisterButtonVisibility = Visibility.Hidden;

            // Marks the processing view model for scan-based card adding and gives it the
            // activity's transaction. When the activity has none, a new TransactionData is created
            // on the view model only and is not stored back on the activity.
            var storedValueViewModel = App.Current.Services.GetService<StoredValueManageProcessingViewModel>();
            storedValueViewModel.isAddingNewCardByScanning = true;
            storedValueViewModel.transaction = storedValueActivity.Transaction;

            if (storedValueViewModel.transaction == null)
                storedValueViewModel.transaction = new TransactionData();

            // A missing StoredValueInfo is created as well, so the transaction type below can
            // always be set.
            if (storedValueViewModel.transaction.StoredValueInfo == null)
                storedValueViewModel.transaction.StoredValueInfo = new AccountInfo();

            storedValueViewModel.transaction.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.HouseAccountRegistration;
        }

        private void ViewUnloaded()
        {
        }

        /// <summary>
        /// Shows UserAccountControl under the StoredValueManageAccount notification, with a dialog
        /// timeout of 10000; the stored-value activity is not completed here.
        /// </summary>
        private void Cancel()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(UserAccountControl),
                DialogTimeout = new DialogTimeoutMessage()
                {
                    Timeout = 10000
                },
                Notification = "StoredValueManageAccount"
            });
        }
    }
}
