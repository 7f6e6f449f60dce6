/*
 * Drives a card terminal for reload payments. Construction queues a serial-number query, and its
 * completion handler stores the terminal's serial and raises the transaction and session timeout
 * settings to 120 if they are lower. ProcessTransaction routes each transaction: positive reload
 * totals go to CreditSale, which submits a SaleTransactionCommand to the shared terminal and
 * copies its parsed Result onto the transaction; zero totals succeed without the terminal; other
 * types fail. Each path in ProcessTransaction ends in SaveToDB on the credit handler service, and
 * SaveSalesToDB is added for successful sales and for reloads with a zero reload amount.
 */
using CreditHandler.Commands.Adaria;
using CreditHandler.Extensions.Adaria;
using DataModel;
using NLog;
using Service.CreditHandler;
using Service.CreditHandler.Helpers;
using Service.Device;
using Service.Session;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;

namespace Service.CreditHandler
{
    public class Adaria : ICreditHandlerClient
    {
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        private ICastlesTerminal castlesTerminal;
        private ICreditHandlerService creditHandlerService;
        private Configuration.IConfigurationService configurationService;
        /// <summary>
        /// Minimum for both timeout settings checked after the serial-number query; a lower value
        /// is reported and overwritten with this one.
        /// </summary>
        private const int PURCHASE_TRANSACTION_TIMEOUT = 120;

        public event EventHandler<CardData> CardSwiped;

        public string StoredValueName { get; private set; }

        public Adaria(ICastlesTerminal castlesTerminal, ICreditHandlerService creditHandlerService, Configuration.IConfigurationService configurationService)
        {
            this.StoredValueName = "Swipe";

            this.castlesTerminal = castlesTerminal;
            this.creditHandlerService = creditHandlerService;
            this.configurationService = configurationService;

            // The serial-number query is queued here, so the timeout checks in its completion
            // handler run only once that command completes.
            this.Init();
        }

        private void Init()
        {
            GetSerialNumberCommand getSerialNumberCommand = new GetSerialNumberCommand();
            getSerialNumberCommand.CommandComplete += GetSerialNumberCommand_CommandComplete;
            castlesTerminal.SubmitCommand(getSerialNumberCommand);


        }

        private void GetSerialNumberCommand_CommandComplete(object sender, bool success)
        {
            GetSerialNumberCommand getSerialNumberCommand = (GetSerialNumberCommand)sender;

            if (success)
            {
                // Leading zeros are stripped before storing, e.g. "0000000012345678" becomes
                // "12345678"; the log line below prints the untrimmed value.
                castlesTerminal.SerialNumber = getSerialNumberCommand.SerialNumber.TrimStart(new char[] { '0' });
                logger.Info("Swipe - GetSerialNumber Success!  S/N#: " + getSerialNumberCommand.SerialNumber + " Version: " + getSerialNumberCommand.SwVersion);
            }
            else
            {
                logger.Error("Swipe - GetSerialNumber Failure!");
            }

            // Unsubscribes so this handler is no longer attached to the finished command.
            getSerialNumberCommand.CommandComplete -= GetSerialNumberCommand_CommandComplete;

            // A missing setting reads as 0, which is below the minimum and so triggers the
            // overwrite below.
            int transactionTimeout = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_TRANSACTIONTIMEOUTSECONDS, 0);
            int sessionTimeout = configurationService.GetValue(Configuration.Enums.SettingNames.SESSIONTIMEOUT, 0);

            // The two checks are independent: a transaction timeout of 60 and a session timeout of
            // 90 both report a failure and both are saved as "120". They run whether or not the
            // serial query succeeded.
            if(transactionTimeout < PURCHASE_TRANSACTION_TIMEOUT)
            {
                creditHandlerService.OnClientFailure($"Current Credit Handler Timeout: {transactionTimeout} is less than SWIPE minimum: {PURCHASE_TRANSACTION_TIMEOUT}");
                configurationService.SaveToDB(Configuration.Enums.SettingNames.CREDITHANDLER_TRANSACTIONTIMEOUTSECONDS, PURCHASE_TRANSACTION_TIMEOUT.ToString(), false, false);
            }
            if (sessionTimeout < PURCHASE_TRANSACTION_TIMEOUT)
            {
                creditHandlerService.OnClientFailure($"Current Session Timeout: {sessionTimeout} is less than SWIPE minimum: {PURCHASE_TRANSACTION_TIMEOUT}");
                configurationService.SaveToDB(Configuration.Enums.SettingNames.SESSIONTIMEOUT, PURCHASE_TRANSACTION_TIMEOUT.ToString(), false, false);
            }


        }

        public void BatchTransactions(List<TransactionData> transactions)
        {

        }

        public bool IsBarcodePayment(string barcode) => false;

        public bool HasBarcodePayment() => true;

        public void GetCardDataType(CardData cardData)
        {

        }

        public void ProcessTransaction(TransactionData transaction)
        {
            // Registers the attempt with the service before any outcome is set on the transaction.
            this.creditHandlerService.NewAttempt(transaction);

            // Every transaction handled here is flagged offline, including one that takes the
            // unknown-type failure path.
            transaction.Offline = true;

            if(transaction.TransactionType == TransactionType.RELOAD)
            {
                // Only RELOAD is handled; a positive grand total such as 5.00 goes to the terminal
                // through CreditSale, and the method returns.
                if(transaction.GetGrandTotal() > 0.00M)
                {
                    this.CreditSale(transaction);
                    return;
                }
                else
                {
                    // A zero or negative total succeeds without contacting the terminal; the id is
                    // the current Unix time in seconds.
                    transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                    transaction.TransactionResult = $"SUCCESS - Zero amount transaction {transaction.TransactionId}";
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    // Sales are recorded only when the reload amount is also zero, while SaveToDB
                    // runs in either case.
                    if (transaction.ReloadAmount == 0.00M)
                    {
                        this.creditHandlerService.SaveSalesToDB(transaction);
                    }
                    this.creditHandlerService.SaveToDB(transaction);
                    return;
                }
            }

            // Any type other than RELOAD falls through to here and is saved as a failure.
            logger.Error("Swipe - Transaction Type: " + transaction.TransactionType.ToString() + " - is unknown");
            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            this.creditHandlerService.SaveToDB(transaction);
        }

        public void CreditReversal(TransactionData transaction)
        {
        }

        public void CreditSale(TransactionData transaction)
        {
            // Total and item count are packed into the command frame by its constructor; a total
            // that is not positive leaves the command's Result as ERROR.
            SaleTotal saleTotal = transaction.GetSaleTotal();

            SaleTransactionCommand sale = new SaleTransactionCommand(saleTotal.Total, saleTotal.TotalItems);

            this.castlesTerminal.SubmitCommand(sale);

            // The raw reply bytes are logged in printable form before the parsed Result is
            // checked.
            byte[] aggregateResponse = sale.GetResponse();

            logger.Info(Service.Device.Helpers.SerialCommandRunner.PrintByteArray(aggregateResponse));

            // Only SUCCESS counts; DECLINED, CANCELLED, TIMEOUT and ERROR all take the failure
            // branch, whose text includes the result name.
            if (sale.Result.TransactionResult == AdariaTransactionResult.SUCCESS)
            {
                transaction.TransactionId = transaction.GenerateTimestamp().ToString();
                // Will log the Card Brand and the last 4 of the card number
                transaction.TransactionResult = $"SUCCESS {transaction.GetGrandTotal().ToString("c")} CARD TYPE:{sale.Result.CardBrand} STAN:{sale.Result.Stan} CARD(LAST4):{sale.Result.CardNumber}";
                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                this.creditHandlerService.SaveSalesToDB(transaction);
            }
            else
            {
                transaction.TransactionResult = $"FAILURE {sale.Result.TransactionResult.ToString()} {transaction.GetGrandTotal().ToString("c")} CARD TYPE:{sale.Result.CardBrand} STAN:{sale.Result.Stan} CARD(LAST4):{sale.Result.CardNumber}";
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            }
            // Runs for both outcomes, after SaveSalesToDB when the sale succeeded.
            this.creditHandlerService.SaveToDB(transaction);
        }

        /// <summary>
        /// These capability answers are constants: of the Has* checks only HasBarcodePayment
        /// returns true, and DeviceDriven also returns true.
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
    }
}
