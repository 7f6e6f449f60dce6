/*
 * Runs the stored-value account screen. While focused it listens to barcode, card-reader,
 * fingerprint and terminal card-read events, turns each recognised input into an InfoRequest
 * TransactionData, and submits it through the credit handler. The current request lives in
 * Transaction, and Transaction_PropertyChanged watches its Status. A Success or Failure raises the
 * matching GetInfo or Registration event, and the watcher then detaches itself. The account
 * operations Register, UpdateInfo, AccountSearch, RecoverPin and AddingCardToAccount act only for
 * the VeCashCard and Demo clients, each building a fresh transaction and calling the client
 * directly. SetOffline turns a pending request into a local balance lookup, and Complete drops the
 * transaction.
 */
using NLog;
using Service.CreditHandler;
using Service.CreditHandler.Helpers;
using Service.Device;
using Service.Fingerprint;
using Service.Session;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Service.Configuration;
using DataModel;

namespace Ui.Kiosk
{



    
    public class StoredValueActivity : IStoredValueActivity
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The services are injected once; the device fields below are resolved in Focus.
        /// </summary>
        ISessionService sessionService;
        IDeviceService deviceService;
        ICreditHandlerService creditHandler;
        Service.Fingerprint.IFingerprintService fingerprintService;
        IConfigurationService configurationService;


        IFingerprintScanner fingerPrintScanner;
        IMagneticStripeReader magneticStripeReader;
        IBarcodeScanner barcodeScanner;

        /// <summary>
        /// The terminal reference is set in Focus. The flag is true only between
        /// NayaxTerminal_StartSession and either a terminal card read or Unfocus, so Unfocus
        /// cancels only a session that is still marked open.
        /// </summary>
        INayaxTerminal nayaxTerminal;
        bool nayaxOpenSession;

        /// <summary>
        /// One transaction is watched at a time. SetTransaction moves the status handler to the new
        /// object, and both Complete and a final Success or Failure status remove it.
        /// </summary>
        public TransactionData Transaction { get; private set; }
        public event EventHandler Completed;
        public event EventHandler<string> InvalidBarcode;
        public event EventHandler<TransactionData> GetInfoSuccess;
        public event EventHandler<TransactionData> GetInfoFailure;
        public event EventHandler<TransactionData> RegistrationSuccess;
        public event EventHandler<TransactionData> RegistrationFailure;
        public bool IsFocused { get; set; }
        /// <summary>
        /// Starts true; Focus leaves it unchanged and Complete sets it true again.
        /// </summary>
        public bool IsCompleted { get; set; } = true;
        public bool HasTimer { get { return true; } }


        public StoredValueActivity(ISessionService sessionService,
                                   IDeviceService deviceService,
                                   ICreditHandlerService creditHandler,
                                   Service.Fingerprint.IFingerprintService fingerprintService,
                                   IConfigurationService configurationService
        )
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandler = creditHandler;
            this.fingerprintService = fingerprintService;
            this.configurationService = configurationService;
        }

        /// <summary>
        /// Subscribes to four device sources plus any swipe-capable credit client; Unfocus removes
        /// exactly this set, so the two methods must stay paired.
        /// </summary>
        public void Focus()
        {
            IsFocused = true;
            logger.Info("StoredValueActivity - Attaching BCS/MSR/FP");

            
                barcodeScanner = deviceService?.GetDevice<IBarcodeScanner>();
                barcodeScanner.BarcodeScanned += BarcodeScanner_BarcodeScanned;

                magneticStripeReader = deviceService?.GetDevice<IMagneticStripeReader>();
                magneticStripeReader.CardRead += MagneticStripeReader_MagstripeScanned;

                fingerPrintScanner = deviceService?.GetDevice<IFingerprintScanner>();
                fingerPrintScanner.FingerprintScanned += FingerPrintScanner_FingerPrintScanned;

                nayaxTerminal = deviceService.GetDevice<INayaxTerminal>();
                nayaxTerminal.CardRead += NayaxTerminal_CardRead;

            if(creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped += MagneticStripeReader_MagstripeScanned;
            }
        }

        /// <summary>
        /// Must run after Focus, which sets nayaxTerminal. For a MockNayaxTerminal no session is
        /// opened and the flag stays false, so Unfocus will not call CancelSession.
        /// </summary>
        public void NayaxTerminal_StartSession()
        {
            
            if(!(nayaxTerminal is MockNayaxTerminal))
            { 
                nayaxTerminal.InfoSession();
                nayaxOpenSession = true;
            }
        }

        /// <summary>
        /// The flag is cleared first, so a later Unfocus does not call CancelSession for a session
        /// that has already produced a read. The card number is stored as Token, the same field the
        /// fingerprint path fills from the matched record, and is then submitted through GetInfo.
        /// </summary>
        private void NayaxTerminal_CardRead(object sender, string cardNumber)
        {
            sessionService.ActivityDetected(this, "StoredValueActivity NayaxCardRead");
            nayaxOpenSession = false;
            try
            {
                SetTransaction(new TransactionData()
                {
                    TransactionType = TransactionType.InfoRequest,
                    TransactionMethod = TransactionMethod.Fingerprint,
                    Token = cardNumber
                });

                GetInfo();
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"StoredValueActivity MagStripeScanned - An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Undoes Focus. An open terminal session is cancelled before its CardRead handler is
        /// removed.
        /// </summary>
        public void Unfocus()
        {
            IsFocused = false;
            logger.Info("StoredValueActivity Unfocus - Detaching BCS/MSR/FP from Stored Value Activity");

                barcodeScanner.BarcodeScanned -= BarcodeScanner_BarcodeScanned;
                magneticStripeReader.CardRead -= MagneticStripeReader_MagstripeScanned;
                fingerPrintScanner.FingerprintScanned -= FingerPrintScanner_FingerPrintScanned;

                // CancelSession is called only when a session was opened and no card read has
                // cleared the flag.
                if (nayaxOpenSession)
                {
                    nayaxTerminal.CancelSession();
                     nayaxOpenSession = false;
                }
                nayaxTerminal.CardRead -= NayaxTerminal_CardRead;

            if(creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped -= MagneticStripeReader_MagstripeScanned;
            }
        }


        /// <summary>
        /// Requires a current Transaction. The status watcher is detached before Status is set
        /// below, so this path raises none of the GetInfo or Registration events; the outcome is
        /// only saved through SaveToDB.
        /// </summary>
        public void SetOffline()
        {
            Transaction.Offline = true;
            Transaction.PropertyChanged -= Transaction_PropertyChanged;
            sessionService.ActivityAlert("TransactionWentOffline", $"TransactionID: {Transaction.Id} Method:{Transaction.TransactionMethod.ToString()} AccountInfo");
            // A null offline balance is treated as disabled or failed. StoredValueInfo is cleared
            // first, so a failure leaves no stale account data on the transaction.
            var offlineBalance = creditHandler.GetOfflineBalance(Transaction.GetStoredValueCardNumber());
            Transaction.StoredValueInfo = null;
            if (offlineBalance != null)
            {
                Transaction.StoredValueInfo = offlineBalance.ToAccountInfo();
                // The text is appended with no separator: a prior result "X" becomes "XOffline
                // Balance retreival succeeded".
                Transaction.TransactionResult = $"{Transaction.TransactionResult}Offline Balance retreival succeeded";
                Transaction.Status = CreditHandlerTransactionStatus.Success;
            }
            else
            {
                Transaction.TransactionResult = $"{Transaction.TransactionResult}Offline Balances Disabled/Failed";
                Transaction.Status = CreditHandlerTransactionStatus.Failure;
            }
            creditHandler.SaveToDB(Transaction);

        }
        /// <summary>
        /// Needs a transaction already set through SetTransaction; without one it only logs an
        /// error. Offline is reset before each submission. The result arrives later as a Status
        /// change on the submitted object.
        /// </summary>
        public void GetInfo(bool reload = false)
        {
            // The ELBENEXCardInfo message changes only the activity text that is recorded.
            if (Transaction?.Message == "ELBENEXCardInfo")
            {
                sessionService.ActivityDetected(this, "StoredValueActivity - GetInfo - ELBENEX");
            }
            else
            {
                sessionService.ActivityDetected(this, "StoredValueActivity - GetInfo");
            }
            if (Transaction != null)
            {
                Transaction.Offline = false;
                // With reload, a new InfoRequest copies the stored-value details and replaces
                // Transaction through SetTransaction. The watcher then follows the new object, and
                // the old transaction no longer reports.
                if (reload)
                {
                    TransactionData reloadTransaction = new TransactionData()
                    {
                        TransactionType = TransactionType.InfoRequest
                    };
                    reloadTransaction.CopyStoredValue(Transaction);
                    SetTransaction(reloadTransaction);
                }
                creditHandler.SubmitTransaction(Transaction);
            }
            else
            {
                logger.Error("StoredValueActivity GetInfo - no existing transaction exists");
            }
        }

        /// <summary>
        /// GetCardDataType runs before CardType is read, so the check sees whatever type the credit
        /// handler assigns. Only Account cards start a lookup; any other type is logged and
        /// ignored.
        /// </summary>
        public void MagneticStripeReader_MagstripeScanned(object sender, CardData cardData)
        {
            sessionService.ActivityDetected(this, "StoredValueActivity MagStripeScanned");
            try
            {
                creditHandler.GetCardDataType(cardData);
                if (cardData.CardType == CardType.Account)
                {
                    SetTransaction(new TransactionData()
                    {
                        TransactionType = TransactionType.InfoRequest,
                        TransactionMethod = TransactionMethod.MagneticCard,
                        CardSwipes = new List<CardData>() { cardData }
                    });
                    GetInfo();
                }
                else
                {
                    logger.Warn($"StoredValueActivity MagStripeScanned - Invalid CardType {cardData.CardType.ToString()}");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"StoredValueActivity MagStripeScanned - An unhandled exception has occurred");
            }
        }
        /// <summary>
        /// Identification maps the fingerprint sample to a stored record. The record's token and
        /// its Id, as text, go into the InfoRequest; an unmatched scan only records activity and
        /// logs a warning.
        /// </summary>
        public void FingerPrintScanner_FingerPrintScanned(object sender, FingerprintData fingerprintData)
        {
            try
            {
                sessionService.ActivityDetected(this, "StoredValueActivity FingerprintScanned");
                logger.Info($"StoredValueActivity FingerprintScanned - Fingerprint scanned successfully, performing lookup");
                var fingerprint = fingerprintService.IdentifyFingerprint(fingerprintData.Fmd);

                if (fingerprint != null)
                {
                    logger.Info("StoredValueActivity FingerprintScanned - Successful scan & lookup - proceeding to checkout");
                    SetTransaction(new TransactionData()
                    {
                        TransactionType = TransactionType.InfoRequest,
                        TransactionMethod = TransactionMethod.Fingerprint,
                        Token = fingerprint.TokenData,
                        TokenIdentity = fingerprint.Id.ToString()
                    });
                    GetInfo();
                }
                else
                {
                    sessionService.ActivityDetected(this, "StoredValueActivity - Fingerprint Lookup Failed");
                    logger.Warn("StoredValueActivity FingerprintScanned - FingerprintScanned - Successful scan, lookup, match failed");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"StoredValueActivity FingerprintScanned - An unhandled exception has occurred");
            }
        }
        /// <summary>
        /// A payment barcode starts a lookup only when the client has account management; otherwise
        /// it is dropped without a log. A barcode that is not a payment barcode is logged as
        /// invalid.
        /// </summary>
        public void BarcodeScanner_BarcodeScanned(object sender, string barcode)
        {
            try
            {
                 sessionService.ActivityDetected(this, "StoredValueActivity - BarcodeScanned");
                 if (creditHandler.IsBarcodePayment(barcode))
                 {
                     
                     if (creditHandler.Client.HasAccountManagement())
                     {
                         logger.Info("StoredValueActivity BarcodeScanned - Account Barcode detected");
                         SetTransaction(new TransactionData()
                         {
                             TransactionType = TransactionType.InfoRequest,
                             TransactionMethod = TransactionMethod.CardBarcode,
                             Barcode = barcode
                         });
                         GetInfo();
                     }
                 }
                 else
                 { 
                     logger.Warn($"StoredValueActivity BarcodeScanned  - Invalid (non-stored value) barcode Scanned {barcode}");
                 }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"StoredValueActivity BarcodeScanned - An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Only Status changes matter, and statuses other than Success or Failure are ignored. The
        /// handler detaches before raising its event, so each transaction reports at most once.
        /// </summary>
        private void Transaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TransactionData.Status))
            {
                if (Transaction.Status == CreditHandlerTransactionStatus.Success)
                {
                    // Result was successfull, notify UI that info VM can display
                    logger.Info("StoredValueActivity Transaction - GetInfo transaction succeeded");
                    Transaction.PropertyChanged -= Transaction_PropertyChanged;
                    var data = sender as TransactionData;
                    var accountInfo = data.StoredValueInfo;
                    // With null account info, or any type except Registration, success is reported
                    // through GetInfoSuccess.
                    if (accountInfo?.StoredValueTransactionType == StoredValueTransactionType.Registration)
                    {
                        RegistrationSuccess?.Invoke(this, data);
                    }
                    else
                    {
                        GetInfoSuccess?.Invoke(this, data);
                    }

                }
                else if (Transaction.Status == CreditHandlerTransactionStatus.Failure)
                {
                    logger.Info("StoredValueActivity Transaction - GetInfo transaction failed");
                    Transaction.PropertyChanged -= Transaction_PropertyChanged;
                    var data = sender as TransactionData;
                    var accountInfo = data.StoredValueInfo;
                    // On failure, the Registration, PinRecover and AccountSearch types go to
                    // RegistrationFailure. A successful AccountSearch, however, reaches
                    // GetInfoSuccess, because the success branch tests only Registration.
                    if (accountInfo != null && (accountInfo.StoredValueTransactionType == StoredValueTransactionType.Registration || accountInfo.StoredValueTransactionType == StoredValueTransactionType.PinRecover || accountInfo.StoredValueTransactionType == StoredValueTransactionType.AccountSearch))
                    {
                        RegistrationFailure?.Invoke(this, data);
                    }
                    else
                    {
                        GetInfoFailure?.Invoke(this, data);
                    }
                }
            }
        }


        /// <summary>
        /// Acts only for the VeCashCard and Demo clients; for any other client no request is made
        /// and no event is raised. The register flag selects both the barcode source and whether an
        /// account is created or its details are fetched.
        /// </summary>
        public void Register(AccountInfo newRegistrant, bool register)
        {
            if (creditHandler.Client is Service.CreditHandler.VeCashCard || creditHandler.Client is Service.CreditHandler.Demo)
            {
                var transactionData = new TransactionData();
                transactionData.StoredValueInfo = newRegistrant;

                if (register)
                {
                    // For register new account, barcode is sent as AccountID and for new card we send it with card info
                    transactionData.Barcode = newRegistrant.AccountId;
                }
                else
                {
                    // For Crate account, barcode field is used to send the AccountID and for new card we send it with card info
                    // Inorder for the same button to reference different AccountID, we are using the actual Barcode field to send the account details for new card
                    transactionData.Barcode = newRegistrant.Barcode;
                }

                Transaction = transactionData;

                // The watcher is attached before the client call, so a status set during that call
                // is still seen.
                Transaction.PropertyChanged += Transaction_PropertyChanged;

                if (register)
                {
                    // StoredValueVECardCreateAccount Create account in VE card
                    if (creditHandler.Client is Service.CreditHandler.Demo)
                    {
                        ((Service.CreditHandler.Demo)creditHandler.Client).StoredValueVECardCreateAccount(transactionData);
                    }
                    else
                    {
                        ((VeCashCard)creditHandler.Client).StoredValueVECardCreateAccount(transactionData);
                    }
                }
                else
                {
                    // StoredValueVECardCreateAccount AccountInfoDetail from VE Card by swiping card
                    if (creditHandler.Client is Service.CreditHandler.Demo)
                    {
                        ((Service.CreditHandler.Demo)creditHandler.Client).StoredValueVECardAccountInfoDetails(transactionData);
                    }
                    else
                    {
                        ((VeCashCard)creditHandler.Client).StoredValueVECardAccountInfoDetails(transactionData);
                    }
                }
                register = false;
            }
        }

        /// <summary>
        /// Only the account info and barcode are carried into the new transaction; every other
        /// field of the argument is left behind.
        /// </summary>
        public void UpdateInfo(TransactionData transaction)
        {
            if (creditHandler.Client is Service.CreditHandler.VeCashCard || creditHandler.Client is Service.CreditHandler.Demo)
            {
                var transactionData = new TransactionData();
                transactionData.StoredValueInfo = transaction.StoredValueInfo;
           
                transactionData.Barcode = transaction.Barcode;

                Transaction = transactionData;

                Transaction.PropertyChanged += Transaction_PropertyChanged;

                if (creditHandler.Client is Service.CreditHandler.Demo)
                {
                    ((Service.CreditHandler.Demo)creditHandler.Client).StoredValueVECardUpdateInfo(transactionData);
                }
                else
                {
                    ((VeCashCard)creditHandler.Client).StoredValueVECardUpdateInfo(transactionData);
                }
            }
        }

        /// <summary>
        /// Acts only for VeCashCard, not Demo. The account info and card swipes are copied, the
        /// method is marked MagneticCard, and the new transaction is sent to CreditSalePlain.
        /// </summary>
        public void CreditSaleELBENEX(TransactionData transaction)
        {
            if (creditHandler.Client is Service.CreditHandler.VeCashCard)
            {
                var transactionData = new TransactionData();
                transactionData.StoredValueInfo = transaction.StoredValueInfo;
                Transaction = transactionData;
                Transaction.PropertyChanged += Transaction_PropertyChanged;
                Transaction.TransactionMethod = TransactionMethod.MagneticCard;
                Transaction.CardSwipes = transaction.CardSwipes;

                ((VeCashCard)creditHandler.Client).CreditSalePlain(Transaction);

            }
        }

        /// <summary>
        /// The account id is always sent as the barcode. With Login, SearchEntry keeps a supplied
        /// value or falls back to AccountHolderId. Without Login, the client's isAddingNewCard flag
        /// is set before the search.
        /// </summary>
        public void AccountSearch(AccountInfo searchRegistrant, bool Login)
        {
            if (creditHandler.Client is Service.CreditHandler.VeCashCard || creditHandler.Client is Service.CreditHandler.Demo)
            {
                var transactionData = new TransactionData();
                transactionData.StoredValueInfo = searchRegistrant;
                transactionData.Barcode = searchRegistrant.AccountId;
                if (Login)
                {
                    // For registration in OperationAlpho.xaml.cs we are sending EmailPhoneMobile ID details through TransactionData.StoredValueInfo.AccountId type 
                    if (searchRegistrant.SearchEntry != null)
                    {
                        transactionData.StoredValueInfo.SearchEntry = searchRegistrant.SearchEntry;
                    }
                    else
                    {
                        // For registration, we are sending holder id through fingerprint
                        transactionData.StoredValueInfo.SearchEntry = searchRegistrant.AccountHolderId;
                    }
                }
                else
                {
                    // This is a temp solution for a bug that the BCS resend the last message when new card is added, to the NayaxTerminal
                    // The real issue is fixed in the Nayax, the temp fix need to stay for the Nayax Terminals that didnt get the update yet
                    if(creditHandler.Client is Service.CreditHandler.Demo)
                    {
                        ((Service.CreditHandler.Demo)creditHandler.Client).isAddingNewCard = true;
                    }
                    else
                    {
                        ((VeCashCard)creditHandler.Client).isAddingNewCard = true;
                    }
                }

                Transaction = transactionData;

                Transaction.PropertyChanged += Transaction_PropertyChanged;

                if (creditHandler.Client is Service.CreditHandler.Demo)
                {
                    ((Service.CreditHandler.Demo)creditHandler.Client).StoredValueSearchAccount(transactionData);
                }
                else
                {
                    ((VeCashCard)creditHandler.Client).StoredValueSearchAccount(transactionData);
                }
                Login = false;
            }
        }

        /// <summary>
        /// Sends the given account info unchanged as a PIN-recovery request; a failure is reported
        /// through RegistrationFailure because of its PinRecover type.
        /// </summary>
        public void RecoverPin(AccountInfo accountInfo)
        {
            if (creditHandler.Client is Service.CreditHandler.VeCashCard || creditHandler.Client is Service.CreditHandler.Demo)
            {
                var transactionData = new TransactionData();
                transactionData.StoredValueInfo = accountInfo;

                Transaction = transactionData;

                Transaction.PropertyChanged += Transaction_PropertyChanged;
                if (creditHandler.Client is Service.CreditHandler.Demo)
                {
                    ((Service.CreditHandler.Demo)creditHandler.Client).StoredValuePinRecover(transactionData);
                }
                else
                {
                    ((VeCashCard)creditHandler.Client).StoredValuePinRecover(transactionData);
                }
            }
        }

        /// <summary>
        /// The account info and barcode are copied into a new transaction, which is sent to the
        /// client's add-card call.
        /// </summary>
        public void AddingCardToAccount(TransactionData transaction)
        {
            if (creditHandler.Client is Service.CreditHandler.VeCashCard || creditHandler.Client is Service.CreditHandler.Demo)
            {
                var transactionData = new TransactionData();
                transactionData.StoredValueInfo = transaction.StoredValueInfo;
                transactionData.Barcode = transaction.Barcode;

                Transaction = transactionData;

                Transaction.PropertyChanged += Transaction_PropertyChanged;
                if (creditHandler.Client is Service.CreditHandler.Demo)
                {
                    ((Service.CreditHandler.Demo)creditHandler.Client).StoredValueAddNewCardToAccount(transactionData);
                }

                else
                {
                    ((VeCashCard)creditHandler.Client).StoredValueAddNewCardToAccount(transactionData);
                }
            }
        }

        /// <summary>
        /// Registers a new card (CardRegistration) with ELBENEX, or for the other clients as a new
        /// account through Register; the result comes back through GetInfoSuccess or GetInfoFailure.
        /// </summary>
        public void RegisterMoreCard(TransactionData transaction)
        {
            if (creditHandler.Client is ELBENEX)
            {
                // The caller's own transaction object becomes the watched Transaction and is
                // passed to the client.
                SetTransaction(transaction);
                ((ELBENEX)creditHandler.Client).MoreCardRegistation(Transaction);
            }
            else
            {
                var card = transaction.CardRegistration;
                // These temporary handlers re-raise registration results as GetInfo events.
                // Existing RegistrationSuccess and RegistrationFailure subscribers still receive
                // the registration event first. For a client that is neither ELBENEX, VeCashCard
                // nor Demo, Register does nothing, so neither event fires.
                EventHandler<TransactionData> success = (s, e) => GetInfoSuccess?.Invoke(this, e);
                EventHandler<TransactionData> failure = (s, e) => GetInfoFailure?.Invoke(this, e);
                // The clients answer Register before it returns.
                RegistrationSuccess += success;
                RegistrationFailure += failure;
                try
                {
                    // Only the Email communication type sets isEmailChecked and only Phone sets
                    // isSMSChecked; any other value leaves both false.
                    Register(new AccountInfo
                    {
                        AccountId = card.CardNumber,
                        FirstName = card.FirstName,
                        LastName = card.LastName,
                        Email = card.EmailAddress,
                        PhoneNumber = card.MobileNumber,
                        PinNumber = card.Password,
                        isEmailChecked = card.CommunicationType == CardRegistrationCommunicationType.Email,
                        isSMSChecked = card.CommunicationType == CardRegistrationCommunicationType.Phone,
                        StoredValueTransactionType = StoredValueTransactionType.Registration
                    }, true);
                }
                finally
                {
                    // Removed in finally, so the translation applies only to this call, even when
                    // Register throws.
                    RegistrationSuccess -= success;
                    RegistrationFailure -= failure;
                }
            }
        }

        /// <summary>
        /// The argument must be non-null. The old transaction is detached before the new one is
        /// attached, so only the current transaction can raise the result events.
        /// </summary>
        public void SetTransaction(TransactionData transaction)
        {
            if (Transaction != null)
            {
                Transaction.PropertyChanged -= Transaction_PropertyChanged;
            }
            Transaction = transaction;
            Transaction.PropertyChanged += Transaction_PropertyChanged;
        }

        /// <summary>
        /// Detaches and drops the transaction; devices stay attached and any terminal session stays
        /// open until Unfocus.
        /// </summary>
        public void Complete()
        {
            IsCompleted = true;
            if (Transaction != null)
            {
                Transaction.PropertyChanged -= Transaction_PropertyChanged;
            }
            Transaction = null;
        }
    }
}
