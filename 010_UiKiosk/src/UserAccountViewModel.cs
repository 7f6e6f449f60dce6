/*
 * Backs the account screen of a stored-value session. When the view loads, it takes the
 * stored-value activity from the session service and shows its balance. It also picks which option
 * rows appear from the device mocks, the credit handler client type, fingerprint support and
 * promotion codes, then fills in the localized texts. Each option command passes the activity's
 * transaction to a view model resolved from the app's services and asks for a dialog by sending a
 * DialogWindowMessage. Cancel and a dialog timeout complete the activity instead. ViewLoaded must
 * run before any command, because it is the only place storedValueActivity is set.
 */
using System;
using Service.Session;
using Service.Language;
using Service.Device;
using Service.CreditHandler;
using CommunityToolkit.Mvvm.ComponentModel;
using Service.Configuration;
using CommunityToolkit.Mvvm.Input;
using System.Windows.Input;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Service.Configuration.Enums;
using System.Timers;
using Service.Fingerprint;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    /// <summary>
    /// View Model for the user account interface
    /// </summary>
    public class UserAccountViewModel : ObservableObject
    {
        /// <summary>
        /// The session service
        /// </summary>
        private ISessionService sessionService;

        /// <summary>
        /// The device service
        /// </summary>
        private IDeviceService deviceService;

        /// <summary>
        /// The credit handler service
        /// </summary>
        private ICreditHandlerService creditHandlerService;

        /// <summary>
        /// The fingerprint service
        /// </summary>
        private IFingerprintService fingerprintService;

        /// <summary>
        /// The stored value activity
        /// </summary>
        private IStoredValueActivity storedValueActivity;

        /// <summary>
        /// The language service.
        /// </summary>
		private ILanguageService languageService;

        /// <summary>
        /// The configuration service
        /// </summary>
        private IConfigurationService configurationService;

        /// <summary>
        /// Each command is bound in the constructor to a private handler below. ManageFPCommand is
        /// the exception and is bound later, in ViewLoaded.
        /// </summary>
        public ICommand ExitPageCommand { get; private set; }

        public ICommand AddCashCommand { get; private set; }

        public ICommand AddCreditCommand { get; private set; }

        public ICommand AddingNewCartCommand { get; private set; }

        public ICommand RedeemPromoCommand { get; private set; }

        public ICommand PinUpdateCommand { get; private set; }

        /// <summary>
        /// Gets the manage fp command.
        /// </summary>
        public ICommand ManageFPCommand { 
            get { return manageFPCommand; }
            // The setter raises PropertyChanged by hand. The command is replaced in ViewLoaded
            // after the view has already bound to it, so without the notification the button would
            // keep the old handler or none.
            private set
            {
                manageFPCommand = value;
                OnPropertyChanged("ManageFPCommand");
            }
        }
        public ICommand StartShoppingCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        /// <summary>
        /// Holds either RegisterFingerprint or UnregisterFingerprint, depending on whether the
        /// account already has a fingerprint stored when the view loads.
        /// </summary>
        private ICommand manageFPCommand;

		private string welcomeMsg;
        public string WelcomeMsg
        {
            get => welcomeMsg;
            set
            {
                welcomeMsg = value;
                OnPropertyChanged("WelcomeMsg");
            }
        }

		private string fingerprintRegistration;
        /// <summary>
        /// Gets or sets the fingerprint registration.
        /// </summary>
        public string FingerprintRegistration
        {
            get => fingerprintRegistration;
            set
            {
                fingerprintRegistration = value;
                OnPropertyChanged("FingerprintRegistration");
            }
        }

		/// <summary>
		/// Read in ViewLoaded to choose between the first-visit greeting and the welcome-back
		/// greeting. ViewUnloaded resets it to false, so it must be set to true before each load
		/// that should show the first-visit text.
		/// </summary>
		public bool isFirstCheckIn;
		private string _addCashText;
        public string AddCashText
        {
            get => _addCashText;
            set
            {
                _addCashText = value;
                OnPropertyChanged("AddCashText");
            }
        }

		private string _addCreditText;
        public string AddCreditText
        {
            get => _addCreditText;
            set
            {
                _addCreditText = value;
                OnPropertyChanged("AddCreditText");
            }
        }
		private string addNewCartText;
        public string AddNewCartText
        {
            get => addNewCartText;
            set
            {
                addNewCartText = value;
                OnPropertyChanged("AddNewCartText");
            }
        }
		private string _redeemPromoCodeText;
        public string RedeemPromoCodeText
        {
            get => _redeemPromoCodeText;
            set
            {
                _redeemPromoCodeText = value;
                OnPropertyChanged("RedeemPromoCodeText");
            }
        }

		private string _cancelText;
        public string CancelText
        {
            get => _cancelText;
            set
            {
                _cancelText = value;
                OnPropertyChanged("CancelText");
            }
        }
		private string pinUpdateText;
        public string PinUpdateText
        {
            get => pinUpdateText;
            set
            {
                pinUpdateText = value;
                OnPropertyChanged("PinUpdateText");
            }
        }
		private string _accountBalanceText;
        public string AccountBalanceText
        {
            get => _accountBalanceText;
            set
            {
                _accountBalanceText = value;
                OnPropertyChanged("AccountBalanceText");
            }
        }
		private string _accountText;
        public string AccountText
        {
            get => _accountText;
            set
            {
                _accountText = value;
                OnPropertyChanged("AccountText");
            }
        }
        private string _startShoppingText;
        public string StartShoppingText
        {
            get => _startShoppingText;
            set
            {
                _startShoppingText = value;
                OnPropertyChanged("StartShoppingText");
            }
        }
		private string cardAddedToAccountText;
        public string CardAddedToAccountText
        {
            get => cardAddedToAccountText;
            set
            {
                cardAddedToAccountText = value;
                OnPropertyChanged("CardAddedToAccountText");
            }
        }
		/// <summary>
		/// Each row property holds either 0 or 1 star. A 0-star row takes no height, which hides
		/// that option. A 1-star row takes a share of the remaining grid height.
		/// </summary>
		private GridLength addCashRow;
        public GridLength AddCashRow
        {
            get => addCashRow;
            set
            {
                addCashRow = value;
                OnPropertyChanged("AddCashRow");
            }
        }

		private GridLength addCreditRow;
        public GridLength AddCreditRow
        {
            get => addCreditRow;
            set
            {
                addCreditRow = value;
                OnPropertyChanged("AddCreditRow");
            }
        }
	
		private GridLength manageFingerprintRow;
        public GridLength ManageFingerprintRow
        {
            get => manageFingerprintRow;
            set
            {
                manageFingerprintRow = value;
                OnPropertyChanged("ManageFingerprintRow");
            }
        }

		private GridLength redeemPromoCodesRow;
        public GridLength RedeemPromoCodesRow
        {
            get => redeemPromoCodesRow;
            set
            {
                redeemPromoCodesRow = value;
                OnPropertyChanged("RedeemPromoCodesRow");
            }
        }

		private GridLength pinUpdateRow;
        public GridLength PinUpdateRow
        {
            get => pinUpdateRow;
            set
            {
                pinUpdateRow = value;
                OnPropertyChanged("PinUpdateRow");
            }
        }
		private GridLength addNewCartRow;
        public GridLength AddNewCartRow
        {
            get => addNewCartRow;
            set
            {
                addNewCartRow = value;
                OnPropertyChanged("AddNewCartRow");
            }
        }

		/// <summary>
		/// Collapsed on every load and shown only briefly after a new card was attached. Tick hides
		/// it again.
		/// </summary>
		private Visibility newCardAddedVisibility;
        public Visibility NewCardAddedVisibility
        {
            get => newCardAddedVisibility;
            set
            {
                newCardAddedVisibility = value;
                OnPropertyChanged("NewCardAddedVisibility");
            }
        }

		/// <summary>
		/// Set once in the constructor from the theme setting, so changing the theme later does not
		/// update it for this instance.
		/// </summary>
		private string accountLogoSource;
        public string AccountLogoSource
        {
            get => accountLogoSource;
            set
            {
                accountLogoSource = value;
                OnPropertyChanged("AccountLogoSource");
            }
        }

        /// <summary>
        /// Counts down the remaining one-second ticks before the card-added notice is hidden.
        /// </summary>
        private int TimerForAddedItem;

        /// <summary>
        /// A new timer is created each time the notice is shown. Its Elapsed handler runs on a
        /// thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer timer;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserAccountViewModel"/> class.
		/// </summary>
		/// <param name="sessionService"></param>
		/// <param name="deviceService"></param>
		/// <param name="creditHandlerService"></param>
		/// <param name="lngSvc">The language service.</param>
		public UserAccountViewModel(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandlerService, 
                                    IFingerprintService fingerprintService, ILanguageService lngSvc, IConfigurationService configurationService)
        {
            this.languageService = lngSvc;
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandlerService = creditHandlerService;
            this.configurationService = configurationService;
            this.fingerprintService = fingerprintService;

            // The commands exist from construction, but their handlers depend on
            // storedValueActivity, which is only filled in ViewLoaded.
            ExitPageCommand = new RelayCommand(Cancel);
            AddCreditCommand = new RelayCommand(AddCredit);
            RedeemPromoCommand = new RelayCommand(RedeemPromoCode);
            AddCashCommand = new RelayCommand(AddCash);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            StartShoppingCommand = new RelayCommand(StartShopping);
            PinUpdateCommand = new RelayCommand(PinUpdate);
            AddingNewCartCommand = new RelayCommand(AddingNewCart);

            // The stored setting is compared with the enum name as a string. string.Format("{0}",
            // …) turns the resource object into text, and a missing resource yields an empty
            // string.
            if (configurationService.GetValue(SettingNames.THEME) == themeTypes.Navy.ToString())
            {
                AccountLogoSource = string.Format("{0}", Application.Current.Resources["AccountImage_Navy"]);
            }
            else
            {
                AccountLogoSource = string.Format("{0}", Application.Current.Resources["AccountImage_Old"]);
            }
        }

        /// <summary>
        /// Gets called when the view is loaded
        /// </summary>
        private void ViewLoaded()
        {
            // Registration happens on load and is undone in ViewUnloaded. WeakReferenceMessenger
            // throws if the same recipient registers twice for one message type, so each load must
            // be matched by an unload.
            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
            {
                DialogTimedOut(m);
            });

            // Every command handler and the timeout path read this field. Any of them running
            // before a load would find it unset.
            storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);

            string balance = string.Empty;
            string accId = string.Empty;

            // With no activity, balance and accId stay empty. The empty accId then hides the
            // fingerprint row below.
            if (storedValueActivity != null)
            {
                // The ?. chain yields null when StoredValueInfo is null. Otherwise "c" formats by
                // the current culture, e.g. 12.5 becomes "$12.50" under en-US.
                balance = storedValueActivity.Transaction.StoredValueInfo?.Balance.ToString("c");
                accId = storedValueActivity.Transaction.StoredValueInfo?.AccountId;
            }
			
			// add cash
			if (deviceService.GetDevice<IBillValidator>() is MockBillValidator)
            {
                // Add cash is offered only when the resolved bill validator is not the mock.
                AddCashRow = new GridLength(0, GridUnitType.Star);
            }
            else
            {
                AddCashRow = new GridLength(1, GridUnitType.Star);
            }

            // manage fingerprint
            if (deviceService.GetDevice<IFingerprintScanner>() is MockFingerprintScanner || !creditHandlerService.HasFingerprint() || string.IsNullOrEmpty(accId))
            {
                // The row is hidden when the scanner is the mock, when the credit handler has no
                // fingerprint support, or when there is no account id. All three must pass for the
                // lookup in the else branch to run.
                ManageFingerprintRow = new GridLength(0, GridUnitType.Star);
            }
            else
            {
                // determine text depending on if fingerprint is registered to account
                FingerprintService.FingerprintHash fingerprint = fingerprintService.GetAccountFingerprint(accId);
                if (fingerprint != null)
                {
                    // No format arguments are passed, so the localized text must contain no
                    // braces, or string.Format throws a FormatException.
                    FingerprintRegistration = string.Format(languageService.GetValue("FINGERPRINT_UNREGISTER"));
                    ManageFPCommand = new RelayCommand(UnregisterFingerprint);
                }
                else
                {
                    FingerprintRegistration = string.Format(languageService.GetValue("FINGERPRINT_REGISTER"));
                    ManageFPCommand = new RelayCommand(RegisterFingerprint);
                }

                // The label and the command are set before the row becomes visible, so the button
                // appears already wired.
                ManageFingerprintRow = new GridLength(1, GridUnitType.Star);
            }

            // add credit row
            IMagneticStripeReader mag = deviceService.GetDevice<IMagneticStripeReader>();
            // For a CastlesPay client, add credit is always shown. For any other client, the
            // reader must be real and report a true Status(). The || short-circuits, so Status()
            // is never called on the mock.
            if (!(creditHandlerService.Client is CastlesPay))
            {
                if (mag is MockMagneticStripeReader ||
                    !mag.Status())
                {
                    AddCreditRow = new GridLength(0, GridUnitType.Star);
                }
                else
                {
                    AddCreditRow = new GridLength(1, GridUnitType.Star);
                }
            }
            else
            {
                AddCreditRow = new GridLength(1, GridUnitType.Star);
            }

			// promo codes row
			if (!creditHandlerService.HasPromotionCodes())
            {
                // Promo redemption is offered only when the credit handler reports promotion
                // codes.
                RedeemPromoCodesRow = new GridLength(0, GridUnitType.Star);
            }
            else
            {
                RedeemPromoCodesRow = new GridLength(1, GridUnitType.Star);
            }

            // If StoredValueInfo was missing, this is null, and the binding shows nothing.
            AccountBalanceText = balance;
            // The texts are reloaded on each view load, so a language switched between loads is
            // picked up.
            LanguageLoad();
            NewCardAddedVisibility = Visibility.Collapsed;
            // This is the default greeting. For VeCashCard and Demo clients it is replaced below
            // when a first name is present.
            WelcomeMsg = languageService.GetValue("WELCOME_MESSAGE_TOP");


            // Only VeCashCard and Demo clients get the PIN/profile update and attach-card rows,
            // plus a personal greeting. All other clients have both rows hidden.
            if (creditHandlerService.Client is VeCashCard || creditHandlerService.Client is Demo)
            {
                PinUpdateRow = new GridLength(1, GridUnitType.Star);
                AddNewCartRow = new GridLength(1, GridUnitType.Star);

                if(!string.IsNullOrEmpty(storedValueActivity?.Transaction.StoredValueInfo?.FirstName))
				{
                    if (isFirstCheckIn)
                    {
                        // string.Format puts the first name into the {0} slot of the localized
                        // first-visit text.
                        WelcomeMsg = string.Format(languageService.GetValue("WELCOME_ACCOUNT_NAME"), storedValueActivity.Transaction.StoredValueInfo.FirstName);
                    }
                    else
                    {
                        WelcomeMsg = string.Format(languageService.GetValue("WELCOME_ACCOUNT_BACK_NAME"), storedValueActivity.Transaction.StoredValueInfo.FirstName);
                    }
				}
            }
            else
            {
                PinUpdateRow = new GridLength(0, GridUnitType.Star);
                AddNewCartRow = new GridLength(0, GridUnitType.Star);
            }

            // isNewCardAddedToAccount is cleared before the notice is shown, so a later load does
            // not show it again for the same card.
            if(creditHandlerService.Client is VeCashCard)
            {
                if (((VeCashCard)creditHandlerService.Client).isNewCardAddedToAccount == true)
                {
                    ((VeCashCard)creditHandlerService.Client).isNewCardAddedToAccount = false;
                    NewCardAddedVisibility = Visibility.Visible;
                    // A 1000 ms interval with a count of 2 hides the notice about two seconds
                    // later. The first tick drops the count to 1, and the second drops it to 0 and
                    // collapses the notice.
                    timer = new System.Timers.Timer(1000);
                    timer.Elapsed += Tick;
                    TimerForAddedItem = 2;
                    timer.Enabled = true;
                }
            }
            else if (creditHandlerService.Client is Demo)
            {
                if (((Demo)creditHandlerService.Client).isNewCardAddedToAccount == true)
                {
                    ((Demo)creditHandlerService.Client).isNewCardAddedToAccount = false;
                    NewCardAddedVisibility = Visibility.Visible;
                    timer = new System.Timers.Timer(1000);
                    timer.Elapsed += Tick;
                    TimerForAddedItem = 2;
                    timer.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Gets called when the view is unloaded
        /// </summary>
        private void ViewUnloaded()
        {
            // Undoes the registration made in ViewLoaded, so the next load can register again
            // without the messenger throwing.
            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
            WelcomeMsg = string.Empty;
            AccountText = string.Empty;
            AccountBalanceText = string.Empty;
            // Resetting here means the next load shows the welcome-back greeting unless the flag
            // is set again first.
            isFirstCheckIn = false;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The timer repeats by default, so it keeps ticking until
        /// the stop below.
        /// </summary>
        private void Tick(Object source, ElapsedEventArgs e)
        {
            TimerForAddedItem--;
            if (TimerForAddedItem == 0)
            {
                // The bound property and the timer stop are changed through the UI dispatcher,
                // because this handler is not on the UI thread.
                Application.Current.Dispatcher.Invoke(() => 
                {
                        NewCardAddedVisibility = Visibility.Collapsed;
                        timer.Stop();
                });
            }
        }
        /// <summary>
        /// Sets the language
        /// </summary>
        private void LanguageLoad()
        {
            // Every label is taken from the language service by key. The keys are fixed here, not
            // read from settings.
            AccountText = languageService.GetValue("STORED_VALUE_CARD_CURRENT_BALANCE");
            AddCashText = languageService.GetValue("ADD_CASH");
            AddCreditText = languageService.GetValue("ADD_CREDIT");
            RedeemPromoCodeText = languageService.GetValue("REDEEM_PROMO_CODE");
            CancelText = languageService.GetValue("CANCEL");
            PinUpdateText = languageService.GetValue("PROFILE_UPDATE");
            StartShoppingText = languageService.GetValue("START_SHOPPING");
            AddNewCartText = languageService.GetValue("ATTACH_CARD");
            CardAddedToAccountText = languageService.GetValue("CARD_ADDED_TO_ACCOUNT");
        }

        private void AddingNewCart()
        {
            // Only the control type is sent. No transaction is handed over to the dialog here.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(StoredValueAddingCardControl),
                Notification = "StoredValueAddingCardControl"
            });
        }
        /// <summary>
        /// Runs after pin update option is clicked
        /// </summary>
        private void PinUpdate()
        {
            // The resolved view model is given the account's transaction before the dialog is
            // requested.
            var edit = App.Current.Services.GetService<StoredValueAccountEditPINViewModel>();
            edit.Transaction = storedValueActivity.Transaction;

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(StoredValueAccountEditPinControl),
                Notification = "StoredValueAccountEditPin"
            });
        }
        /// <summary>
        /// runs after start shopping button is clicked
        /// </summary>
        private void StartShopping()
        {
            // The open dialog is closed first, then the main content switches to product search.
            // The activity is not completed on this path.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = null,
                Notification = "Cancel"
            });

            WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage
            {
                UserControlType = typeof(ProductSearchControl),
                Notification = "SwitchCurrentViewContent"
            });
        }

        /// <summary>
        /// Completes the session and closes the dialog
        /// </summary>
        private void Cancel()
        {
            // The activity is completed before the dialog closes. This is the same pair of steps
            // that DialogTimedOut performs with a return-home notice.
            sessionService.Complete(storedValueActivity);

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = null,
                Notification = "Cancel"
            });
        }

        /// <summary>
        /// Runs after Add cash is clicked
        /// </summary>
        private void AddCash()
        {
            // Same pattern as the other option handlers: resolve the target view model, hand it
            // the transaction, then request its control.
            var addCashViewModel = App.Current.Services.GetService<AddCashViewModel>();
            addCashViewModel.InfoTransaction = storedValueActivity.Transaction;

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(AddCashControl),
                Notification = "StoredValueAddCash"
            });
        }
        /// <summary>
        /// Runs after add credit button is clicked
        /// </summary>
        private void AddCredit()
        {
            // The add-credit view model gets the current transaction, so the credit it adds goes
            // to this account.
            var addCreditViewModel = App.Current.Services.GetService<AddCreditViewModel>();
            addCreditViewModel.InfoTransaction = storedValueActivity.Transaction;

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(AddCreditControl),
                Notification = "StoredValueAddCredit"
            });
        }

        private void RedeemPromoCode()
        {
            // The redeem view model is handed the same transaction before its control is
            // requested.
            var redeemPromoCodeViewModel = App.Current.Services.GetService<RedeemPromoCodeViewModel>();
            redeemPromoCodeViewModel.InfoTransaction = storedValueActivity.Transaction;

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(RedeemPromoCodeControl),
                Notification = "RedeemPromoCode"
            });
        }

        /// <summary>
        /// Initiates the fingerprint registration process.
        /// </summary>
        private void RegisterFingerprint()
        {
            // The registration view model receives the account's transaction whichever of the two
            // controls is chosen below.
            var viewModel = App.Current.Services.GetService<FingerprintRegistrationViewModel>();
            viewModel.InfoTransaction = storedValueActivity.Transaction;

            // ELBENEX uses the zip code registration control
            Type controlType = (creditHandlerService.Client is ELBENEX) ? typeof(FingerprintRegistrationZipcodeControl) : typeof(FingerprintRegistrationControl);

            // Both control choices share one notification string, so a receiver can't tell them
            // apart by notification alone.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = controlType,
                Notification = "FingerprintRegistration"
            });
        }
        /// <summary>
        /// Initiates the fingerprint unregistration process.
        /// </summary>
        private void UnregisterFingerprint()
        {
            // Register set to false tells the processing view model to remove rather than add the
            // fingerprint.
            var message = App.Current.Services.GetService<FingerprintRegistrationProcessingViewModel>();
            message.Register = false;

            // A fingerprint-registration activity is taken from the session and given the
            // stored-value transaction, so it acts on the same account.
            var activity = sessionService.GetActivity<IStoredValueFingerprintRegistrationActivity>(true);
            activity.SetInfoTransaction(storedValueActivity.Transaction);

            // This is the only dialog in this view model that carries a DialogTimeoutMessage. Its
            // Timeout is set to 10000.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(FingerprintRegistrationProcessingControl),
                DialogTimeout = new DialogTimeoutMessage() { Timeout = 10000 },
                Notification = "FingerprintRegistration"
            });
        }
        /// <summary>
        /// Runs after a timeout occurs
        /// </summary>
        /// <param name="msg"></param>
        public void DialogTimedOut(DialogTimeoutMessage msg)
        {
            // The work is marshalled onto the UI thread, so the session completion and the dialog
            // message run there whichever thread sent the timeout.
            Application.Current.Dispatcher.Invoke(() =>
            {
                sessionService.Complete(storedValueActivity);

                WeakReferenceMessenger.Default.Send(new DialogWindowMessage
                {
                    UserControlType = null,
                    Notification = "ReturnHome"
                });
            });
        }
    }
}
