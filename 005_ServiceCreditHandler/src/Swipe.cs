/*
 * Drives a Castles card terminal in swipe mode for the credit handler: it turns terminal session
 * events into card-swipe notifications and configuration updates, and turns sales into terminal
 * commands. The constructor stores its four services and calls Init, which submits a serial-number
 * query and registers a session command under the runner name "SessionListener". When the serial
 * query completes, the handler records the serial and version and raises the credit and session
 * timeout settings to at least 120 seconds. Each session completion either raises CardSwiped for a
 * card or, for a heartbeat, syncs the terminal's Offline flag and the shopping-cart limits into
 * configuration. ProcessTransaction routes credit sales to CreditSale, which submits a sale
 * command, reads its result and saves the transaction through the credit handler service.
 */
using NLog;
using Service.CreditHandler.Commands.Swipe;
using Service.CreditHandler.Helpers;
using Service.Device;
using System;
using System.Collections.Generic;

namespace Service.CreditHandler
{
    public class Swipe : ICreditHandlerClient, iCreditHandlerSwipe
    {
        #region Instance Variables
        private ICastlesTerminal castlesTerminal;
        private ICreditHandlerService creditHandlerService;
        private Configuration.IConfigurationService configurationService;
        private Session.ISessionService sessionService;
        /// <summary>
        /// Last ACI connection state seen by GetStatusCommand_CommandComplete; it starts false, so
        /// the first status that reports a connection counts as a change and gets reported.
        /// </summary>
        private bool aciConnected = false;
        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Minimum in seconds that both the credit handler transaction timeout and the session
        /// timeout are raised to once the serial query completes.
        /// </summary>
        private const int PURCHASE_TRANSACTION_TIMEOUT = 120;
        #endregion
        #region Public Properties
        /// <summary>
        /// Raised from SessionBeginCommand_CommandComplete when a session ends with a card swipe;
        /// subscribers get a Loyalty card carrying the stored value number, or a Credit card with
        /// no track data.
        /// </summary>
        public event EventHandler<CardData> CardSwiped;

        public string StoredValueName { get; private set; }
        public string TransactionMessage { get; private set; }
        #endregion
        #region Constructors
        /// <summary>
        /// All four dependencies must be assigned before Init runs, because Init submits commands
        /// to the terminal and its completion handlers use the configuration and credit handler
        /// services.
        /// </summary>
        public Swipe(ICastlesTerminal castlesTerminal, ICreditHandlerService creditHandlerService, Configuration.IConfigurationService configurationService, Session.ISessionService sessionService)
        {
            StoredValueName = "Swipe";

            this.castlesTerminal = castlesTerminal;
            this.creditHandlerService = creditHandlerService;
            this.configurationService = configurationService;
            this.sessionService = sessionService;

            Init();
        }
        #endregion

        #region Private Methods
        void Init()
        {
            // command to send to the device to wakeup
            GetSerialNumberCommand cmd = new GetSerialNumberCommand();
            cmd.CommandComplete += GetSerialNumberCommand_CommandComplete;
            // The serial query goes out before the session runner is registered; its completion
            // handler also enforces the timeout minimums.
            castlesTerminal.SubmitCommand(cmd);

            // create the session command
            SessionBeginCommand sessionCommandSwipe = new SessionBeginCommand();
            sessionCommandSwipe.CommandComplete += SessionBeginCommand_CommandComplete;
            // A zero interval with LastRun set to now hands the session command to the terminal's
            // runner under the name "SessionListener", so its completions arrive in
            // SessionBeginCommand_CommandComplete.
            Device.Helpers.RunnerCommand rcSwipeSession = new Device.Helpers.RunnerCommand()
            {
                SerialCommand = sessionCommandSwipe,
                Interval = new TimeSpan(0, 0, 0),
                LastRun = DateTime.Now,
            };
            castlesTerminal.AddRunnerCommand("SessionListener", rcSwipeSession);
        }

        private void GetSerialNumberCommand_CommandComplete(object sender, bool success)
        {
            GetSerialNumberCommand cmd = (GetSerialNumberCommand)sender;

            if (success)
            {
                // Leading zeros are dropped from the stored serial, so "000123" becomes "123"; the
                // log line below still prints the untrimmed value.
                castlesTerminal.SerialNumber = cmd.SerialNumber.TrimStart(new char[] { '0' });
                castlesTerminal.Version = cmd.SwVersion;
                logger.Info("Swipe - GetSerialNumber Success!  S/N#: " + cmd.SerialNumber + " Version: " + cmd.SwVersion);
            }
            else
            {
                logger.Error("Swipe - GetSerialNumber Failure!");
            }

            // Unsubscribing here keeps a resubmitted command from calling this handler twice.
            cmd.CommandComplete -= GetSerialNumberCommand_CommandComplete;

            // Both settings default to 0 when absent, so a missing value is treated as below the
            // minimum and gets reported and overwritten. These checks run whether or not the
            // serial query succeeded.
            int ccTimeout = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_TRANSACTIONTIMEOUTSECONDS, 0);
            int sessionTimeout = configurationService.GetValue(Configuration.Enums.SettingNames.SESSIONTIMEOUT, 0);
            if (ccTimeout < PURCHASE_TRANSACTION_TIMEOUT)
            {
                // Example: a stored credit timeout of 90 is reported as a client failure, then
                // saved as "120".
                creditHandlerService.OnClientFailure(string.Format("Current Credit Handler Timeout: {0} is less than SWIPE minimum: {1}", ccTimeout, PURCHASE_TRANSACTION_TIMEOUT));
                configurationService.SaveToDB(Configuration.Enums.SettingNames.CREDITHANDLER_TRANSACTIONTIMEOUTSECONDS, PURCHASE_TRANSACTION_TIMEOUT.ToString(), false, false);
            }

            if (sessionTimeout < PURCHASE_TRANSACTION_TIMEOUT)
            {
                creditHandlerService.OnClientFailure(string.Format("Current Session Timeout: {0} is less than SWIPE minimum: {1}", sessionTimeout, PURCHASE_TRANSACTION_TIMEOUT));
                //120 seconds minimum until swipe adds ACK for ping during session
                configurationService.SaveToDB(Configuration.Enums.SettingNames.SESSIONTIMEOUT, PURCHASE_TRANSACTION_TIMEOUT.ToString(), false, false);
            }
        }

        /// <summary>
        /// Compares the terminal's reported ACI state with aciConnected and treats the terminal's
        /// cart limits as authoritative over configuration.
        /// </summary>
        private void GetStatusCommand_CommandComplete(object sender, bool success)
        {
            GetStatusCommand cmd = (GetStatusCommand)sender;
            if (success)
            {
                // Both directions of a change are passed to OnClientFailure, then aciConnected is
                // flipped so the same state is not reported again.
                if (cmd.IsAciConnected != aciConnected)
                {
                    string msg = string.Empty;
                    if (aciConnected)
                    {
                        msg = "Castles UPT1000 - The terminal is not connected with the ACI";
                        logger.Warn(msg);
                    }
                    else
                    {
                        msg = "Castles UPT1000 - The terminal is now connected with the ACI";
                        logger.Info(msg);
                    }
                    creditHandlerService.OnClientFailure(msg);
                    aciConnected = !aciConnected;
                }

                decimal maxAmount = configurationService.GetValue(Configuration.Enums.SettingNames.SHOPPINGCART_MAXAMOUNT, decimal.Zero);
                int maxVends = configurationService.GetValue(Configuration.Enums.SettingNames.SHOPPINGCART_MAXQUANTITY, 0);

                // Example: configuration holds 10.00 and the terminal reports 15.00, so 15.00 is
                // logged as the new value and saved. Equal values cause no write.
                if(cmd.MaxAmount != maxAmount)
                {
                    logger.Info("GetStatusCommand - Update to ShoppingCart.MaxAmount " + maxAmount.ToString("c") + " -> " + cmd.MaxAmount.ToString("c"));
                    configurationService.SaveToDB(Configuration.Enums.SettingNames.SHOPPINGCART_MAXAMOUNT, cmd.MaxAmount.ToString(), false, false);
                }
                if(cmd.MaxVends != maxVends)
                {
                    logger.Info("GetStatusCommand - Update to ShoppingCart.MaxQuantity " + maxVends.ToString() + " -> " + cmd.MaxVends.ToString());
                    configurationService.SaveToDB(Configuration.Enums.SettingNames.SHOPPINGCART_MAXQUANTITY, cmd.MaxVends.ToString(), false, false);
                }
            }
            else
            {
                creditHandlerService.OnClientFailure("GetStatusCommand - Timeout");
            }

            // Runs on both success and failure, so the handler is detached once a status command
            // completes.
            cmd.CommandComplete -= GetStatusCommand_CommandComplete;
        }
        private void SessionBeginCommand_CommandComplete(object sender, bool success)
        {
            // On failure the sender is never cast and nothing is raised; only an error is logged.
            if (success)
            {
                SessionBeginCommand sessionCommand = (SessionBeginCommand)sender;

                // Results other than CARDSWIPE and HEARTBEAT fall through with no action and no
                // log.
                if (sessionCommand.Result == SwipeTransactionResult.CARDSWIPE)
                {
                    // A non-empty stored value number marks a stored value card; that number fills
                    // both Track2 and Track2Masked. Otherwise the swipe is credit, with no Track2
                    // and the fixed masked text "Credit".
                    if (!string.IsNullOrEmpty(sessionCommand.StoredValueCardNumber))
                    {
                        // this is a Stored Value Card
                        CardSwiped?.Invoke(this, new CardData
                        {
                            CardType = Device.CardType.Loyalty,
                            Track2 = sessionCommand.StoredValueCardNumber,
                            Track2Masked = sessionCommand.StoredValueCardNumber,
                        });

                        logger.Info("Swipe - Stored Value Card swipe detected: " + sessionCommand.StoredValueCardNumber);
                    }
                    else
                    {
                        // this is a credit card
                        CardSwiped?.Invoke(this, new CardData
                        {
                            CardType = Device.CardType.Credit,
                            Track2Masked = "Credit",
                        });
                        logger.Info("Swipe - Credit Card swipe detected");
                    }
                }
                else if (sessionCommand.Result == SwipeTransactionResult.HEARTBEAT)
                {
                    logger.Info(string.Format("Swipe - Heartbeat ACI Connected:{0} Max Vends:{1} Max Amount:{2}", sessionCommand.IsAciConnected ? "Y" : "N", sessionCommand.MaxVends, sessionCommand.MaxAmount));
                    // The terminal's Offline flag is the inverse of IsAciConnected, so the log
                    // below prints "Online" when the heartbeat reports the ACI as connected.
                    if (castlesTerminal.Offline == sessionCommand.IsAciConnected)
                    {
                        logger.Info("Swipe - ACI Connected changed to " + (sessionCommand.IsAciConnected ? "Online" : "Offline") + " was " + (castlesTerminal.Offline ? "Offline" : "Online"));
                        castlesTerminal.Offline = !sessionCommand.IsAciConnected;
                    }

                    // Same limit sync as GetStatusCommand_CommandComplete: the heartbeat's max
                    // amount and max vends overwrite configuration only where they differ.
                    decimal maxAmount = configurationService.GetValue(Configuration.Enums.SettingNames.SHOPPINGCART_MAXAMOUNT, decimal.Zero);
                    int maxVends = configurationService.GetValue(Configuration.Enums.SettingNames.SHOPPINGCART_MAXQUANTITY, 0);

                    if (sessionCommand.MaxAmount != maxAmount)
                    {
                        logger.Info("GetStatusCommand - Update to ShoppingCart.MaxAmount " + maxAmount.ToString("c") + " -> " + sessionCommand.MaxAmount.ToString("c"));
                        configurationService.SaveToDB(Configuration.Enums.SettingNames.SHOPPINGCART_MAXAMOUNT, sessionCommand.MaxAmount.ToString(), false, false);
                    }
                    if (sessionCommand.MaxVends != maxVends)
                    {
                        logger.Info("GetStatusCommand - Update to ShoppingCart.MaxQuantity " + maxVends.ToString() + " -> " + sessionCommand.MaxVends.ToString());
                        configurationService.SaveToDB(Configuration.Enums.SettingNames.SHOPPINGCART_MAXQUANTITY, sessionCommand.MaxVends.ToString(), false, false);
                    }
                }
            }
            else
            {
                logger.Error("CastlesPay - SessionBeginCommand exited without successful card read");
            }
        }

        #endregion
        #region Device Interface

        /// <summary>
        /// Completion is only logged by ResetCommand_CommandComplete, which stays subscribed to the
        /// command.
        /// </summary>
        public void RebootTerminal()
        {
            RebootTerminalCommand cmd = new RebootTerminalCommand();
            cmd.CommandComplete += ResetCommand_CommandComplete;
            castlesTerminal.SubmitCommand(cmd);
        }

        private void ResetCommand_CommandComplete(object sender, bool success)
        {
            if (success)
            {
                logger.Info("Swipe - RebootTerminal command complete");
            }
            else
            {
                logger.Error("Swipe - RebootTerminal command failure");
            }
        }

        public void BatchTransactions(List<TransactionData> transactions)
        {
            // Returns without reading or changing the list.
            return;
        }

        /// <summary>
        /// Only the configured CREDITHANDLER_SWIPE_PREFIX is tested, with no length check. A null
        /// or empty barcode, or an empty prefix setting, gives false.
        /// </summary>
        public bool IsBarcodePayment(string barcode)
        {
            bool isValidPayment = false;
            // Stored Value Card (TSYS)
            if (!string.IsNullOrEmpty(barcode))
            {
                string prefix = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_SWIPE_PREFIX);
                if (!string.IsNullOrEmpty(prefix) && barcode.StartsWith(prefix))
                {
                    logger.Info("IsBarcodePayment = True " + barcode + " is correct length and contains recognized prefix");
                    // looks like valid code
                    isValidPayment = true;
                }
                else
                {
                    logger.Warn("GetStoredValueCardNumber Barcode detected " + barcode + " is not the correct prefix and/or length");
                }
            }
            return isValidPayment;
        }

        public bool HasBarcodePayment()
        {
            return false;
        }

        // Should be credit only for this terminal
        public void GetCardDataType(CardData cardData)
        {
            return;
        }

        public void ProcessTransaction(TransactionData transaction)
        {
            // The attempt is recorded before any branching, so unknown transaction types are
            // recorded too.
            creditHandlerService.NewAttempt(transaction);

            // Every transaction routed through here is flagged Offline, whatever its outcome.
            transaction.Offline = true;

            if (DataModel.TransactionType.CREDIT_SALE == transaction.TransactionType)
            {
                if (transaction.GetGrandTotal() > decimal.Zero)
                {
                    CreditSale(transaction);
                }
                else
                {
                    // A zero or negative grand total never reaches the terminal: it succeeds at
                    // once, with the current Unix time in seconds as its id.
                    transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                    transaction.TransactionResult = "SUCCESS - Zero amount transaction " + transaction.TransactionId;
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    // Sales records are saved only when there is no reload amount; the transaction
                    // itself is saved in every case.
                    if (transaction.ReloadAmount == decimal.Zero)
                    {
                        creditHandlerService.SaveSalesToDB(transaction);
                    }
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            else
            {
                // Any type other than CREDIT_SALE is marked FAILURE and saved, with no
                // TransactionResult set.
                logger.Error("Swipe - Transaction Type: " + transaction.TransactionType.ToString() + " - is unknown");
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
            return;
        }

        public void CreditSale(TransactionData transaction)
        {
            // The sale command is built from the sale total and item count, while the result
            // strings below use GetGrandTotal.
            SaleTotal pSaleTotal = transaction.GetSaleTotal();

            // convert the total so we can write it out
            SaleTransactionCommand cmd = new SaleTransactionCommand(pSaleTotal.Total, pSaleTotal.TotalItems);
            castlesTerminal.SubmitCommand(cmd);

            // The raw response is only logged, using PrintByteArray; success is decided from
            // cmd.Result below.
            byte[] saleResponse = cmd.GetResponse();
            logger.Info(Device.Helpers.SerialCommandRunner.PrintByteArray(saleResponse));
            if (cmd.Result.TransactionResult == SwipeTransactionResult.SUCCESS)
            {
                // Only a successful sale gets a TransactionId and a sales record; the result text
                // carries the card brand, STAN and last four digits.
                transaction.TransactionId = transaction.GenerateTimestamp().ToString();
                transaction.TransactionResult = "SUCCESS " + transaction.GetGrandTotal().ToString("c") + " CARD TYPE:" + cmd.Result.CardBrand + " STAN:" + cmd.Result.Stan + " CARD(LAST4):" + cmd.Result.CardNumber;
                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                creditHandlerService.SaveSalesToDB(transaction);
            }
            else
            {
                // The failure text starts with the terminal's result code and has the same card
                // fields as the success text; no TransactionId is set.
                transaction.TransactionResult = "FAILURE " + cmd.Result.TransactionResult.ToString() + " " + transaction.GetGrandTotal().ToString("c") + " CARD TYPE:" + cmd.Result.CardBrand + " STAN:" + cmd.Result.Stan + " CARD(LAST4):" + cmd.Result.CardNumber;
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            }
            // The transaction is saved on both paths, after its status and result text have been
            // set.
            creditHandlerService.SaveToDB(transaction);
            return;
        }

        /// <summary>
        /// These capability queries all return constants; DeviceDriven is the only one that reports
        /// true.
        /// </summary>
        public bool HasPromotionCodes()
        {
            return false;
        }

        public bool HasFingerprint()
        {
            return false;
        }

        public bool HasOfflineCC()
        {
            return false;
        }

        public bool HasNFC()
        {
            return false;
        }

        public bool DeviceDriven()
        {
            return true;
        }

        public bool HasAccountManagement()
        {
            return false;
        }

        public void ClearCardSwipe()
        {
            // A sale command with zero total and zero items is submitted; its response and result
            // are not read here.
            SaleTransactionCommand cmd = new SaleTransactionCommand(0, 0);
            castlesTerminal.SubmitCommand(cmd);
            logger.Info("ClearCardSwipe Command Issued");
        }

        // send a barcode code to the device - stored value
        public void SendLoyaltyBarcode(string barcode)
        {
            // The barcode is passed unchanged to the terminal as a stored value scan, and no
            // completion handler is attached.
            StoredValueScannedCommand cmd = new StoredValueScannedCommand(barcode);
            castlesTerminal.SubmitCommand(cmd);
            logger.Info("SendLoyaltyBarcode Command Issued " + barcode);
        }

        /// <summary>
        /// Every reversal is logged as unsupported and marked FAILURE, without saving it and
        /// without contacting the terminal.
        /// </summary>
        public void CreditReversal(TransactionData transaction)
        {
            logger.Error("SWIPE - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported");
            transaction.TransactionResult = "SWIPE - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported";
            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            return;
        }

        #endregion

    }
}
