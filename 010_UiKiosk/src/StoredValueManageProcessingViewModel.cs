/*
 * Drives the kiosk screen shown while a stored-value account request runs, and routes the user to
 * the next dialog once the request ends. When the view loads, it attaches to four outcome events
 * on the session's stored-value activity and to dialog-timeout messages. It then starts the
 * request that matches the pending transaction's type. Each outcome handler runs on the UI
 * dispatcher and picks the next screen by sending a DialogWindowMessage, setting state on other
 * view models taken from the service container. Callers set the public transaction and flag fields
 * before the view loads; unloading detaches everything and resets them.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Language;
using Service.Session;
using System;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class StoredValueManageProcessingViewModel : ObservableObject
	{
		/// <summary>
		/// Backing field for ProcessingMsg, the status text bound to the screen.
		/// </summary>
		private string processingMsg;
		readonly ICreditHandlerService creditHandlerService;
		readonly ISessionService sessionService;
        readonly ILanguageService languageService;
        /// <summary>
        /// Null until ViewLoaded runs; ViewUnloaded, the event handlers and the timeout handler all
        /// dereference it without a check.
        /// </summary>
        IStoredValueActivity storedValueActivity;
		ICheckoutActivity checkoutActivity;
		readonly IEquipmentRepository equipmentRepository;
		/// <summary>
		/// Copied to LogInAccountViewModel.isCheckout by TransactionResult when a login fails;
		/// reset on unload.
		/// </summary>
		public bool isCheckout = false;
		/// <summary>
		/// One-shot switch read by GetInfoSuccess: when set, a successful lookup adds a card
		/// instead of opening the account screen, and the flag is cleared first.
		/// </summary>
		public bool isAddingNewCardToAccount = false;
		/// <summary>
		/// One-shot switch read by the Balance branch of GetInfoFailure and the Registration branch
		/// of RegistrationFailure: when set, the user goes back to the add-new-card login with
		/// "account not found" shown, not to new-account registration.
		/// </summary>
		public bool isAddingNewCardFailMessage = false;
		/// <summary>
		/// When set, LogginingAccount skips the account search and adds the card at once, and
		/// StoredValue_AddingSecondCard takes the barcode from the activity's current transaction.
		/// </summary>
		public bool isAddingNewCardByScanning = false;
        /// <summary>
        /// Pending request, set by the caller before the view loads; when it is null at load, only
        /// the generic message appears and no request starts.
        /// </summary>
        public TransactionData transaction;

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public string ProcessingMsg
        {
            get { return this.processingMsg; }
            set
            {
                this.processingMsg = value;
                // The literal name must match the property name, or bindings to ProcessingMsg will
                // not refresh.
                OnPropertyChanged("ProcessingMsg");
            }
        }

        /// <summary>
        /// The activity is not fetched here but on each load, so the same instance can serve
        /// several visits to the screen.
        /// </summary>
        public StoredValueManageProcessingViewModel(ISessionService sessionService, ICreditHandlerService creditHandlerService, ILanguageService lngSvc, IEquipmentRepository equipmentRepository)
        {
            this.sessionService = sessionService;
            this.creditHandlerService = creditHandlerService;
            this.languageService = lngSvc;
            this.equipmentRepository = equipmentRepository;
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        #region Methods
        private void ViewLoaded()
		{
			// Fetched again on every load, so the handlers below attach to whatever instance the
			// session returns now.
			this.storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);
			// Handlers are attached before any request starts below, so a result raised while that
			// request runs still reaches them.
			storedValueActivity.GetInfoSuccess += StoredValueActivity_GetInfoSuccess;
			storedValueActivity.RegistrationSuccess += StoredValueActivity_RegistrationSuccess;
			storedValueActivity.GetInfoFailure += StoredValueActivity_GetInfoFailure;
			storedValueActivity.RegistrationFailure += StoredValueActivity_RegistrationFailure;
			// Paired with the Unregister in ViewUnloaded; the messenger does not allow the same
			// recipient to register twice for one message type, so every load needs a matching
			// unload.
			WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
			{
				DialogueTimedOut(m);
			});
			
			if (this.transaction!=null)
			{
                // Type decides the call: Registration registers; GetInfo and NoPinValidation
                // search with true; Balance and AddCardToAccount search with false; Update and
                // RecoverPin go to their own calls. Any other type only shows the message and
                // starts nothing.
                switch (this.transaction.StoredValueInfo.StoredValueTransactionType)
                {
                    case StoredValueTransactionType.Registration:

                        this.ProcessingMsg = this.languageService.GetValue("PROCESSING");
                        RegisterAccount(this.transaction);
                        break;
                    case StoredValueTransactionType.GetInfo:
                    case StoredValueTransactionType.NoPinValidation:

                        this.ProcessingMsg = this.languageService.GetValue("PROCESSING");
                        LogginingAccount(this.transaction.StoredValueInfo,true);
                        break;
					case StoredValueTransactionType.Update:

						this.ProcessingMsg = this.languageService.GetValue("PROCESSING");
						UpdatingAccount(this.transaction);
						break;
					case StoredValueTransactionType.RecoverPin:

						this.ProcessingMsg = this.languageService.GetValue("PROCESSING");
						RecoverPin(this.transaction.StoredValueInfo);
						break;
					case StoredValueTransactionType.Balance:
					case StoredValueTransactionType.AddCardToAccount:

						this.ProcessingMsg = this.languageService.GetValue("PROCESSING");
						LogginingAccount(this.transaction.StoredValueInfo,false);
						break;
					default:
						// The localized template is filled with the stored-value name from the
						// credit handler.
						this.ProcessingMsg = string.Format(this.languageService.GetValue("STORED_VALUE_ACCOUNT_PROCESSING"), this.creditHandlerService.GetStoredValueName());
						break;
				}
            }
            else
            {
                this.ProcessingMsg = string.Format(this.languageService.GetValue("STORED_VALUE_ACCOUNT_PROCESSING"), this.creditHandlerService.GetStoredValueName());
			}
        }

        /// <summary>
        /// Assumes ViewLoaded ran first, since storedValueActivity is dereferenced here. Clearing
        /// the flags and the transaction lets the next caller start from a known state.
        /// </summary>
        private void ViewUnloaded()
        {
            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
            this.storedValueActivity.GetInfoSuccess -= StoredValueActivity_GetInfoSuccess;
            this.storedValueActivity.GetInfoFailure -= StoredValueActivity_GetInfoFailure;
            this.storedValueActivity.RegistrationSuccess -= StoredValueActivity_RegistrationSuccess;
            this.storedValueActivity.RegistrationFailure -= StoredValueActivity_RegistrationFailure;
            this.isCheckout = false;
            this.isAddingNewCardToAccount = false;
            this.isAddingNewCardFailMessage = false;
            this.isAddingNewCardByScanning = false;
            this.transaction = null;
		}

        /// <summary>
        /// The result comes back through RegistrationSuccess or RegistrationFailure, not as a
        /// return value.
        /// </summary>
        public void RegisterAccount(Service.CreditHandler.TransactionData transaction)
        {
			this.storedValueActivity.Register(transaction.StoredValueInfo,true);
        }

        /// <summary>
        /// With isAddingNewCardByScanning set, both arguments are ignored and this.transaction goes
        /// straight to the add-card call. Otherwise the bool is passed through to the search.
        /// </summary>
        public void LogginingAccount(AccountInfo accountInfo, bool isLoginingToAccount)
        {
            if (this.isAddingNewCardByScanning)
            {
				StoredValue_AddingSecondCard(this.transaction);
			}
            else 
            {
				this.storedValueActivity.AccountSearch(accountInfo, isLoginingToAccount);
			}
           
        }
        /// <summary>
        /// Thin pass-throughs: results come back through the activity's events handled below.
        /// </summary>
        public void UpdatingAccount(Service.CreditHandler.TransactionData transaction)
        {
			this.storedValueActivity.UpdateInfo(transaction);
        }
		public void RecoverPin(Service.CreditHandler.AccountInfo accountInfo)
		{
			this.storedValueActivity.RecoverPin(accountInfo);
		}

		#endregion

		#region Events

		/// <summary>
		/// Checks run in a fixed order: a 400 error on either client type wins over everything;
		/// then Registration and RecoverPin for those clients; then routing by transaction type.
		/// </summary>
		private void StoredValueActivity_GetInfoFailure(object sender, TransactionData e)
		{
            Application.Current.Dispatcher.Invoke(() =>
            {
				// Logs a configuration error to the equipment repository, shows the
				// configuration-failure dialog and returns, so no type-based routing follows.
				if (((this.creditHandlerService.Client as VeCashCard) != null || this.creditHandlerService.Client as Demo != null) && ((this.creditHandlerService.Client as VeCashCard)?.is400Error == true || (this.creditHandlerService.Client as Demo)?.is400Error == true))
				{
					this.equipmentRepository.AddMessage(MessageTypes.Error, string.Empty, "VeCashCardConfiguration-TokenError");
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountConfigurationFailControl), Notification = "UserAccountConfigurationFailControl" });
                    return;
				}
                // The activity is set offline before the registration dialog opens, and the
                // scanned barcode goes to the registration view model after the message is sent.
                if ((this.creditHandlerService.Client as VeCashCard != null || this.creditHandlerService.Client as Demo != null) &&( e?.StoredValueInfo?.StoredValueTransactionType == StoredValueTransactionType.Registration))
                {
					this.storedValueActivity.SetOffline();
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(NewAccountRegistrationControl), Notification = "NewAccount" });
					App.Current.Services.GetService<NewAccountRegistrationViewModel>().BarcodeNumber = e.Barcode;
				}
				else if ((this.creditHandlerService.Client as VeCashCard != null || this.creditHandlerService.Client as Demo != null) && (e?.StoredValueInfo?.StoredValueTransactionType == StoredValueTransactionType.RecoverPin))
				{
					// Same offline step, then the existing-account dialog receives the whole
					// transaction.
					this.storedValueActivity.SetOffline();
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(StoredValueExistingAccountControl), Notification = "StoredValueManageFailControl" });
					StoredValueExistingAccountViewModel storedValueExistingAccountViewModel = App.Current.Services.GetService<StoredValueExistingAccountViewModel>();
					e.StoredValueInfo = e.StoredValueInfo;
                    // The barcode is copied into the account info so the existing-account view
                    // model reads it from Transaction.StoredValueInfo.
                    e.StoredValueInfo.Barcode = e.Barcode;
					storedValueExistingAccountViewModel.Transaction = e;
				}
				else
				{
                    // Failed login or checkout lookup: the client's ResultMessage picks the error
                    // shown on the login screen.
                    if (e?.StoredValueInfo?.StoredValueTransactionType == StoredValueTransactionType.GetInfo || e?.StoredValueInfo?.StoredValueTransactionType == StoredValueTransactionType.NoPinValidation)
  					{
						// Marks the login screen as part of checkout before the error is shown.
						if (e.StoredValueInfo.StoredValueTransactionType== StoredValueTransactionType.NoPinValidation)
						{
							LogInAccountViewModel logInAccount = App.Current.Services.GetService<LogInAccountViewModel>();
							logInAccount.isCheckout = true;
						}	
						// Only "403" and "404" produce a dialog here; any other ResultMessage from
						// either client sends nothing from this branch.
						if (this.creditHandlerService.Client as VeCashCard != null)
						{
							if ((this.creditHandlerService.Client as VeCashCard).ResultMessage == "403")
							{
								TransactionResult(e, "403", "LogInAccountViewModel");
							}
							else if ((this.creditHandlerService.Client as VeCashCard).ResultMessage == "404")
							{
								TransactionResult(e, "404", "LogInAccountViewModel");
							}
						}
						else if((this.creditHandlerService.Client as Demo != null))
						{
							if ((this.creditHandlerService.Client as Demo).ResultMessage == "403")
							{
								TransactionResult(e, "403", "LogInAccountViewModel");
							}
							else if ((this.creditHandlerService.Client as Demo).ResultMessage == "404")
							{
								TransactionResult(e, "404", "LogInAccountViewModel");
							}
						}
						else
						{
							// Clients that are neither type get the generic account-failure dialog
							// whatever the code.
							WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountFailControl), Notification = "StoredValueManageFailControl" });
						}
                    }
                    else if (e?.StoredValueInfo?.StoredValueTransactionType == StoredValueTransactionType.RecoverPin)
                    {
						// The text is a fixed English string, not taken from the language service;
						// the dialog carries a timeout of 3000.
						App.Current.Services.GetService<DialogMessageViewModel>().DialogMessage = "Error occured! Please try again later!";
						WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(DialogMessageControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "CardReadError" });
					}
					else if (e?.StoredValueInfo?.StoredValueTransactionType == StoredValueTransactionType.Balance)
					{
						// The flag is cleared before use, so only the first Balance failure after
						// it is set is sent back to the add-card login.
						if (this.isAddingNewCardFailMessage)
						{
							this.isAddingNewCardFailMessage = false;
							LogInAccountToAddNewCardViewModel logInAccountToAddNewCardViewModel = App.Current.Services.GetService<LogInAccountToAddNewCardViewModel>();
							// Creates the account info when it is missing so the barcode can be
							// stored; Transaction itself must already exist.
							if (logInAccountToAddNewCardViewModel.Transaction.StoredValueInfo == null)
							{
                                logInAccountToAddNewCardViewModel.Transaction.StoredValueInfo = new AccountInfo();
							}
							App.Current.Services.GetService<LogInAccountToAddNewCardViewModel>().Transaction.StoredValueInfo.Barcode = e.Barcode;
							logInAccountToAddNewCardViewModel.AccountNotFoundVisibility = Visibility.Visible;
							WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInAccountToAddNewCardControl), Notification = "LogInAccountToAddNewCardControl" });
						}
						else
						{

							// Without the flag, a card that was not found is offered for
							// new-account registration with its barcode.
							WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(NewAccountRegistrationControl), Notification = "NewAccount" });
							App.Current.Services.GetService<NewAccountRegistrationViewModel>().BarcodeNumber = e.Barcode;
						}
                    }
                    else
                    {
                        // Any other type, or an event with no account info, falls through to the
                        // generic failure dialog.
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountFailControl), Notification = "StoredValueManageFailControl" });
                    }
                }
			});
		}

		/// <summary>
		/// Order matters: checkout login and PIN recovery are tested first for either client type,
		/// then the add-card flag, then the card-info case. e.StoredValueInfo must be non-null,
		/// since the first test reads it directly.
		/// </summary>
		private void StoredValueActivity_GetInfoSuccess(object sender, TransactionData e)
		{
			Application.Current.Dispatcher.Invoke(() =>

			{
				if ((this.creditHandlerService.Client as VeCashCard != null || this.creditHandlerService.Client as Demo != null) && e.StoredValueInfo.StoredValueTransactionType == StoredValueTransactionType.NoPinValidation)
				{
					CheckoutProcessingStoredValueViewModel checkoutProcessingStoredValueViewModel = App.Current.Services.GetService<CheckoutProcessingStoredValueViewModel>();
					// The checkout view model gets the flag and the transaction before its dialog
					// is requested.
					checkoutProcessingStoredValueViewModel.isCheckOutWithStoredValueLogin = true;
					checkoutProcessingStoredValueViewModel.transaction = e;
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutProcessingStoredValueControl), Notification = "CheckoutWithLoginingTheAccount" });
				}
				else if ((this.creditHandlerService.Client as VeCashCard != null || this.creditHandlerService.Client as Demo != null) && e.StoredValueInfo.StoredValueTransactionType == StoredValueTransactionType.RecoverPin)
				{
					DialogMessageViewModel dialogMessage = App.Current.Services.GetService<DialogMessageViewModel>();
					// Fixed English text shown with the same timeout of 3000 as the error dialogs.
					dialogMessage.DialogMessage = "Link send successfully!";
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(DialogMessageControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "CardReadError" });
				}
				else if (this.isAddingNewCardToAccount)
				{
					// Cleared before the add call so a later success does not add the card again.
					this.isAddingNewCardToAccount = false;
					StoredValue_AddingSecondCard(e);
				}
				else
				{
					if (e.Message == "USATcardINFO")
					{
						// Example: empty email, empty phone and balance 0.00 lead to registration;
						// the same card with balance 5.00, or with an email, goes to PIN
						// conversion.
						if (String.IsNullOrEmpty(e.StoredValueInfo.Email) && String.IsNullOrEmpty(e.StoredValueInfo.PhoneNumber) && e.StoredValueInfo.Balance <= 0.00M)
						{
							WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(NewAccountRegistrationControl), Notification = "NewAccount" });
							NewAccountRegistrationViewModel newAccountRegistrationViewModel = App.Current.Services.GetService<NewAccountRegistrationViewModel>();
							newAccountRegistrationViewModel.transaction = e;
						}
						else
						{
							WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ConvertCardToVeCashCardPinControl),Notification= "ConvertCardToVeCashCardPinControl" });
							var convertCardToVeCashCardPinViewModel = App.Current.Services.GetService<ConvertCardToVeCashCardPinViewModel>();
							if (convertCardToVeCashCardPinViewModel.transaction==null)
							{
								convertCardToVeCashCardPinViewModel.transaction = new TransactionData();
							}
							// The conversion view model ends up holding e as its transaction
							// whatever it held before.
							convertCardToVeCashCardPinViewModel.transaction = e;
						}
					}
					else
					{
                        // Regular successful lookups open the account screen with a timeout of
                        // 15000.
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 15000 }, Notification = "StoredValueManageAccount" });
                    }
				}
			});
		}
        /// <summary>
        /// Writes the card identifier into e.StoredValueInfo.Barcode in place, so e.StoredValueInfo
        /// must be non-null. When scanning, the barcode comes from the activity's current
        /// transaction; otherwise the Token of the add-card login's transaction is stored in that
        /// field.
        /// </summary>
        public void StoredValue_AddingSecondCard(TransactionData e)
        {
            if (this.isAddingNewCardByScanning)
            {
                e.StoredValueInfo.Barcode = this.storedValueActivity.Transaction.Barcode;
            }
            else
            {
                LogInAccountToAddNewCardViewModel logInAccountToAddNewCardViewModel = App.Current.Services.GetService<LogInAccountToAddNewCardViewModel>();
                e.StoredValueInfo.Barcode = logInAccountToAddNewCardViewModel.Transaction.Token;
            }
            this.storedValueActivity.AddingCardToAccount(e);
        }
		/// <summary>
		/// Runs on the dispatcher because the event may come from another thread and the handler
		/// touches view models and sends UI messages.
		/// </summary>
		private void StoredValueActivity_RegistrationSuccess(object sender, TransactionData e)
		{
			Application.Current.Dispatcher.Invoke(() =>
			{
				if (e.StoredValueInfo.StoredValueTransactionType == StoredValueTransactionType.NoPinValidation)
				{
					// The checkout activity is fetched from the session before checkout processing
					// continues with the logged-in account.
					checkoutActivity = sessionService.GetActivity<ICheckoutActivity>(true);
					App.Current.Services.GetService<CheckoutProcessingStoredValueViewModel>().CheckoutwithLogin();
				}
				else if (e.StoredValueInfo.StoredValueTransactionType == StoredValueTransactionType.RecoverPin)
				{
					DialogMessageViewModel dialogMessage = App.Current.Services.GetService<DialogMessageViewModel>();
					dialogMessage.DialogMessage = "Error occured! Please try again later!";
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(DialogMessageControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "CardReadError" });
				}
				else
				{
					// isFirstCheckIn is set before the account screen is requested, so that view
					// model has it when the screen opens.
					App.Current.Services.GetService<UserAccountViewModel>().isFirstCheckIn = true;
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 15000 }, Notification = "StoredValueManageAccount" });
                }
			});
		}

		/// <summary>
		/// Unlike GetInfoFailure, only a VeCashCard client's 400 error is checked here; a Demo
		/// client goes on to type routing.
		/// </summary>
		private void StoredValueActivity_RegistrationFailure(object sender, TransactionData e)
		{
			Application.Current.Dispatcher.Invoke(() =>
			{
				if (this.creditHandlerService.Client as VeCashCard != null && (this.creditHandlerService.Client as VeCashCard).is400Error)
				{
					this.equipmentRepository.AddMessage(MessageTypes.Error, string.Empty, "VeCashCardConfiguration-TokenError");
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountConfigurationFailControl), Notification = "UserAccountConfigurationFailControl" });
					return;
				}
				// An existing account gets the same treatment as a failed PIN recovery above: the
				// barcode is copied into the account info and the transaction is handed to the
				// existing-account view model.
				if (e.StoredValueInfo.StoredValueTransactionType == StoredValueTransactionType.ExistingAccount)
				{
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(StoredValueExistingAccountControl), Notification = "StoredValueManageFailControl" });
					StoredValueExistingAccountViewModel storedValueExistingAccountViewModel = App.Current.Services.GetService<StoredValueExistingAccountViewModel>();
					e.StoredValueInfo = e.StoredValueInfo;
					e.StoredValueInfo.Barcode = e.Barcode;
					storedValueExistingAccountViewModel.Transaction = e;
				}
				else if (e.StoredValueInfo.StoredValueTransactionType == StoredValueTransactionType.RecoverPin)
				{
					DialogMessageViewModel dialogMessage = App.Current.Services.GetService<DialogMessageViewModel>();
					dialogMessage.DialogMessage = "Error occured! Please try again later!";
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(DialogMessageControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "CardReadError" });
				}
				else if (e.StoredValueInfo.StoredValueTransactionType == StoredValueTransactionType.GetInfo || e.StoredValueInfo.StoredValueTransactionType == StoredValueTransactionType.NoPinValidation)
				{
					if (e.StoredValueInfo.StoredValueTransactionType== StoredValueTransactionType.NoPinValidation)
					{
						LogInAccountViewModel logInAccount = App.Current.Services.GetService<LogInAccountViewModel>();
						logInAccount.isCheckout = true;
					}

					if (this.creditHandlerService.Client as VeCashCard != null)
					{
						if ((this.creditHandlerService.Client as VeCashCard).ResultMessage == "403")
						{
							TransactionResult(e,"403","LogInAccountViewModel");
						}
						else if ((this.creditHandlerService.Client as VeCashCard).ResultMessage == "404")
						{
							TransactionResult(e, "404", "LogInAccountViewModel");
						}
					}
					else if ((this.creditHandlerService.Client as Demo != null))
					{
						if ((this.creditHandlerService.Client as Demo).ResultMessage == "403")
						{
							TransactionResult(e, "403", "LogInAccountViewModel");
						}
						else if ((this.creditHandlerService.Client as Demo).ResultMessage == "404")
						{
							TransactionResult(e, "404", "LogInAccountViewModel");
						}
					}
					else
					{
						WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountFailControl), Notification = "StoredValueManageFailControl" });
					}
				}
				else if (e.StoredValueInfo.StoredValueTransactionType == StoredValueTransactionType.Registration)
				{
					// One-shot flag as in the Balance branch of GetInfoFailure; cleared before
					// use.
					if (this.isAddingNewCardFailMessage)
					{
						this.isAddingNewCardFailMessage = false;
						LogInAccountToAddNewCardViewModel logInAccountToAddNewCardViewModel = App.Current.Services.GetService<LogInAccountToAddNewCardViewModel>();
						if (logInAccountToAddNewCardViewModel.Transaction.StoredValueInfo == null)
						{
							logInAccountToAddNewCardViewModel.Transaction.StoredValueInfo = new AccountInfo();
						}
						logInAccountToAddNewCardViewModel.Transaction.StoredValueInfo.Barcode = e.Barcode;
						logInAccountToAddNewCardViewModel.AccountNotFoundVisibility = Visibility.Visible;
						WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInAccountToAddNewCardControl), Notification = "LogInAccountToAddNewCardControl" });
					}
					else
					{
						WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(NewAccountRegistrationControl), Notification = "NewAccount" });
						App.Current.Services.GetService<NewAccountRegistrationViewModel>().BarcodeNumber = e.Barcode;
					}
				}
                else
                {
                    // Any other type falls back to the generic failure dialog.
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage {UserControlType = typeof(UserAccountFailControl), Notification = "StoredValueManageFailControl"});
                }
			});
		}

		/// <summary>
		/// Sets the activity offline, then sends the user back to the account manager when the
		/// current transaction has no account info; otherwise the account screen reopens with a
		/// timeout of 10000.
		/// </summary>
		private void DialogueTimedOut(DialogTimeoutMessage msg)
		{
			Application.Current.Dispatcher.Invoke(() =>
			{
				this.storedValueActivity.SetOffline();
                if (this.storedValueActivity.Transaction.StoredValueInfo == null)
                {
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountFailControl), Notification = "GoBackToAccountManager" });
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 10000 }, Notification = "StoredValueManageAccount" });
                }
            });
		}

		/// <summary>
		/// WhichViewModel picks the login view model to update; any other value does nothing. "403"
		/// shows the wrong-PIN text and any other code shows the account-not-found text, both on
		/// LogInAccountControl.
		/// </summary>
		private void TransactionResult(TransactionData e,string ErrorCode,string WhichViewModel)
		{
			if (WhichViewModel== "LogInAccountViewModel")
			{
				LogInAccountViewModel logInAccount = App.Current.Services.GetService<LogInAccountViewModel>();
				if (ErrorCode == "403")
				{
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInAccountControl), Notification = "Login403Error" });
					logInAccount.PinErrorText = languageService.GetValue("PIN_WRONG_ENTERED");
				}
				else
				{
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInAccountControl), Notification = "Login404Error" });
					logInAccount.PinErrorText = languageService.GetValue("ACCOUNT_NOT_FOUND");
				}
				logInAccount.PinErrorTextVisibility = Visibility.Visible;
				// The search entry goes back into the field so the user can correct it without
				// retyping.
				logInAccount.EmailOrPhoneNumberEntry = e.StoredValueInfo.SearchEntry;
				// Only ever sets the flag to true, so a true value already on the login view model
				// stays.
				if (this.isCheckout)
				{
					logInAccount.isCheckout = true;
				}
			}
			else if (WhichViewModel == "LogInAccountToAddNewCardViewModel")
			{
				LogInAccountToAddNewCardViewModel logInAccountToAddNewCardViewModel = App.Current.Services.GetService<LogInAccountToAddNewCardViewModel>();

				if (ErrorCode=="403")
				{
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInAccountControl), Notification = "Login403Error" });
					logInAccountToAddNewCardViewModel.PinErrorText = languageService.GetValue("PIN_WRONG_ENTERED");
				}
				else
				{
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInAccountControl), Notification = "Login404Error" });
					logInAccountToAddNewCardViewModel.PinErrorText = languageService.GetValue("ACCOUNT_NOT_FOUND");
				}
				logInAccountToAddNewCardViewModel.PinErrorTextVisibility = Visibility.Visible;
				// No checkout flag is copied for the add-card login.
				logInAccountToAddNewCardViewModel.EmailOrPhoneNumberEntry = e.StoredValueInfo.SearchEntry;
			}
		}

        #endregion
    }
}
