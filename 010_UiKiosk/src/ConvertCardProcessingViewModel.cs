/*
 * Runs the screen shown while a stored value card is being converted or looked up, and picks the
 * next dialog from the outcome. The owner sets isCoverting or isGettingInfo, and transaction,
 * before the view loads. ViewLoaded then hooks the session's stored value activity, listens for
 * dialog timeouts and starts either a registration or an info request. Each success, failure or
 * timeout moves to the UI thread and sends a DialogWindowMessage naming the next control.
 * ViewUnloaded detaches everything and clears only transaction and isCoverting.
 */
namespace Ui.Kiosk
{
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;
    using Microsoft.Extensions.DependencyInjection;
    using Service.Configuration;
    using Service.Configuration.Enums;
    using Service.CreditHandler;
    using Service.Language;
    using Service.Session;
    using System.Windows;
    using System.Windows.Input;

    public class ConvertCardProcessingViewModel : ObservableObject
    {
        public ICommand ViewLoadedCommand { get; private set; }

        public ICommand ViewUnloadedCommand { get; private set; }

        private string processingMsg;
        public string ProcessingMsg
        {
            get => processingMsg;
            set
            {
                processingMsg = value;
                OnPropertyChanged("ProcessingMsg");
            }
        }

        private readonly ICreditHandlerService creditHandlerService;

        private readonly ISessionService sessionService;

        private readonly ILanguageService languageService;

        private IStoredValueActivity storedValueActivity;

        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Set by the owner before load; when true, loading starts a registration and the info
        /// branch is skipped.
        /// </summary>
        public bool isCoverting;

        /// <summary>
        /// Records that the first registration success has been handled; it is not cleared on
        /// unload.
        /// </summary>
        public bool isRegistered;

        public bool isGettingInfo;

        /// <summary>
        /// Supplies StoredValueInfo for registration and CardSwipes for the follow-up sale, so it
        /// must be set before load.
        /// </summary>
        public TransactionData transaction;

        public ConvertCardProcessingViewModel(ISessionService sessionService, ICreditHandlerService creditHandlerService, ILanguageService lngSvc, IConfigurationService configurationService)
        {
            this.sessionService = sessionService;
            this.creditHandlerService = creditHandlerService;
            this.languageService = lngSvc;
            this.configurationService = configurationService;

            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        private void ViewLoaded()
        {
            // Handlers are attached on each load and removed on unload. If the same activity
            // instance comes back on a later load, skipping the removal would make each event run
            // its handler more than once.
            storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);
            storedValueActivity.GetInfoSuccess += StoredValueActivity_GetInfoSuccess;
            storedValueActivity.GetInfoFailure += StoredValueActivity_GetInfoFailure;
            storedValueActivity.RegistrationSuccess += StoredValueActivity_RegistrationSuccess;
            storedValueActivity.RegistrationFailure += StoredValueActivity_RegistrationFailure;

            // The messenger allows one registration per recipient and message type, so the
            // Unregister in ViewUnloaded is what lets the next load register again.
            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
            {
                DialogueTimedOut(m);
            });

            ProcessingMsg = string.Format(languageService.GetValue("STORED_VALUE_ACCOUNT_PROCESSING"), creditHandlerService.GetStoredValueName());

            // Conversion takes priority: when both flags are set, only Register is called.
            if (isCoverting)
            {
                transaction.StoredValueInfo.Balance = transaction.StoredValueInfo.Balance;
                transaction.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.VirtualCardConversion;
                storedValueActivity.Register(transaction.StoredValueInfo, true);
            }
            else if (isGettingInfo)
            {
                // The message is set on the shared transaction before the info request. The card
                // client is then flagged as converting a barcode, and both failure handlers turn
                // that flag back off.
                transaction.Message = "ELBENEXCardInfo";
                storedValueActivity.GetInfo(true);
                ((VeCashCard)creditHandlerService.Client).isConvertingBarcode = true;
            }
        }

        private void ViewUnloaded()
        {
            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
            storedValueActivity.GetInfoSuccess -= StoredValueActivity_GetInfoSuccess;
            storedValueActivity.GetInfoFailure -= StoredValueActivity_GetInfoFailure;
            storedValueActivity.RegistrationSuccess -= StoredValueActivity_RegistrationSuccess;
            storedValueActivity.RegistrationFailure -= StoredValueActivity_RegistrationFailure;
            transaction = null;
            isCoverting = false;
        }

        private void StoredValueActivity_RegistrationFailure(object sender, TransactionData e)
        {
            // Activity events may be raised off the UI thread; Invoke runs the block on the
            // dispatcher and waits until it finishes.
            App.Current.Dispatcher.Invoke(() =>
            {
                ((VeCashCard)creditHandlerService.Client).isConvertingBarcode = false;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(UserAccountFailControl), Notification = "StoredValueManageFailControl" });
            });
        }

        /// <summary>
        /// With the balance check on, the first success only marks registration and starts
        /// CreditSaleELBENEX. The next success opens the account screen. With the check off, the first
        /// success goes straight there.
        /// </summary>
        private void StoredValueActivity_RegistrationSuccess(object sender, TransactionData e)
        {
            // The setting defaults to on when missing. Turning it off works by forcing
            // isRegistered before the branch below.
            if (!configurationService.GetValue(SettingNames.CHECK_BALANCE_ELBENEX, true))
            {
                isRegistered = true;
            }

            if (isRegistered)
            {
                App.Current.Dispatcher.Invoke(() =>
                {
                    // The flag is set on the view model resolved from App.Current.Services before
                    // the message goes out, so it is already in place when the account control is
                    // shown.
                    App.Current.Services.GetService<UserAccountViewModel>().isFirstCheckIn = true;
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                    {
                        UserControlType = typeof(UserAccountControl),
                        DialogTimeout = new DialogTimeoutMessage()
                        {
                            Timeout = 15000
                        },
                        Notification = "StoredValueManageAccount"
                    });
                });
                return;
            }
            // The flag is set before CreditSaleELBENEX is called, so a later success takes the
            // branch above and does not start another sale. The swipes come from the transaction
            // given at load, not from the event data.
            isRegistered = true;
            e.CardSwipes = transaction.CardSwipes;
            storedValueActivity.CreditSaleELBENEX(e);
        }

        private void StoredValueActivity_GetInfoFailure(object sender, TransactionData e)
        {
            App.Current.Dispatcher.Invoke(() =>
            {
                ((VeCashCard)creditHandlerService.Client).isConvertingBarcode = false;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(UserAccountFailControl), Notification = "StoredValueManageFailControl" });
            });
        }

        private void StoredValueActivity_GetInfoSuccess(object sender, TransactionData e)
        {
            App.Current.Dispatcher.Invoke(() =>
            {
                // The PIN control is requested first, then the PIN view model from the service
                // container is given the event data.
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(ConvertCardToVeCashCardPinControl), Notification = "ConvertCardToVeCashCardPinControl" });
                var service = App.Current.Services.GetService<ConvertCardToVeCashCardPinViewModel>();

                if (service.transaction == null)
                {
                    service.transaction = new TransactionData();
                }
                service.transaction = e;
            });
        }

        private void DialogueTimedOut(DialogTimeoutMessage msg)
        {
            App.Current.Dispatcher.Invoke(() =>
            {
                // The activity goes offline first. The next dialog depends on the activity's own
                // transaction: without StoredValueInfo, the failure control sends the user back to
                // the account manager; with it, the account screen opens.
                storedValueActivity.SetOffline();

                if (storedValueActivity.Transaction.StoredValueInfo == null)
                {
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(UserAccountFailControl), Notification = "GoBackToAccountManager" });
                    return;
                }
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = typeof(UserAccountControl),
                    DialogTimeout = new DialogTimeoutMessage
                    {
                        Timeout = 10000
                    },
                    Notification = "StoredValueManageAccount"
                });
            });
        }
    }
}
