/*
 * Queues payment and stored-value transactions, keeps them in a database and retries them in the
 * background until each one succeeds or fails. SubmitTransaction saves a transaction and pushes it
 * onto an inbound stack. A processor loop moves those items into a working list, drops finished
 * ones, and gives eligible ones to the client. A separate loop hands open authorizations to the
 * client for batching. Offline stored-value balances are kept locally under a SHA-256 hash of the
 * card number. Start must run before the loops exist, because it loads unfinished offline work
 * from the database and creates the cancellation source that every loop polls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Common;
using DataModel;
using DataModel.Repositories;
using Newtonsoft.Json;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler.Helpers;
using Service.Device;

namespace Service.CreditHandler
{
    /// <summary>
    /// Depends on a client being set through SetCreditHandlerClient before the loops or the
    /// capability queries run, because nearly every path calls Client without a null check.
    /// </summary>
    public class CreditHandlerService : ICreditHandlerService
    {
        /// <summary>
        /// Serializers are static and shared by every instance. SaveToDB reuses them on every save
        /// instead of building new ones, since building an XmlSerializer is costly.
        /// </summary>
        private static XmlSerializer xs = new XmlSerializer(typeof(Sale));
        private static XmlSerializer xcs = new XmlSerializer(typeof(List<CardData>));
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static, so all instances share one cancellation source. Start replaces it, and the
        /// supervisor loop, batch loop and processor loop all poll it and wait on its handle.
        /// </summary>
        private static CancellationTokenSource cts;
        private static TaskScheduler scheduler = TaskScheduler.Default;
        /// <summary>
        /// Written by the processor loop and read by the batch loop to decide whether to raise
        /// PendingOfflineTransactions. It counts only offline transactions.
        /// </summary>
        private int pendingProcessingCount;
        const string SERVICE_NAME = "Credit Handler Service";

        public ICreditHandlerClient Client { get; private set; }
        /// <summary>
        /// Used only to read the pending count from a terminal device when the client is the
        /// terminal-backed type checked in GetPendingTransactionsCount.
        /// </summary>
        IDeviceService deviceService;
        IConfigurationService configurationService;
        IEquipmentRepository repository;
        /// <summary>
        /// The On* methods and ReverseTransaction raise these events for outside callers. The
        /// processor and batch loops raise TransactionFailure and PendingOfflineTransactions
        /// themselves.
        /// </summary>
        public event EventHandler<string> ClientFailure;
        public event EventHandler<string> TransactionFailure;
        public event EventHandler<string> TransactionReversed;
        public event EventHandler<string> PendingOfflineTransactions;
        public event EventHandler<string> AuthorizationFailure;
        public event EventHandler ServiceStarted;
        /// <summary>
        /// A privately held, sorted, outstanding transactions list.
        /// </summary>
        private List<TransactionData> transactions;
        /// <summary>
        /// A privately held, inbound stack of credit handler transactions ready for addition to the
        /// sorted transactions list.
        /// </summary>
        private Stack<TransactionData> inboundTransactions;

        /// <summary>
        /// Only stores the dependencies and creates empty collections. No database or background
        /// work happens until Start.
        /// </summary>
        public CreditHandlerService(IDeviceService deviceService, IConfigurationService configurationService, IEquipmentRepository repository)
        {
            this.deviceService = deviceService;
            this.configurationService = configurationService;
            this.repository = repository;
            transactions = new List<TransactionData>();
            inboundTransactions = new Stack<TransactionData>();
        }

        /// <summary>
        /// Initializes the transaction processor and the batch processor.
        /// </summary>
        /// 
        public void Start()
        {
            // Runs before the cancellation source is created, so the transactions it reloads sit
            // on the inbound stack before any loop can drain it.
            InitTransactions();
            cts = new CancellationTokenSource();
            // The supervisor runs as a long-running task so that its 30-second wait loop does not
            // hold a thread-pool worker.
            Task.Factory.StartNew(() => DoWork(), cts.Token, TaskCreationOptions.LongRunning, scheduler);
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        public void Stop()
        {
            // Only signals cancellation. Each loop ends at its next check of the token or when its
            // wait wakes early.
            cts.Cancel();
        }

        /// <summary>
        /// Sets the credit handler client for the serice.
        /// </summary>
        /// <param name="client">The credit handler client to set to the service.</param>
        public void SetCreditHandlerClient(ICreditHandlerClient client)
        {
            // May be replaced at any time. The loops read Client on every cycle, so the next cycle
            // uses the new client.
            Client = client;
        }

        /// <summary>
        /// Records a finished transaction's stored-value balance and attributes so later offline
        /// decisions use the latest online balance. Failures are logged and swallowed so that
        /// removing finished transactions is never interrupted.
        /// </summary>
        private void UpdateOfflineBalance(TransactionData transaction)
        {
            try
            {
                // Transactions without a stored-value card number, such as plain card payments,
                // are skipped.
                if (!string.IsNullOrEmpty(transaction.GetStoredValueCardNumber()))
                {
                    using (var sha256 = SHA256.Create())
                    {
                        StringBuilder accountId = new StringBuilder();
                        UTF8Encoding theEncoder = new UTF8Encoding();
                        // Stores the card number as 64 lowercase hex characters (32 bytes at two
                        // characters each), so the raw number never becomes the lookup key.
                        // GetOfflineBalance builds the same key in the same way, so the two must
                        // stay in step.
                        sha256.ComputeHash(theEncoder.GetBytes(transaction.GetStoredValueCardNumber())).ToList().
                            ForEach(x => accountId.Append(x.ToString("x2")));
                        string accountIdHash = accountId.ToString();
                        // Nothing is written unless the response carried attributes, so an earlier
                        // stored balance stays in place when they are missing.
                        if (transaction.StoredValueInfo?.Attributes != null)
                        {

                            string attributes = JsonConvert.SerializeObject(transaction.StoredValueInfo.Attributes);
                            var balance = new Balance
                            {
                                Hash = accountIdHash,
                                AccountId = transaction.StoredValueInfo.AccountId,
                                Amount = transaction.StoredValueInfo.Balance,
                                Attributes = attributes
                            };
                            repository.UpsertBalance(balance);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while attempting to record offline balance");
            }
        }

        /// <summary>
        /// Adds a reload amount to the locally stored balance, for example 20.00 + 5.00 = 25.00. It
        /// writes the new value to both the stored record and the transaction's stored-value info.
        /// It returns false when no balance exists or an exception occurs.
        /// </summary>
        public bool ReloadOffline(TransactionData transaction)
        {
            bool flag = false;
            try
            {
                // Goes through GetOfflineBalance, so this returns null whenever offline sales are
                // disabled. It may also create a default-balance record first.
                var balance = GetOfflineBalance(transaction.GetStoredValueCardNumber());
                if (balance != null)
                {
                    var newBalance = balance.Amount + transaction.ReloadAmount;
                    logger.Info("Local Account Balance - Incrementing Existing - " + balance.Amount.ToString("c") + " + " + transaction.ReloadAmount.ToString("c") + " = " + newBalance.ToString("c"));
                    transaction.StoredValueInfo.Balance = balance.Amount = newBalance;
                    repository.UpsertBalance(balance);
                    flag = true;
                }
                else
                {
                    logger.Error("Local Account Balance - Not Found");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Unhandled exception has occurred while attempting to update offline balance from reload");
            }
            return flag;
        }

        /// <summary>
        /// Returns the locally stored balance for a card. It returns null when offline sales are
        /// off, when lookup fails, or when no record exists and the configured default is negative.
        /// </summary>
        public Balance GetOfflineBalance(string credential)
        {
            Balance balance = null;

            // The offline sales setting decides whether local balances are used at all. The second
            // setting is the starting amount given to a card that has no stored balance.
            bool useMaxRetail = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINESALES, false);
            var useMaxRetailBalance = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINESALESDEFAULTBALANCE, 0M);

            try
            {
                if (useMaxRetail)
                {
                    using (var sha256 = SHA256.Create())
                    {
                        StringBuilder accountId = new StringBuilder();
                        UTF8Encoding theEncoder = new UTF8Encoding();
                        sha256.ComputeHash(theEncoder.GetBytes(credential)).ToList().
                            ForEach(x => accountId.Append(x.ToString("x2")));
                        string accountIdHash = accountId.ToString();

                        balance = repository.GetBalanceByHash(accountIdHash);

                        if (balance == null)
                        {
                            // With the default of 0, an unknown card gets a saved record of 0.00.
                            // With a setting of 25, it gets 25.00. Any negative setting turns this
                            // off and leaves the result null.
                            if (useMaxRetailBalance >= 0)
                            {
                                logger.Info("Offline Balance not found, Setting temp balance to " + useMaxRetailBalance.ToString("c"));
                                balance = new Balance()
                                {
                                    AccountId = "",
                                    Hash = accountIdHash,
                                    Amount = useMaxRetailBalance
                                };

                                // The temporary balance is saved right away, so later lookups for
                                // the same card find it and do not create a new default each time.
                                repository.UpsertBalance(balance);
                            }
                            else
                            {
                                logger.Error("Offline Balance not found, Temp balance = 0");
                            }
                        }
                        else
                        {
                            logger.Info("Offline Balance found, current balance is " + balance.Amount.ToString("c"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while Retreiving Offline Balance");
            }

            return balance;
        }

        /// <summary>
        /// Deducts the grand total from the local balance and copies the result back onto the
        /// transaction. The balance can go below zero, for example 10.00 - 12.50 = -2.50, because
        /// nothing here compares the two amounts.
        /// </summary>
        public bool PurchaseOffline(TransactionData transaction)
        {
            bool flag = false;
            try
            {
                var balance = GetOfflineBalance(transaction.GetStoredValueCardNumber());
                if (balance != null)
                {
                    var purchaseAmount = transaction.GetGrandTotal();
                    logger.Info("Reducing offline balance for this purchase " + balance.Amount.ToString("c") + " - " + purchaseAmount.ToString("c") + " = " + (balance.Amount - purchaseAmount).ToString("c"));
                    balance.Amount -= transaction.GetGrandTotal();
                    balance.LastUpdated = DateTime.Now;
                    repository.UpsertBalance(balance);
                    // Replaces the transaction's stored-value info with the updated local record,
                    // so it is saved with the reduced balance.
                    transaction.StoredValueInfo = balance.ToAccountInfo();
                    flag = true;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Unhandled exception has occurred while attempting to update offline balance from purchase");
            }
            return flag;
        }
        /// <summary>
        /// Rebuilds the in-memory queue from the database at startup. It fails transactions older
        /// than the configured lifetime, gathers unfinished offline reloads and sales, and flags
        /// each one as offline. It then links credit-card reloads to the payment transactions they
        /// depend on and resubmits everything.
        /// </summary>
        private void InitTransactions()
        {
            List<Transaction> relevantTransactions = new List<Transaction>();

            // A lifetime of 0 (the default here) skips age-based abandonment. With 30, anything
            // dated more than 30 days before now is marked failed in the database.
            var maxAge = configurationService.GetValue(SettingNames.CREDITHANDLER_MAXLIFETIME, 0);
            if (maxAge > 0)
            {
                var markFailed = DateTime.Now.AddDays(-maxAge);
                var failedTransactions = repository.MarkAbandonedTransactions(markFailed);
                if (failedTransactions.Any())
                {
                    logger.Info(string.Format("Marking {0} transactions as Failed that have exceeded Max Lifetime", failedTransactions.Count));
                }
            }

            // Card-paid reloads are loaded only when offline card sales are enabled. Cash reloads
            // are always loaded, and offline sales only when offline stored-value sales are
            // enabled.
            if (configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, false))
            {
                List<Transaction> offlineCCReloads = repository.GetOfflineCCReloads();
                if (offlineCCReloads.Any())
                {
                    logger.Info(string.Format("CreditHandlerService InitTransactions - There are {0} OfflineReloads (CARD) retrieved from DB for processing", offlineCCReloads.Count));
                    relevantTransactions.AddRange(offlineCCReloads);
                }
            }

            List<Transaction> offlineReloads = repository.GetOfflineReloads();
            if (offlineReloads.Any())
            {
                logger.Info(string.Format("CreditHandlerService InitTransactions - There are {0} OfflineReloads (CASH) retrieved from DB for processing", offlineReloads.Count));
                relevantTransactions.AddRange(offlineReloads);
            }

            if (configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINESALES, false))
            {
                List<Transaction> offlineSales = repository.GetOfflineSales();
                if (offlineSales.Any())
                {
                    logger.Info(string.Format("CreditHandlerService InitTransactions - There are {0} OfflineReloads (CASH) retrieved from DB for processing", offlineReloads.Count));
                    relevantTransactions.AddRange(offlineSales);
                }
            }

            if (relevantTransactions.Any())
            {
                // Every reloaded transaction is treated as offline. GetPendingTransactions then
                // applies the fixed retry interval and the reload-before-credit ordering to each
                // of them.
                relevantTransactions.ForEach(x => x.Offline = true);
                List<TransactionData> loadedTransactions = TransactionDataExtensions.LoadFromData(relevantTransactions);
                // Iterates over a copy from ToList, so removing an item from loadedTransactions
                // inside the loop does not break the enumeration.
                foreach (var creditCardPurchase in (loadedTransactions.Where(x => x.TransactionType == TransactionType.Reload && x.ReloadTransactionId != 0).ToList()))
                {
                    // Tries the loaded set first and falls back to the database. This way, a
                    // payment that is no longer pending can still be attached to its reload.
                    var ccReloadTransaction = loadedTransactions.Where(x => x.Id == creditCardPurchase.ReloadTransactionId).FirstOrDefault();
                    if (ccReloadTransaction == null)
                    {
                        var dbReloadTransaction = repository.GetReloadTransaction(creditCardPurchase.ReloadTransactionId);
                        if (dbReloadTransaction != null)
                        {
                            ccReloadTransaction = TransactionDataExtensions.LoadFromData(dbReloadTransaction);
                            creditCardPurchase.ReloadTransaction = ccReloadTransaction;
                        }
                        else
                        {
                            logger.Error(string.Format("InitTransactions - ID:{0} Credit Card reload missing dependent transaction - cannot continue", creditCardPurchase.Id));
                            // A reload whose payment record cannot be found is failed, saved and
                            // dropped, so it is never submitted without its dependency.
                            creditCardPurchase.Status = CreditHandlerTransactionStatus.FAILURE;
                            SaveToDB(creditCardPurchase);
                            loadedTransactions.Remove(creditCardPurchase);
                        }

                    }
                    else
                    {
                        creditCardPurchase.ReloadTransaction = ccReloadTransaction;
                    }
                }
                // Each submit resets the status to SUBMITTED, saves again and pushes onto the
                // stack. Because the processor pops one item per cycle, the queue fills back up at
                // one transaction every 250 ms.
                loadedTransactions.ForEach(x => SubmitTransaction(x));

            }
        }

        /// <summary>
        /// Does the work that processes the transactions and closes batches, etc. as needed by the service.
        /// </summary>
        void DoWork()
        {
            // Tracks the current processor and batch tasks so the loop below can restart either
            // one if it has ended or faulted.
            Task lastProcessingTask = null;
            Task lastBatchClosureTask = null;

            // Only these two states count as alive. A task that has completed, faulted or been
            // canceled is started again on the next check.
            List<TaskStatus> validTaskStates = new List<TaskStatus>() { TaskStatus.Running, TaskStatus.WaitingToRun };

            while (!cts.IsCancellationRequested)
            {
                if (lastProcessingTask == null || !validTaskStates.Contains(lastProcessingTask.Status))
                {
                    if (lastProcessingTask != null)
                    {
                        logger.Warn("CreditHandler RunTransactions Task is not running, Status:" + (lastProcessingTask == null ? "NULL" : lastProcessingTask.Status.ToString()) + ", Restarting Task...");
                    }
                    
                    // The first pass always starts both loops, because both task references are
                    // still null.
                    lastProcessingTask = Task.Factory.StartNew(() => TransactionProcessor(), cts.Token, TaskCreationOptions.LongRunning, scheduler);
                 
                    logger.Info("CreditHandler RunTransactions Task started");
                }

                if (lastBatchClosureTask == null || !validTaskStates.Contains(lastBatchClosureTask.Status))
                {
                    if (lastBatchClosureTask != null)
                    {
                        logger.Warn("CreditHandler CloseBatch Task is not running, Status:" + (lastProcessingTask == null ? "NULL" : lastBatchClosureTask.Status.ToString()) + ", Restarting Task...");
                    }
                    
                    lastBatchClosureTask = Task.Factory.StartNew(() => BatchProcessor(), cts.Token, TaskCreationOptions.LongRunning, scheduler);

                    logger.Info("CreditHandler RunTransactions Task started");
                }

                //Wait thirty seconds before doing another round of task checking.
                cts.Token.WaitHandle.WaitOne(new TimeSpan(0, 0, 30));
            }
        }
        
        /// <summary>
        /// A long-running loop that closes ready-to-be batched transactions on a regular basis.
        /// </summary>
        void BatchProcessor()
        {
            // Every 10 minutes, sends all open-authorized transactions in the working list to the
            // client for batching. Each round also reports the last offline pending count while it
            // is above zero.
            List<TransactionData> ctsCloseBatches = new List<TransactionData>();
            while (!cts.IsCancellationRequested)
            {

                try
                {

                    // Only transactions with the OPENAUTH status are batched. The batch loop does
                    // not change their status here.
                    ctsCloseBatches = transactions.Where(x => x != null && x.Status == CreditHandlerTransactionStatus.OPENAUTH).ToList();
                    if (ctsCloseBatches.Any())
                    {
                        Client.BatchTransactions(ctsCloseBatches);
                        logger.Info(string.Format("CreditHandler - BatchProcesses - Processed {0} batches", ctsCloseBatches.Count()));
                                               
                    }

                    if (pendingProcessingCount > 0)
                    {
                        PendingOfflineTransactions?.Invoke(this, string.Format("There are {0} offline transactions pending", pendingProcessingCount));
                    }
                    
                    // The wait sits inside the try block. When an exception occurs, the catch logs
                    // it and the loop tries again without the 10-minute pause.
                    cts.Token.WaitHandle.WaitOne(TimeSpan.FromMinutes(10));
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Close Batches - An unhandled exception has occurred");
                }
            }
        }

        /// <summary>
        /// A long-running loop that processes the transactions that are ready for processing.
        /// </summary>
        public void TransactionProcessor()
        {
            List<TransactionData> pendingTrans = new List<TransactionData>();
            List<CreditHandlerTransactionStatus> completedStatuses = new List<CreditHandlerTransactionStatus>() { CreditHandlerTransactionStatus.FAILURE, CreditHandlerTransactionStatus.SUCCESS };

            while (!cts.IsCancellationRequested)
            {
                // Lock shared with SubmitTransaction, so pushes from callers and pops here do not
                // overlap on the stack.
                lock (inboundTransactions)
                {
                    if (inboundTransactions.Count() > 0)
                    {
                        // Stack order means the most recent submission enters the list first.
                        // GetPendingTransactions sorts by transaction date again, so this order
                        // does not decide processing order.
                        transactions.Add(inboundTransactions.Pop());
                    }
                }

                if (transactions.Any())
                {
                    // SUCCESS and FAILURE are the only end states. Anything else, including
                    // OPENAUTH waiting for batching, stays in the working list.
                    var removeTrans = transactions.Where(x => x != null && completedStatuses.Contains(x.Status)).ToList();
                    if (removeTrans.Any())
                    {
                        logger.Info(string.Format("{0} - TransactionProcessor - There are {1} finished transactions that are being removed", SERVICE_NAME, removeTrans.Count()));
                        removeTrans.ForEach(x => logger.Info(string.Format("{0} - Transaction Id: {1} Type: {2}", SERVICE_NAME, x.Id, x.TransactionType.ToString())));

                        //update the stored offline balance from the latest transaction status info.
                        if (configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINESALES, false))
                            removeTrans.ForEach(x => UpdateOfflineBalance(x));

                        // A failure event is raised for each failed transaction as it leaves the
                        // list. The message includes the attempt count, the offline flag, the
                        // payment type, the account and the stored result.
                        removeTrans.Where(x => x.Status == CreditHandlerTransactionStatus.FAILURE).ToList().ForEach(x => TransactionFailure?.Invoke(this, string.Format("Transaction ID: {0} {1} Failed, Attempts: {2}, Offline: {3}, PaymentType: {4}, AccountId: {5}, Insufficient Funds: {6}, Detail: {7}", x.Id, x.TransactionType.ToString(), x.NumberOfAttempts, x.Offline ? "Yes" : "No", x.TransactionMethod.ToString(), x.StoredValueInfo?.AccountId, x.InsufficientFunds ? "Yes" : "No", x.TransactionResult)));
                        removeTrans.ForEach(x => transactions.Remove(x));
                    }

                    pendingTrans = GetPendingTransactions();
                    if (pendingTrans.Any())
                    {
                        logger.Info(string.Format("{0} - TransactionProcessor - There are {1} submitted transactions that are pending processing", SERVICE_NAME, transactions.Count()));
                        // This count is refreshed when something is pending. Otherwise the
                        // previous value stays until no unfinished offline transactions remain.
                        pendingProcessingCount = pendingTrans.Where(x => x.Offline).Count();
                        pendingTrans.ForEach(x => logger.Info(string.Format("{0} - Transaction Id: {1} Type: {2}", SERVICE_NAME, x.Id, x.TransactionType.ToString())));
                        // The client is called synchronously one transaction at a time, so a slow
                        // call holds up the rest of the cycle and the next inbound pop.
                        pendingTrans.ForEach(x => Client.ProcessTransaction(x));
                    }
                    else if (!transactions.Any(x => x != null && x.Offline && !completedStatuses.Contains(x.Status)))
                    {
                        // Reset only when no unfinished offline transaction is left, so the batch
                        // loop stops reporting a pending count.
                        pendingProcessingCount = 0;
                    }
                }

                // The token's wait handle lets Stop wake this pause early.
                cts.Token.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(250));
            }
        }

        /// <summary>
        /// Submits a transaction to the service to be processed by TransactionProcessor()
        /// </summary>
        /// <param name="transaction">The transaction to submit to the credit handler service.</param>
        public void SubmitTransaction(TransactionData transaction)
        {
            // The transaction is marked SUBMITTED before saving, so the stored row and the queued
            // object agree. This is also the status GetPendingTransactions selects on.
            transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
            // The database upsert supplies the id. If the save throws, SaveToDB returns 0 and the
            // transaction is queued with id 0.
            transaction.Id = SaveToDB(transaction);
            lock (inboundTransactions)
            {
                inboundTransactions.Push(transaction);
            }
        }

        public bool IsBarcodePayment(string barcode)
        {
            // The barcode and capability checks below all pass straight to the current client.
            // They throw if no client has been set.
            return Client.IsBarcodePayment(barcode);
        }
        public bool HasBarcodePayment()
        {
            return Client.HasBarcodePayment();
        }
        public bool HasPromotionCodes()
        {
            return Client.HasPromotionCodes();
        }
        public bool HasFingerprint()
        {
            return Client.HasFingerprint();
        }
        public bool HasNFC()
        {
            return Client.HasNFC();
        }

        /// <summary>
        /// Sends Card Swipe data to the payment processor being used.
        /// </summary>
        /// <param name="cardData">The card swipe data to be sent.</param>
        public void GetCardDataType(CardData cardData)
        {
            // The name reads like a query, but nothing is returned. The client receives the card
            // data and handles it.
            Client.GetCardDataType(cardData);
        }

        /// <summary>
        /// Gets the number of pending transactions of the service (offline, queued, scheduled, etc).
        /// </summary>
        /// <returns>The number of pending transactions.</returns>
        public int GetPendingTransactionsCount()
        {
            if (Client is CastlesPay)
            {
                var castlesTerminal = deviceService.GetDevice<ICastlesTerminal>();
                return castlesTerminal.PendingTransactions;
            }

            var pendingTransactions = GetPendingTransactions();
            return pendingTransactions.Count;
        }

        /// <summary>
        /// Gets the collection of currently pending transactions for the service.
        /// </summary>
        /// <returns>The collection of currently pending transactions for the service.</returns>
        List<TransactionData> GetPendingTransactions()
        {
            List<TransactionData> pendingTrans = new List<TransactionData>();

            // A limit of 0 means unlimited attempts. Otherwise the default of 3000 allows attempts
            // up to and including 3000, because the check uses <=.
            var maxRetries = this.configurationService.GetValue(SettingNames.CREDITHANDLER_MAXNUMBEROFATTEMPTS, 3000);
            // The lifetime defaults to 30 days here, while InitTransactions defaults the same
            // setting to 0, so the two can behave differently when it is not configured.
            var maxAge = this.configurationService.GetValue(SettingNames.CREDITHANDLER_MAXLIFETIME, 30);
            var retryInterval = this.configurationService.GetValue(SettingNames.CREDITHANDLER_RETRYINTERVALSECONDS, 300);

            foreach (var transaction in transactions.Where(x => x.Status == CreditHandlerTransactionStatus.SUBMITTED).OrderBy(x => x.TransactionDate))
            {
                if (maxRetries == 0 || transaction.NumberOfAttempts <= maxRetries)
                {
                    if (maxAge > 0)
                    {
                        var oldesttime = DateTime.Now.AddDays(-maxAge);
                        if (transaction.TransactionDate < oldesttime)
                        {
                            logger.Error(string.Format("{0} - Transaction Id: {1} has exceeded MaxLifetime and is not eligible to be attempted again {2}", SERVICE_NAME, transaction.Id, transaction.Offline));
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            SaveToDB(transaction);
                            continue;
                        }
                    }
                    
                    if (!transaction.Offline)
                    {
                        // Online retries back off by one second per attempt already made. With 4
                        // attempts and a last attempt at 10:00:00, the transaction becomes
                        // eligible after 10:00:04.
                        if (transaction.LastAttempt.AddSeconds(transaction.NumberOfAttempts) < DateTime.Now)
                        {
                            pendingTrans.Add(transaction);
                        }
                    }
                    else //pending offline queue processing
                    {
                        if (transaction.Offline)
                        {
                            // The failure status is saved here, but the object is not removed
                            // until the next processor cycle. It matches neither the Reload branch
                            // nor the Credit branch below, so it is not added to the pending list.
                            if (transaction.TransactionType == TransactionType.Balance)
                            {
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                SaveToDB(transaction);
                                logger.Info("Credit Handler Service - Transaction Processor - Removing Offline Balance Inquiry");
                                //offline balance inquiries are no good because they are stale and don't take into account new transactions that require an updated balance down the line
                            }

                            // Offline transactions use a fixed interval, 300 seconds by default,
                            // instead of the per-attempt backoff.
                            if (transaction.LastAttempt.AddSeconds(retryInterval) < DateTime.Now)
                            {
                                if (transaction.TransactionType == TransactionType.Reload)
                                {
                                    pendingTrans.Add(transaction);
                                }
                                else if (transaction.TransactionType == TransactionType.Credit)
                                {
                                    if (!string.IsNullOrEmpty(transaction.GetStoredValueCardNumber()))
                                    {
                                        // An offline stored-value sale waits while any queued
                                        // reload for the same card still exists, except the reload
                                        // that points back to this sale's own id. Reloads are
                                        // therefore applied before purchases that depend on the
                                        // new balance.
                                        if (!transactions.Where(x => x.TransactionType == TransactionType.Reload && x.GetStoredValueCardNumber() == transaction.GetStoredValueCardNumber() && x.ReloadTransactionId != transaction.Id).ToList().Any())
                                        {
                                            logger.Warn(string.Format("{0} - Transaction Id: {1} - no pending reloads in queue, safe to add", SERVICE_NAME, transaction.Id));
                                            pendingTrans.Add(transaction);
                                        }
                                    }
                                    else
                                    {
                                        // Offline credits with no stored-value card are card
                                        // payments. They continue only if the client supports
                                        // offline card processing. Otherwise they fail at once.
                                        if (Client.HasOfflineCC())
                                        {
                                            logger.Info(string.Format("{0} - Transaction Id: {1} - offline credit card transaction processing is enabled, safe to add", SERVICE_NAME, transaction.Id));
                                            pendingTrans.Add(transaction);
                                        }
                                        else
                                        {
                                            logger.Info("Credit Handler Service - Transaction Processor - Removing Credit transaction marked as offline");
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                            SaveToDB(transaction);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            logger.Error(string.Format("{0} - Transaction Id: {1} is not eligible to be attempted again Offline: {2}", SERVICE_NAME, transaction.Id, transaction.Offline));
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            SaveToDB(transaction);
                        }
                    }
                }
                else
                {
                    logger.Error(string.Format("{0} - Transaction Id: {1} has exceeded max number of retries. (Num# {2} Max# {3})", SERVICE_NAME, transaction.Id, transaction.NumberOfAttempts, maxRetries));
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    SaveToDB(transaction);
                }
            }

            return pendingTrans;
        }

        /// <summary>
        /// Decides whether a transaction may be accepted while offline, and marks insufficient
        /// funds for stored-value sales. A stored-value sale is allowed even when its funds are
        /// short, so callers must check InsufficientFunds themselves. A balance of 10.00 against a
        /// total of 12.50 returns true with the flag set.
        /// </summary>
        public bool CanRunOffline(TransactionData transaction)
        {
            bool flag = false;
           
            // The flag is cleared first, so a value left from an earlier check does not carry
            // over.
            transaction.InsufficientFunds = false;

            bool offlineSVSales = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINESALES, false);
            bool offlineCCSales = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, false);

            // With no SVP card swipe, the stored-value rules apply. With one, the offline card
            // rules apply.
            if (!transaction.CardSwipes.Where(x => x.CardType == CardType.SVP).Any())
            {
                if ((transaction.TransactionType == TransactionType.Credit) && offlineSVSales)
                {
                    // This lookup can create and save a default-balance record for an unknown
                    // card.
                    var balance = GetOfflineBalance(transaction.GetStoredValueCardNumber());
                    if (balance == null || (balance.Amount < transaction.GetGrandTotal()))
                    {
                        transaction.InsufficientFunds = true;
                    }
                    flag = true;
                }
                else if (transaction.TransactionType == TransactionType.Reload && transaction.TransactionMethod == TransactionMethod.Cash)
                {
                    // Cash reloads are always allowed offline, with no configuration or client
                    // check.
                    flag = true;
                }
            }
            else
            {
                // Both the client's capability and the offline card setting must be on. Card-based
                // credits and bank-paid reloads are the only types allowed.
                if ((Client.HasOfflineCC()) && offlineCCSales)
                {
                    if (transaction.TransactionType == TransactionType.Credit)
                    {
                        flag = true;
                    }
                    else if (transaction.TransactionType == TransactionType.Reload && transaction.TransactionMethod == TransactionMethod.Bank)
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Gets the descriptive name of the kind of stored value card the service uses.
        /// </summary>
        /// <returns>The descriptive name of the kind of stored value card the service uses.</returns>
        public string GetStoredValueName()
        {
            return Client.StoredValueName;
        }

        /// <summary>
        /// Invokes the AuthorizationFailure event for the registered event listeners.
        /// </summary>
        /// <param name="errorMessage">The error message that is to be sent to the listeners.</param>
        /// <returns>The error message sent to the listeners.</returns>
        public string OnAuthorizationFailure(string errorMessage)
        {
            AuthorizationFailure?.Invoke(this, errorMessage);
            return errorMessage;
        }
        /// <summary>
        /// Invokes the ClientFailure event for the registered event listeners.
        /// </summary>
        /// <param name="errorMessage">The error message that is to be sent to the listeners.</param>
        /// <returns>The error message sent to the listeners.</returns>
        public string OnClientFailure(string errorMessage)
        {
            ClientFailure?.Invoke(this, errorMessage);
            return errorMessage;
        }

        /// <summary>
        /// Invokes the PendingOfflineTransactions event for the registered event listeners.
        /// </summary>
        /// <param name="pendingProcessingCount">The number of transactions to be processed.</param>
        /// <returns>The message including the number of pendingProcessingCount.</returns>
        public string OnPendingOfflineTransactions(int pendingProcessingCount)
        {
            string message = string.Format("There are {0} offline transactions pending", pendingProcessingCount);
            PendingOfflineTransactions?.Invoke(this, message);
            return message;
        }

        /// <summary>
        /// Invokes the TransactionReversed event for the registered event listeners.
        /// </summary>
        /// <param name="message">The message that is to be sent to the listeners.</param>
        public void ReverseTransaction(string message)
        {
            TransactionReversed?.Invoke(this, message);
        }

        /// <summary>
        /// Writes the transaction as a row and returns the id from the repository upsert, or 0 if
        /// anything throws. The sale and card swipes are stored as XML without a declaration, and
        /// the stored-value info as JSON.
        /// </summary>
        public int SaveToDB(TransactionData transaction)
        {
            var result = 0;
            try
            {
                StringWriter sw = new StringWriter();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                using (var writer = XmlWriter.Create(sw, settings))
                {
                    xs.Serialize(writer, transaction.Sale);
                }

                string sale = sw.ToString();
                // An empty string, not JSON null, is stored when there is no stored-value info.
                string storedValueInfo = string.Empty;

                if (transaction.StoredValueInfo != null)
                {
                    storedValueInfo = JsonConvert.SerializeObject(transaction.StoredValueInfo);
                }

                sw = new StringWriter();
                using (var writer = XmlWriter.Create(sw, settings))
                {
                    xcs.Serialize(writer, transaction.CardSwipes.ToList());
                }
                string cardData = sw.ToString();
                string barcodeData = transaction.Barcode;
                string tokenData = transaction.Token;

                // When the status is SUCCESS, FAILURE or CLOSEBATCH, the row keeps an empty card
                // list, and any barcode or token is replaced with a fixed placeholder. Only the
                // saved copies change, and the in-memory transaction keeps its values.
                if (new List<CreditHandlerTransactionStatus>() { CreditHandlerTransactionStatus.SUCCESS, CreditHandlerTransactionStatus.FAILURE, CreditHandlerTransactionStatus.CLOSEBATCH }.Contains(transaction.Status))
                {
                    sw = new StringWriter();
                    using (var writer = XmlWriter.Create(sw, settings))
                    {
                        xcs.Serialize(writer, new List<CardData>());
                    }
                    cardData = sw.ToString();
                    if (!string.IsNullOrEmpty(barcodeData))
                    {
                        barcodeData = "***REDACTED***";
                    }
                    if (!string.IsNullOrEmpty(tokenData))
                    {
                        tokenData = "***REDACTED***";
                    }
                    //we don't need to hold onto the raw request with card data anymore.  Kill it dead.

                }

                var transactionData = new Transaction()
                {
                    Id = transaction.Id,
                    TransactionId = transaction.TransactionId,
                    TransactionId2 = transaction.TransactionId2,
                    NumberOfAttempts = transaction.NumberOfAttempts,
                    ReloadAmount = transaction.ReloadAmount,
                    ReloadTransactionId = transaction.ReloadTransactionId,
                    TransactionDate = transaction.TransactionDate,
                    TransactionMethod = transaction.TransactionMethod.ToString(),
                    TransactionType = transaction.TransactionType.ToString(),
                    Status = transaction.Status.ToString(),
                    SaleData = sale,
                    CardSwipeData = cardData,
                    StoredValueInfo = storedValueInfo,
                    Barcode = barcodeData,
                    Token = tokenData,
                    TransactionData = transaction.TransactionRequest,
                    TransactionResult = transaction.TransactionResult,
                    Offline = transaction.Offline,
                    InsufficientFunds = transaction.InsufficientFunds,
                    LastAttempt = transaction.LastAttempt
                };

                result = repository.UpsertTransaction(transactionData);
            }
            catch (Exception e)
            {
                logger.Error(e, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
            return result;
        }

        /// <summary>
        /// Records the start of an attempt. The PROCESSING status keeps GetPendingTransactions from
        /// picking the transaction again, and the new attempt count and timestamp drive the next
        /// backoff.
        /// </summary>
        public void NewAttempt(TransactionData transaction)
        {
            transaction.Status = CreditHandlerTransactionStatus.PROCESSING;
            transaction.NumberOfAttempts++;
            transaction.LastAttempt = DateTime.Now;
            SaveToDB(transaction);
        }

        /// <summary>
        /// Copies the transaction id and badge number onto the sale before saving it, so the saved
        /// sale points to the processed transaction. A transaction without a sale is only logged.
        /// </summary>
        public void SaveSalesToDB(TransactionData transaction)
        {
            try
            {
                if (transaction.Sale != null)
                {
                    if (transaction.Sale.TransactionId != transaction.TransactionId)
                    {
                        transaction.Sale.TransactionId = transaction.TransactionId;
                    }
                    if(transaction.BadgeNum != null)
                    {
                        transaction.Sale.BadgeNum = transaction.BadgeNum;
                    }
                    repository.UpsertSale(transaction.Sale);
                    logger.Info(string.Format("SaveSalesToDB - SaleID#: {0} TransID#: {1} saved to DB", transaction.Sale.Id, transaction.TransactionId));
                }
                else
                {
                    logger.Warn("SaveSalesToDB - TransID#: " + transaction.TransactionId + " does not have a Sales record entered to save");
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "SaveSalesToDB - An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Saves a reload record. Any method other than Cash is recorded as a credit card payment.
        /// </summary>
        public void SaveReloadToDB(TransactionData transaction)
        {
            try
            {
                var reload = new Reload()
                {
                    TransactionId = transaction.TransactionId,
                    TransactionDate = transaction.TransactionDate,
                    ReloadAmount = transaction.ReloadAmount,
                    PaymentTypeId = transaction.TransactionMethod == TransactionMethod.Cash ? PaymentTypes.Cash : PaymentTypes.CreditCard
                };

                // Only card-paid reloads linked to a payment transaction look that payment up.
                if (reload.PaymentTypeId == PaymentTypes.CreditCard && transaction.ReloadTransactionId != 0)
                {
                    var paymentTransaction = repository.GetReloadTransaction(transaction.ReloadTransactionId);
                    if (paymentTransaction != null)
                    {

                        // Falls back to the payment's status text when it has no transaction id.
                        // That way the reference field always gets a value once the payment row
                        // exists.
                        reload.PaymentTransactionId = paymentTransaction.TransactionId == null ? paymentTransaction.Status.ToString() : paymentTransaction.TransactionId;
                    }
                }
                repository.UpsertReload(reload);
                logger.Info("SaveReloadToDB - SaleID#: " + transaction.TransactionId + " TransID#: " + transaction.TransactionId + " saved to DB");
            }
            catch (Exception e)
            {
                logger.Error(e, "SaveReloadToDB - An unhandled exception has occurred");
            }
        }
    }
}
