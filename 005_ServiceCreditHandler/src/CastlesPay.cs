/*
 * Drives a Castles card terminal through castlesTerminal commands and sends stored-value work to
 * the heartland object. The constructor sets the command delay, then Init asks the terminal for
 * its settings in the background and pushes any value that differs from configuration, retrying
 * every 60 seconds on failure. Init also registers a SessionBeginCommand whose completion handler
 * reports card swipes through CardSwiped or records heartbeat status on castlesTerminal, and it
 * starts a long-running watchdog that marks the terminal offline when no heartbeat has arrived for
 * 300 seconds. LastHeartbeat is shared between that completion handler, which writes it, and the
 * watchdog, which reads it. ProcessTransaction first records an attempt, then routes each
 * transaction type to a terminal sale, a heartland call or the two-step Reload flow, and every
 * path saves its outcome through creditHandlerService.
 */
using DataModel;
using Newtonsoft.Json;
using NLog;
using Service.CreditHandler.Commands.GlobalConnectCastles;
using Service.CreditHandler.UsConnect;
using Service.Device;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Service.CreditHandler
{
    /// <summary>
    /// Serves as both the credit handler client and the swipe source; consumers subscribe to
    /// CardSwiped to receive swipes detected by the SessionBeginCommand.
    /// </summary>
    public class CastlesPay : ICreditHandlerClient, iCreditHandlerSwipe
    {
        private ICastlesTerminal castlesTerminal;
        private ICreditHandlerService creditHandlerService;
        private IConfigurationService configurationService;
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Scheduler used to start the heartbeat watchdog task in Init.
        /// </summary>
        private TaskScheduler scheduler = TaskScheduler.Default;
        private Heartland heartland;
        public string StoredValueName { get; private set; }
        private Task heartbeatsWorker;
        private CancellationTokenSource cts;
        /// <summary>
        /// Set to DateTime.MinValue in Init, so the watchdog's first pass marks the terminal
        /// offline until the first heartbeat report arrives.
        /// </summary>
        private DateTime LastHeartbeat;
        public event EventHandler<CardData> CardSwiped;

        public CastlesPay(
            ICastlesTerminal castlesTerminal,
            ICreditHandlerService creditHandlerService,
            Heartland heartland,
            IConfigurationService configurationService
        )
        {
            this.heartland = heartland;
            this.configurationService = configurationService;
            StoredValueName = heartland.StoredValueName;
            this.creditHandlerService = creditHandlerService;
            this.castlesTerminal = castlesTerminal;
            // Set before Init so that every command Init submits or registers is queued with this
            // delay already in place.
            castlesTerminal.setCommandDelay(200);
            Init();
        }

        private void Init()
        {
            RunGetSettings();
            SessionBeginCommand sbc = new SessionBeginCommand();
            // This handler is never unsubscribed, so every completion of this one command object
            // is handled by SessionBeginCommand_CommandComplete.
            sbc.CommandComplete += SessionBeginCommand_CommandComplete;
            // Registered under the key "OnSessionBegin" with a zero interval and LastRun set to
            // now; the runner decides when the command is sent again.
            RunnerCommand runCommand = new RunnerCommand
            {
                SerialCommand = sbc,
                Interval = new TimeSpan(0, 0, 0),
                LastRun = DateTime.Now
            };
            castlesTerminal.AddRunnerCommand("OnSessionBegin", runCommand);

            LastHeartbeat = DateTime.MinValue;
            cts = new CancellationTokenSource();
            // LongRunning gives the watchdog its own thread instead of a pool thread. The loop
            // checks every 150 seconds, so after a last heartbeat at t=0 the terminal is marked
            // offline at the first check past t=300, which falls somewhere between t=300 and
            // t=450.
            heartbeatsWorker = Task.Factory.StartNew(() => RunHeartbeat(new TimeSpan(0, 0, 150)), cts.Token, TaskCreationOptions.LongRunning, scheduler);
        }

        private void RunHeartbeat(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                try
                {
                    // Only a stamp older than 300 seconds marks the terminal offline. The stamp
                    // is refreshed by each heartbeat report from the device.
                    if (DateTime.Now > LastHeartbeat.AddSeconds(300))
                    {
                        // Clearing the IP address and reception along with Offline keeps the
                        // stored status consistent; the next heartbeat report sets each field back
                        // through the change checks in SessionBeginCommand_CommandComplete.
                        castlesTerminal.Offline = true;
                        castlesTerminal.IpAddress = string.Empty;
                        castlesTerminal.CellularReception = 0; // Nothing Bars - Offline
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception occurred while attempting to process Heartbeat Command");
                }
                // Waiting on the token's wait handle instead of sleeping lets a cancellation on
                // cts end the wait, and then the loop, at once.
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        private void RunGetSettings()
        {
            // Submitting on a separate task keeps the constructor from waiting on the terminal;
            // the returned task is discarded and any failure surfaces only through the completion
            // handler.
            _ = Task.Factory.StartNew(() =>
              {
                  GetSettingsCommand gsCmd = new GetSettingsCommand();
                  gsCmd.CommandComplete += GetSettingsCommand_CommandComplete;
                  castlesTerminal.SubmitCommand(gsCmd);
              });
        }

        private void GetSettingsCommand_CommandComplete(object sender, bool success)
        {
            GetSettingsCommand sCmd = (GetSettingsCommand)sender;
            // Each retry creates a new GetSettingsCommand, so unsubscribing here keeps a finished
            // command from holding a reference to this handler.
            sCmd.CommandComplete -= GetSettingsCommand_CommandComplete;
            // Configured values, with their defaults, that are compared against what the terminal
            // reports; only values that differ produce a SetSettingsCommand.
            bool offlineSales = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, false);
            int retryInterval = configurationService.GetValue(SettingNames.CREDITHANDLER_LYNK_RETRYINTERVAL, 90);
            int maxNumberAttempts = configurationService.GetValue(SettingNames.CREDITHANDLER_LYNK_MAXNUMBERATTEMPTS, 3);
            int maxNumberPiggybackAttempts = configurationService.GetValue(SettingNames.CREDITHANDLER_LYNK_MAXNUMBERPIGGYBACKATTEMPTS, 3);
			
            if (success)
            {
                logger.Info("GetSerialNumberCommand retrieved serial number: " + sCmd.SerialNumber + " from the UPT1000 device");

                // The serial number is only read from the terminal and stored locally; nothing is
                // written back to the device.
                if (castlesTerminal.SerialNumber != sCmd.SerialNumber)
                {
                    logger.Info("Serial number updated to " + sCmd.SerialNumber);
                    castlesTerminal.SerialNumber = sCmd.SerialNumber;   
                }
                if (offlineSales != sCmd.OfflineCC)
                {
                    logger.Info("Offline CC updated to " + (offlineSales ? "Enabled" : "Disabled"));
                    // The terminal setting takes an integer, so the boolean is sent as 1 for
                    // enabled and 0 for disabled.
                    castlesTerminal.SubmitCommand(new SetSettingsCommand(GctSetting.OFFLINECC, offlineSales ? 1 : 0));
                }

                if (retryInterval != sCmd.RetryInterval)
                {
                    int ri = retryInterval;
                    // The comparison with the device uses the raw configured value and the range
                    // check happens afterward. For example, a configured 120 against a device
                    // value of 90 still counts as different and sends the default 90.
                    if ((retryInterval > 99) || (retryInterval < 0))
                    {
                        logger.Info(string.Format("RetryInterval ({0} is not within range (0-99) setting to default 90", retryInterval));
                        ri = 90;
                    }
                    logger.Info(string.Format("RetryInterval updated to {0}", retryInterval));
                    castlesTerminal.SubmitCommand(new SetSettingsCommand(GctSetting.RETRYINTERVAL, ri));
                }

                if (maxNumberAttempts != sCmd.MaxRetries)
                {
                    int mna = maxNumberAttempts;
                    // The same pattern with a 0-9 range: a configured 12 is replaced by 3 before
                    // it is sent.
                    if ((maxNumberAttempts > 9) || (maxNumberAttempts < 0))
                    {
                        logger.Info(string.Format("MaxRetries ({0} is not within range (0-9) setting to default 3", maxNumberAttempts));
                        mna = 3;
                    }
                    logger.Info(string.Format("MaxRetries updated to {0}", maxNumberAttempts));
                    castlesTerminal.SubmitCommand(new SetSettingsCommand(GctSetting.MAXRETRIES, mna));
                }

                if (maxNumberPiggybackAttempts != sCmd.PiggybackRetries)
                {
                    int mnpa = maxNumberPiggybackAttempts;
                    // Same 0-9 range and default of 3 as MaxRetries, applied to the piggyback
                    // retry count.
                    if ((maxNumberPiggybackAttempts > 9) || (maxNumberPiggybackAttempts < 0))
                    {
                        logger.Info(string.Format("MaxPiggybackRetries ({0} is not within range (0-9) setting to default 3", maxNumberPiggybackAttempts));
                        mnpa = 3;
                    }
                    logger.Info(string.Format("MaxPiggybackRetries updated to {0}", maxNumberPiggybackAttempts));
                    castlesTerminal.SubmitCommand(new SetSettingsCommand(GctSetting.PIGGYBACKRETRIES, mnpa));
                }
            }
            else
            {
                // After 60 seconds a new GetSettingsCommand is submitted, without blocking the
                // calling thread.
                logger.Error("CastlesPay - GetSettingsCommand exited without success - Retrying");
                _ = Task.Delay(60000).ContinueWith(_ => RunGetSettings());
            }
        }

        private void SessionBeginCommand_CommandComplete(object sender, bool success)
        {
            // A failed completion is only logged; a swipe is not reported and LastHeartbeat is not
            // refreshed.
            if (success)
            {
                SessionBeginCommand sCmd = (SessionBeginCommand)sender;

                if (sCmd.Result == GCCastlesTransactionResult.SUCCESS)
                {
                    // A non-empty stored value number marks a stored-value card. Any other
                    // successful read is reported as credit, with no track data and "Credit" as
                    // the masked text.
                    if (!string.IsNullOrEmpty(sCmd.StoredValueCardNumber))
                    {
                        // Subscribers receive the full card number in both Track2 and
                        // Track2Masked; only the log line goes through MaskCardNumber.
                        CardSwiped?.Invoke(this, new CardData { CardType = CardType.StoredValueCard,  Track2 = sCmd.StoredValueCardNumber, Track2Masked = sCmd.StoredValueCardNumber});
                        logger.Info("CastlesPay - GlobalConnect Card swipe detected: " + MaskCardNumber(sCmd.StoredValueCardNumber));
                    }
                    else
                    {
                        CardSwiped?.Invoke(this, new CardData { CardType = CardType.Credit, Track2Masked="Credit"});
                        logger.Info("CastlesPay - Credit Card swipe detected");
                    }
                }
                else if(sCmd.Result == GCCastlesTransactionResult.HEARTBEAT)
                {
                    logger.Info($"CastlesPay - Heartbeat Offline:{(sCmd.Offline ? "Y" : "N")} Pending:{sCmd.PendingTransactions} IpAddress:{sCmd.IpAddress} Reception:{sCmd.CellularReception}");
                    // Refreshing the stamp here is what keeps RunHeartbeat from marking the
                    // terminal offline.
                    LastHeartbeat = DateTime.Now;
                    if (castlesTerminal.Offline != sCmd.Offline)
                    {
                        logger.Info("CastlesPay - Offline status changed to " + (sCmd.Offline ? "Offline" : "Online") + " was " + (castlesTerminal.Offline ? "Offline" : "Online"));
                        castlesTerminal.Offline = sCmd.Offline;
                    }

                    if (castlesTerminal.IpAddress != sCmd.IpAddress)
                    {
                        logger.Info("CastlesPay - IpAddress changed to " + sCmd.IpAddress + " was " + castlesTerminal.IpAddress);
                        castlesTerminal.IpAddress = sCmd.IpAddress;
                    }

                    if (castlesTerminal.PendingTransactions != sCmd.PendingTransactions)
                    {
                        logger.Info($"CastlesPay - PendingTransactions changed to {sCmd.PendingTransactions} was {castlesTerminal.PendingTransactions}");
                        // The service is called with the new count only when the stored count was
                        // above zero before this report. For example, 2 then 1 calls
                        // OnPendingOfflineTransactions(1), while 0 then 3 does not call it; the
                        // stored count is updated afterward in both cases.
                        if (castlesTerminal.PendingTransactions > 0)
                        {
                            creditHandlerService.OnPendingOfflineTransactions(sCmd.PendingTransactions);
                        }
                        castlesTerminal.PendingTransactions = sCmd.PendingTransactions;
                    }

                    if (castlesTerminal.CellularReception != sCmd.CellularReception)
                    {
                        logger.Info($"CastlesPay - CellularReception changed to {sCmd.CellularReception} was {castlesTerminal.CellularReception}");
                        castlesTerminal.CellularReception = sCmd.CellularReception;
                    }
                }
            }
            else
            {
                logger.Error("CastlesPay - SessionBeginCommand exited without successful card read");
            }
        }

        /// <summary>
        /// Keeps the last four characters and stars the rest, so "1234567890" becomes "******7890".
        /// A null or empty value, or one of four characters or fewer, returns "****" so that no
        /// digits are shown.
        /// </summary>
        private static string MaskCardNumber(string cardNumber)
        {
            if (string.IsNullOrEmpty(cardNumber) || cardNumber.Length <= 4)
            {
                return "****";
            }
            return new string('*', cardNumber.Length - 4) + cardNumber.Substring(cardNumber.Length - 4);
        }

        /// <summary>
        /// Submits a ResetCommand; the outcome is only logged by ResetCommand_CommandComplete and
        /// is not returned to the caller.
        /// </summary>
        public void RebootTerminal()
        {
            ResetCommand resetCmd = new ResetCommand();
            resetCmd.CommandComplete += ResetCommand_CommandComplete;
            castlesTerminal.SubmitCommand(resetCmd);
        }

        private void ResetCommand_CommandComplete(object sender, bool success)
        {
            if (success)
            {
                logger.Info("CastlesPay - RebootTerminal command complete");
            }
            else
            {
                logger.Error("CastlesPay - SessionBeginCommand exited without successful card read");
            }
        }

        public void BatchTransactions(List<TransactionData> transactions)
        {
        }

        public bool IsBarcodePayment(string barcode)
        {
            return heartland.IsBarcodePayment(barcode);
        }

        public bool HasBarcodePayment()
        {
            return true;
        }

        public void GetCardDataType(CardData cardData)
        {
        }

        /// <summary>
        /// NewAttempt is recorded before dispatch, so every transaction type, including an unknown
        /// one, registers an attempt before its result is saved.
        /// </summary>
        public void ProcessTransaction(TransactionData transaction)
        {
            creditHandlerService.NewAttempt(transaction);

            switch (transaction.TransactionType)
            {
                case TransactionType.Sale:
                    transaction.CardSwipes.ForEach(x => GetCardDataType(x));
                    if (transaction.IsStoredValue())
                    {
                        // stored value purchase
                        heartland.StoredValuePurchase(transaction);
                    }
                    else
                    {
                        // A grand total of zero or less never reaches the terminal. It is marked
                        // SUCCESS at once, with a TransactionId taken from the current Unix time
                        // in seconds.
                        if (transaction.GetGrandTotal() > 0)
                        {
                            // credit sale
                            CreditSale(transaction);
                        }
                        else
                        {
                            transaction.TransactionId = DateTimeOffset.Now.ToUnixTimeSeconds().ToString();
                            transaction.TransactionResult = $"SUCCESS - Zero amount transaction {transaction.TransactionId}";
                            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                            // A sale that carries a ReloadAmount is saved only as a transaction
                            // and not as a sale. This covers the credit sale that Reload builds to
                            // fund a stored-value reload.
                            if (transaction.ReloadAmount == 0)
                            {
                                creditHandlerService.SaveSalesToDB(transaction);
                            }

                            creditHandlerService.SaveToDB(transaction);
                        }
                    }
                    break;
                case TransactionType.Query:
                    heartland.StoredValueAccountDetails(transaction);
                    break;
                case TransactionType.Reload:
                    Reload(transaction);
                    break;
                case TransactionType.Reversal:
                    CreditReversal(transaction);
                    break;
                case TransactionType.RedeemPromoCode:
                    heartland.StoredValueRedeemPromoCode(transaction);
                    break;
                default:
                    logger.Error("CastlesPay - Transaction Type: " + transaction.TransactionType.ToString() + " - is unknown");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                    break;
            }
        }

        /// <summary>
        /// Only stored-value reversals are supported; any other reversal is saved as FAILURE with
        /// an explanatory result text.
        /// </summary>
        public void CreditReversal(TransactionData transaction)
        {
            transaction.CardSwipes.ForEach(x => GetCardDataType(x));
            if (transaction.IsStoredValue())
            {
                // stored value purchase
                heartland.StoredValueReversal(transaction);
            }
            else
            {
                logger.Error("CastlesPay - Transaction Type: " + transaction.TransactionType.ToString() + " - is not supported");
                transaction.TransactionResult = "CastlesPay - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported";
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Charges the sale total on the terminal and maps the command's Result onto the
        /// transaction's status and result text, then saves it.
        /// </summary>
        public void CreditSale(TransactionData transaction)
        {
            transaction.CardSwipes.ForEach(x => GetCardDataType(x));

            // Offline is set before the command is sent and is not changed by the result; the
            // existing note leaves that decision to the heartbeat status.
            transaction.Offline = true;

            // Let the Heartbeat determine offline or lynk
            SaleTransactionCommand c = new SaleTransactionCommand(transaction.GetSaleTotal().Total);
            castlesTerminal.SubmitCommand(c);
            // c.Result is read only after GetResponse returns; the raw response bytes are logged
            // first.
            byte[] response = c.GetResponse();
            logger.Info(SerialCommandRunner.PrintByteArray(response));
            // Both SUCCESS and OFFLINE count as approved. An OFFLINE result still takes the
            // terminal's TransactionId and is saved as SUCCESS.
            if (new List<GCCastlesTransactionResult>() { GCCastlesTransactionResult.SUCCESS, GCCastlesTransactionResult.OFFLINE }.Contains(c.Result))
            {
                transaction.TransactionId = c.TransactionId;
                transaction.TransactionResult = "SUCCESS " + transaction.GetGrandTotal().ToString("c") + " TxId:" + transaction.TransactionId;
                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                if (transaction.ReloadAmount == 0)
                {
                    creditHandlerService.SaveSalesToDB(transaction);
                }

                creditHandlerService.SaveToDB(transaction);
            }
            else
            {
                transaction.TransactionResult = "FAILURE " + c.Result.ToString() + " " + transaction.GetGrandTotal().ToString("c");
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        public void ClearCardSwipe()
        {
            // Clears a pending swipe by submitting a sale command for zero.
            castlesTerminal.SubmitCommand(new SaleTransactionCommand(0));
            logger.Info("ClearCardSwipe Command Issued");
        }

        /// <summary>
        /// A card reload runs in two stages. On the first call it builds a credit sale for
        /// ReloadAmount, saves it to get an Id, links it to this transaction and submits it. Then,
        /// on that call or a later one, the linked sale's status decides the next step: SUCCESS
        /// sends the reload, FAILURE fails this transaction, and while the sale is still pending a
        /// PROCESSING transaction is moved back to SUBMITTED. A cash reload skips the credit sale
        /// and sends at once.
        /// </summary>
        private void Reload(TransactionData transaction)
        {
            try
            {
                if (transaction.ReloadAmount > 0)
                {
                    // The null check keeps a later call from creating a second funding sale once
                    // ReloadTransaction is already linked.
                    if (transaction.ReloadTransaction == null && transaction.TransactionMethod != TransactionMethod.Cash)
                    {
                        transaction.CardSwipes.ForEach(x => GetCardDataType(x));
                        transaction.ReloadTransaction = new TransactionData()
                        {
                            Status = CreditHandlerTransactionStatus.SUBMITTED,
                            TransactionMethod = TransactionMethod.Swipe,
                            Sale = new Sale()
                            {
                                TransactionDate = DateTime.Now,
                                PaymentTypeId = PaymentTypes.Reload,
                                GrandTotal = transaction.ReloadAmount,
                                SaleItems = new List<SaleItem>()
                        {
                            new SaleItem()
                            {
                                Price = transaction.ReloadAmount,
                                Quantity = 1,
                                ProductName = "Heartland - Stored Value Reload",
                                ProductCode = "StoredValueReload"
                            }
                        }
                            },
                            TransactionType = TransactionType.Sale,
                            ReloadAmount = transaction.ReloadAmount,
                            Offline = transaction.Offline
                        };

                        // SaveToDB returns the new row Id, which is stored on both the funding
                        // sale and the parent's ReloadTransactionId so the two records stay
                        // linked.
                        transaction.ReloadTransaction.Id = creditHandlerService.SaveToDB(transaction.ReloadTransaction);
                        transaction.ReloadTransactionId = transaction.ReloadTransaction.Id;
                        // The parent transaction now shares the funding sale's Sale object, so its
                        // sale data becomes the single reload line item.
                        transaction.Sale = transaction.ReloadTransaction.Sale;

                        // The status checks below work whether this submission has already
                        // finished or is still pending when control returns here.
                        creditHandlerService.SubmitTransaction(transaction.ReloadTransaction);
                    }

                    bool doReload = false;
                    ReloadDto reloadDto = new ReloadDto()
                    {
                        card_number = transaction.GetStoredValueCardNumber(),
                        external_reference_id = Guid.NewGuid().ToString(),
                        amount = transaction.ReloadAmount,
                        device_serial_number = configurationService.GetValue(SettingNames.NAME)
                    };

                    if (transaction.TransactionMethod == TransactionMethod.Cash)
                    {
                        reloadDto.load_type = "cash";
                        doReload = true;
                    }
                    else
                    {
                        reloadDto.load_type = "card";
                        if (transaction.ReloadTransaction?.Status == CreditHandlerTransactionStatus.SUCCESS)
                        {
                            doReload = true;
                            logger.Info($"Heartland Reload: ID:{transaction.Id} Dependent Credit Card Transaction has been approved ID:{transaction.ReloadTransactionId} Amount:{transaction.ReloadTransaction.ReloadAmount:c}");
                        }
                        else if (transaction.ReloadTransaction?.Status == CreditHandlerTransactionStatus.FAILURE)
                        {
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            // The failure text is appended with += to any result text the
                            // transaction already has.
                            transaction.TransactionResult += $"Heartland Reload Failure: Dependent CreditSale transaction ID:({transaction.ReloadTransaction.Id}) failure";
                            creditHandlerService.SaveToDB(transaction);
                        }
                        else if (transaction.Status == CreditHandlerTransactionStatus.PROCESSING)
                        {
                            transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
                            creditHandlerService.SaveToDB(transaction);
                        }
                    }

                    if (doReload)
                    {
                        heartland.SendReload(transaction, reloadDto);
                    }
                }
                else
                {
                    // A ReloadAmount of zero or less fails the transaction without contacting the
                    // terminal or the heartland object.
                    logger.Error("StoredValueLoad Error - No Reload Amount specified");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "StoredValueLoad Error - An unhandled exception has occurred while trying to reload a stored value card");
            }
        }

        /// <summary>
        /// The capability methods from here to the end return fixed values that do not depend on
        /// terminal state or configuration.
        /// </summary>
        public bool HasPromotionCodes()
        {
            return true;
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
            return false;
        }
        public bool HasAccountManagement()
        {
            return true;
        }
    }
}
