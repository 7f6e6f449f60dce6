/*
 * Dispatches each transaction by type. Stored-value charges, balance lookups, reloads and batch
 * entries go to a SOAP gateway through the ec2PortTypeClient proxy, while plain credit sales are
 * handed to the injected heartland handler. Every gateway operation first reloads the endpoint,
 * credentials and serial number from configuration into the cp fields through
 * GetElbenexCredentials, calls cpClient, appends the response XML to TransactionResult and records
 * the outcome through creditHandlerService. A card-funded reload first creates and submits a child
 * credit sale, and sends the stored-value top-up only once that child reports SUCCESS. A
 * background task started by the constructor polls the gateway for updates once a day and persists
 * any new password it returns.
 */
using DataModel;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler.EPortConnect;
using Service.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Service.CreditHandler
{
    /// <summary>
    /// This class routes stored-value charges, balance lookups and reloads to the ELBENEX ePort
    /// Connect service, and it hands ordinary credit card sales to heartland.
    /// </summary>
    public class MoreHeartland : ICreditHandlerClient
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private Service.Configuration.IConfigurationService configurationService;

        #region ELBENEX Constants

        /// <summary>
        /// Entry-type code for card charges; chargePlain receives ENTRY_TYPE_SWIPE for both swipe
        /// and contactless stored-value sales.
        /// </summary>
        private const string ENTRY_TYPE_SWIPE = "S";
        private const string ENTRY_TYPE_CONTACTLESS = "C";
        private const string ENTRY_TYPE_TOKEN = "K";
        private const string ENTRY_TYPE_MANUAL = "N";

        /// <summary>
        /// Result code passed as TRAN_RESULT_SUCCESS to getCardInfoPlain, chargePlain and batch.
        /// </summary>
        private const string TRAN_RESULT_SUCCESS = "S";
        private const string TRAN_RESULT_CANCELLED = "C";

        private const string MAGTEK_SERIAL_NUMBER_PREFIX = "K3MT";
        private const string IDTECH_SERIAL_NUMBER_PREFIX = "K3IDT";
        private const string INGENICO_SERIAL_NUMBER_PREFIX = "K3IG";

        /// <summary>
        /// Attribute string sent as the last argument of getCardInfoPlain, chargePlain and
        /// replenishCash, so each of those calls is marked offline=false.
        /// </summary>
        private const string TRAN_ATTR_OFFLINE_FALSE = "offline=false";
        private const string TRAN_ATTR_OFFLINE_TRUE = "offline=true";

        /// <summary>
        /// Starts empty and is read only by the startup log line in ProcessUpdates, where it is
        /// joined to the reader's serial number.
        /// </summary>
        private string serialNumberPrefix = string.Empty;
        private string serialNumber;

        /// <summary>
        /// Cast to CardReaderType only to build the TransactionRequest text in GetAccountInfo and
        /// SendReload; it is not passed to any gateway call.
        /// </summary>
        private int ReaderType;

        #endregion ELBENEX Constants

        #region CARDSWIPE_PROXIMITY fields

        /// <summary>
        /// Proximity terminal settings, refreshed from configuration on each
        /// GetElbenexCredentials("PROXIMITY") call. cpSerialNumberPrefix holds the same value as
        /// cpSerialNumber and is what every gateway call receives as the terminal serial.
        /// </summary>
        private string cpSerialNumber;
        private string cpSerialNumberPrefix;
        private string cpPassword;
        private string cpUsername;

        #endregion CARDSWIPE_PROXIMITY fields

        #region ECOMMERCE fields

        /// <summary>
        /// Ecommerce settings, filled by GetElbenexCredentials when it is given any terminal type
        /// other than "PROXIMITY"; the gateway calls in this class all use the cp fields instead.
        /// </summary>
        private string eSerialNumber;
        private string ePassword;
        private string eUsername;

        #endregion ECOMMERCE fields

        /// <summary>
        /// Gateway proxies. Each GetElbenexCredentials call replaces the matching one with a newly
        /// built client, and cpClient is null when GetClient could not build one.
        /// </summary>
        private EPortConnect.ec2PortTypeClient cpClient;
        private EPortConnect.ec2PortTypeClient eClient;
        private IMagneticStripeReader msr;
        private ICreditHandlerService creditHandlerService;

        /// <summary>
        /// The default scheduler runs the polling task, and cts governs the ProcessUpdates loop and
        /// its waits. Cancelling the token ends a pending wait at once, not after the full day.
        /// </summary>
        private static TaskScheduler scheduler = TaskScheduler.Default;
        private CancellationTokenSource cts = new CancellationTokenSource();
        private Heartland heartland;

        /// <summary>
        /// Name of the stored-value program, read once from configuration in the constructor and
        /// not changed afterwards.
        /// </summary>
        public string StoredValueName { get; private set; }

        /// <summary>
        /// Stores the collaborators, reads StoredValueName, and then starts ProcessUpdates as a
        /// long-running task. The constructor therefore returns at once while polling continues in
        /// the background until cts is cancelled. The task starts last, so every field it reads is
        /// already assigned.
        /// </summary>
        public MoreHeartland(IMagneticStripeReader msr, ICreditHandlerService creditHandlerService, IConfigurationService configurationService, Heartland heartland)
        {
            this.msr = msr;
            this.creditHandlerService = creditHandlerService;
            this.configurationService = configurationService;
            this.heartland = heartland;
            StoredValueName = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_STOREDVALUENAME);

            Task.Factory.StartNew(() => ProcessUpdates(), cts.Token, TaskCreationOptions.LongRunning, scheduler);
        }

        #region ELBENEX Methods

        /// <summary>
        /// Builds a SOAP 1.2 client with MTOM encoding over HTTPS and no WS-Addressing headers for
        /// the proximity or ecommerce endpoint. URI, username, password and client certificate are
        /// read from configuration on each build, so a password saved by ProcessUpdates is used by
        /// the next build. An unknown terminal type returns null. If an exception is thrown after
        /// the client object exists, for example while loading the certificate, the catch logs it
        /// and that partly configured client is still returned.
        /// </summary>
        public EPortConnect.ec2PortTypeClient GetClient(ELBENEXTerminalType terminalType)
        {
            EPortConnect.ec2PortTypeClient client = null;

            try
            {
                // Both size limits are raised to int.MaxValue so that large gateway responses are
                // not rejected by the default transport quota.
                HttpsTransportBindingElement transport = new HttpsTransportBindingElement()
                {
                    MaxBufferSize = int.MaxValue,
                    MaxReceivedMessageSize = int.MaxValue
                };
                MtomMessageEncodingBindingElement message = new MtomMessageEncodingBindingElement()
                {
                    MessageVersion = MessageVersion.CreateVersion(EnvelopeVersion.Soap12, AddressingVersion.None)
                };
                // Element order matters in a CustomBinding: the encoder comes first and the
                // transport element must be last.
                CustomBinding binding = new CustomBinding(message, transport);

                // This sets TLS 1.2 for every connection in the process that uses
                // ServicePointManager defaults, not only for this client, and it is reapplied on
                // every build.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                switch (terminalType)
                {
                    case ELBENEXTerminalType.CARDSWIPE_PROXIMITY:
                        client = new EPortConnect.ec2PortTypeClient(binding, new EndpointAddress(configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_URI)));
                        client.ClientCredentials.UserName.UserName = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME);
                        client.ClientCredentials.UserName.Password = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD);
                        // The certificate is built from the UTF-8 bytes of the configured token
                        // text, so that setting must hold certificate data that X509Certificate2
                        // accepts as raw bytes. A parse failure throws into the catch below.
                        client.ClientCredentials.ClientCertificate.Certificate = new X509Certificate2(Encoding.UTF8.GetBytes(configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_TOKEN)));
                        break;

                    case ELBENEXTerminalType.ECOMMERCE:
                        client = new EPortConnect.ec2PortTypeClient(binding, new EndpointAddress(configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_URI)));
                        client.ClientCredentials.UserName.UserName = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_USERNAME);
                        client.ClientCredentials.UserName.Password = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_PASSWORD);
                        client.ClientCredentials.ClientCertificate.Certificate = new X509Certificate2(Encoding.UTF8.GetBytes(configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_TOKEN)));
                        break;

                    // Leaves client null, so the later cpClient?. calls produce a null response.
                    default:
                        logger.Error("Unknown ELBENEX terminal type");
                        break;
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred while Creating ELBENEX client");
            }

            return client;
        }

        /// <summary>
        /// Polls the gateway for terminal updates. After a one-second start delay it loops until
        /// cts is cancelled. Each pass refreshes the proximity credentials, calls processUpdates,
        /// persists any new password and then waits one day. An exception is logged for that pass
        /// and does not end the loop, so a failed pass is simply repeated a day later.
        /// </summary>
        public void ProcessUpdates()
        {
            // TimeSpan(0, 0, 1) is one second. Waiting on the token's wait handle, rather than
            // sleeping, lets cancellation cut the delay short.
            cts.Token.WaitHandle.WaitOne(new TimeSpan(0, 0, 1));

            // msr.GetSerialNumber is called only to build this log line.
            logger.Info("CreditHandlerClient ELBENEX starting up Setting Up " + serialNumberPrefix + msr.GetSerialNumber());

            while (!cts.IsCancellationRequested)
            {
                try
                {
                    // Credentials are read again on every pass, so the password saved at the end
                    // of the previous pass is the one sent now.
                    GetElbenexCredentials("PROXIMITY");

                    #region CARDSWIPE_PROXIMITY

                    // When a setting is missing, only an error is logged and the pass still ends
                    // with the one-day wait. Settings added later take effect on the next pass.
                    if (
                        !string.IsNullOrEmpty(cpUsername) &&
                        !string.IsNullOrEmpty(cpPassword) &&
                        !string.IsNullOrEmpty(cpSerialNumber)
                    )
                    {
                        // The serial number goes in the prefix argument. If GetClient returned
                        // null, this call throws a NullReferenceException that the catch below
                        // logs.
                        EPortConnect.EC2ProcessUpdatesResponse response = cpClient.processUpdates(cpUsername, cpPassword, cpSerialNumberPrefix, 0, 2, string.Empty, string.Empty, string.Empty);
                        // Only RES_NO_UPDATES counts as the quiet case. Every other return code is
                        // reported through OnAuthorizationFailure, and the text it returns is
                        // logged. New-password handling below runs in both cases.
                        if (response.returnCode != (int)ELBENEXReturnCodeType.RES_NO_UPDATES)
                        {
                            logger.Error(creditHandlerService.OnAuthorizationFailure($"Process Updates: Failure return code = {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}), message = {response.returnMessage}, terminal = {response.serialNumber}"));
                        }
                        else
                        {
                            logger.Info($"Process Updates: return code = {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}), message = {response.returnMessage}, terminal = {response.serialNumber}");
                        }

                        #region Username and Password Processing

                        // A new password from the gateway is persisted right away, because the
                        // next call to GetElbenexCredentials reads it back from configuration. The
                        // username is not changed here.
                        if (!string.IsNullOrEmpty(response.newPassword))
                        {
                            // This is basically stating that response.newPassword is not null or empty, so this is redundent, but I want to be explicit to sonarcloud/analyzer
                            logger.Info($"ELBENEX ProcessUpdates New Username/Password Detected on CARDSWIPE_PROXIMITY:{cpSerialNumber} - updating config");

                            if (!string.IsNullOrEmpty(response.newPassword))
                            {
                                configurationService.SaveToDB(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD, response.newPassword, true, false);
                            }
                        }

                        #endregion Username and Password Processing
                    }
                    else
                    {
                        logger.Error("Missing required fields in ELBENEX CARDSWIPE_PROXIMITY for ProcessUpdates");
                    }

                    #endregion CARDSWIPE_PROXIMITY
                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception occurred in ELBENEX CARDSWIPE_PROXIMITY ProcessUpdates");
                }

                // TimeSpan(1, 0, 0, 0) is one day, so updates are checked daily. Cancellation ends
                // the wait early, and the while condition then stops the loop.
                cts.Token.WaitHandle.WaitOne(new TimeSpan(1, 0, 0, 0));
            }
        }

        /// <summary>
        /// Refreshes one terminal's client and settings from configuration. "PROXIMITY" fills the
        /// cp fields, and any other string, including null, falls to default and fills the e
        /// fields. Each call builds a new proxy, so configuration changes apply to the very next
        /// gateway call without a restart.
        /// </summary>
        private void GetElbenexCredentials(string TerminalType)
        {
            switch (TerminalType)
            {
                case "PROXIMITY":
                    cpClient = GetClient(ELBENEXTerminalType.CARDSWIPE_PROXIMITY);
                    cpSerialNumber = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_SERIALNUMBER);
                    cpUsername = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME);
                    cpPassword = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD);
                    // The proximity serial is used unchanged as the prefix argument in every
                    // gateway call, so cpSerialNumberPrefix and cpSerialNumber hold the same value
                    // after this line.
                    cpSerialNumberPrefix = cpSerialNumber;
                    break;

                default:
                    eClient = GetClient(ELBENEXTerminalType.ECOMMERCE);
                    eUsername = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_USERNAME);
                    ePassword = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_PASSWORD);
                    eSerialNumber = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_SERIALNUMBER);
                    break;
            }
        }

        /// <summary>
        /// getCardInfoEncrypted - Execute GetCardInfo method on ELBENEX webservice
        /// </summary>
        /// <param name="transaction"></param>
        public void GetAccountInfo(TransactionData transaction)
        {
            try
            {
                // The first stored-value swipe is taken even when a credit card swipe comes before
                // it in the list.
                CardData storedValueCard = transaction.CardSwipes.Where(cd => cd.CardType == CardType.STORED_VALUE).FirstOrDefault();
                string token = transaction.Token;
                // Example: with no stored-value swipe and Token "abc", the address is "abc". With
                // both missing, the transaction fails without any gateway call.
                if (storedValueCard != null || !string.IsNullOrEmpty(token))
                {
                    GetElbenexCredentials("PROXIMITY");
                    string address;
                    if (storedValueCard != null)
                    {
                        address = storedValueCard.Track2; // used by ELBENEX
                    }
                    else
                    {
                        address = token;
                    }

                    // TransactionRequest only records a text description for the stored
                    // transaction. The request actually sent is the getCardInfoPlain call on the
                    // next line.
                    transaction.TransactionRequest = string.Format($"EPortConnectService.getCardInfoEncrypted(Username, Password, {cpSerialNumberPrefix}, {((CardReaderType)ReaderType).ToString()}, {address.Length}, storedValueCard?.Track2, storedValueCard?.KeySerialNumber, TRAN_RESULT_SUCCESS, string.Empty);");
                    // The address is sent in plain form with the success result code and
                    // offline=false. A null cpClient yields a null response, and reading
                    // returnCode below then throws into the catch, so the transaction is not
                    // saved.
                    EPortConnect.EC2CardInfo response = cpClient?.getCardInfoPlain(cpUsername, cpPassword, cpSerialNumberPrefix, address, TRAN_RESULT_SUCCESS, TRAN_ATTR_OFFLINE_FALSE);
                    // Responses are appended, not assigned, so TransactionResult keeps the XML of
                    // every call made for this transaction across attempts.
                    transaction.TransactionResult += response.ToXml();
                    if (response.returnCode != (int)ELBENEXReturnCodeType.RES_OK)
                    {
                        // Only RES_ERROR together with the exact message "Authentication failure"
                        // goes through OnAuthorizationFailure. Any other wording is logged as an
                        // ordinary failure; both set FAILURE.
                        if (response.returnCode == (int)ELBENEXReturnCodeType.RES_ERROR && response.returnMessage == "Authentication failure")
                        {
                            logger.Error(creditHandlerService.OnAuthorizationFailure($"GetAccountInfo getCardInfoEncrypted: {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}, terminal = {response.serialNumber}"));
                        }
                        else
                        {
                            logger.Error($"GetAccountInfo getCardInfoEncrypted: ReturnCode Failure = {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}), message = {response.returnMessage}, terminal = {response.serialNumber}");
                        }

                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    }
                    else
                    {
                        logger.Info($"GetAccountInfo getCardInfoEncrypted: ReturnCode Success = {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}), message = {response.returnMessage}, terminal = {response.serialNumber}");
                        // balanceAmount is converted with ToCurrency, and the gateway's attribute
                        // string is parsed into the Attributes dictionary.
                        AccountInfo account = new AccountInfo
                        {
                            AccountId = response.cardId.ToString(),
                            Balance = response.balanceAmount.ToCurrency(),
                            Attributes = response.attributes.ELBENEXAttributesToDictionary()
                        };

                        // consumerId is kept as an attribute because replenishCash needs it
                        // alongside AccountId. SendReload reads it back under this key.
                        account.Attributes.Add("consumerId", response.consumerId.ToString());
                        transaction.StoredValueInfo = account;
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    }
                }
                else
                {
                    logger.Error("ELBENEX GetCardInfo was passed an null card swipe");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                }

                // Runs after both the success and the failure branch above; the catch below does
                // not save.
                creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception e)
            {
                logger.Error(e, $"ELBENEX an unhandled exception has occurred while trying to GetCardInfo on Transaction:" + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Charges a stored-value card for the grand total through chargePlain. Only swipe and
        /// contactless methods are handled; any other method fails at once. The charge uses the
        /// first swipe of any type, or the token when there is no swipe. On success the balance
        /// comes from the adjustedBalanceAmount attribute and the sale lines are saved. On a retry
        /// response the method calls itself under the gateway's new id.
        /// </summary>
        public void StoredCardCreditSale(TransactionData transaction)
        {
            try
            {
                // Read once before the switch. A retry recurses and reads it again after
                // TransactionId has been replaced.
                long ELBENEXTransactionID = transaction.GetELBENEXTransactionID();
                logger.Info($"ELBENEX CreditSale: Transaction: {transaction.TransactionId} {transaction.TransactionMethod.ToString()} Attempt: {transaction.NumberOfAttempts}");

                switch (transaction.TransactionMethod)
                {
                    case TransactionMethod.CARD_SWIPE:
                    case TransactionMethod.CONTACTLESS:
                        {
                            GetElbenexCredentials("PROXIMITY");
                            // The grand total is converted by ToIntegerCurrency, because
                            // chargePlain takes the amount as a long.
                            long amount = transaction.GetGrandTotal().ToIntegerCurrency();
                            // FirstOrDefault takes the first swipe without filtering on CardType,
                            // unlike GetAccountInfo. When several swipes exist, their order
                            // decides which one is charged.
                            CardData cardData = transaction.CardSwipes.FirstOrDefault();

                            string track;

                            string token = transaction.Token;
                            if (cardData != null || !string.IsNullOrEmpty(token))
                            {
                                if (cardData != null)
                                {
                                    track = cardData.Track2.ToString();
                                }
                                else
                                {
                                    track = token;
                                }

                                // The password appears here only as the literal word password, so
                                // the real value is not written to the stored request text; the
                                // username is written.
                                transaction.TransactionRequest = string.Format($"EPortConnectService.chargePlain({cpUsername}, password, {cpSerialNumberPrefix}, {ELBENEXTransactionID}, {amount},track, ENTRY_TYPE_SWIPE, TRAN_RESULT_SUCCESS, string.Empty, TRAN_ATTR_OFFLINE_FALSE;");
                                EPortConnect.EC2AuthResponse response = cpClient?.chargePlain(cpUsername, cpPassword, cpSerialNumberPrefix, ELBENEXTransactionID, amount, track, TRAN_RESULT_SUCCESS, ENTRY_TYPE_SWIPE, string.Empty, TRAN_ATTR_OFFLINE_FALSE);
                                transaction.TransactionResult += response.ToXml();
                                if (response.returnCode != (int)ELBENEXReturnCodeType.RES_AUTHORIZED)
                                {
                                    // When the gateway asks for a retry with a new id, the
                                    // transaction takes that id and the stored-value charge is
                                    // repeated. No status is set or saved here for that branch.
                                    if (response.actionCode == (int)ELBENEXActionCodeType.TRUE && response.newTranId != 0)
                                    {
                                        // Example: newTranId 4711 sets TransactionId to "4711",
                                        // and the whole method runs again with fresh credentials
                                        // and a new charge. Each further retry response leads to
                                        // another nested call.
                                        logger.Info($"ELBENEX actionCode set to 1/TRUE - New transactionId detected, attempting retry using TransactionId: {response.newTranId}");
                                        transaction.TransactionId = response.newTranId.ToString();
                                        StoredCardCreditSale(transaction);
                                    }
                                    else if (response.returnCode == (int)ELBENEXReturnCodeType.RES_ERROR && response.returnMessage == "Authentication failure")
                                    {
                                        logger.Error(creditHandlerService.OnAuthorizationFailure($"CreditSale chargeEncrypted: {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}, terminal = {response.serialNumber}"));
                                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        creditHandlerService.SaveToDB(transaction);
                                    }
                                    else
                                    {
                                        logger.Error($"CreditSale chargeEncrypted: ReturnCode Failure {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}");
                                        // A declined charge replaces StoredValueInfo with a new
                                        // AccountInfo that holds only the cardId. Any balance or
                                        // attributes from an earlier lookup are dropped.
                                        transaction.StoredValueInfo = new AccountInfo() { AccountId = response.cardId.ToString() };
                                        // The phrase is searched in the accumulated
                                        // TransactionResult, so a matching message from any
                                        // earlier response for this transaction also sets
                                        // InsufficientFunds.
                                        if (transaction.TransactionResult.Contains("Please replenish your MORE card"))
                                        {
                                            transaction.InsufficientFunds = true;
                                        }

                                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        creditHandlerService.SaveToDB(transaction);
                                    }
                                }
                                else
                                {
                                    logger.Info($"CreditSale chargeEncrypted: ReturnCode Success = {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}, terminal = {response.serialNumber}");

                                    AccountInfo account = new AccountInfo { AccountId = response.cardId.ToString(), Attributes = response.attributes.ELBENEXAttributesToDictionary() };

                                    // TryGetValue overwrites the initial "0". When the attribute
                                    // is missing, Balance keeps its default. A non-numeric value
                                    // makes long.Parse throw into the catch before the status is
                                    // set, and nothing is saved.
                                    string adjustedBalance = "0";
                                    if (account.Attributes.TryGetValue("adjustedBalanceAmount", out adjustedBalance))
                                    {
                                        account.Balance = long.Parse(adjustedBalance).ToCurrency();
                                    }
                                    transaction.StoredValueInfo = account;
                                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                                    // Save sales only if not part of unit test
                                    if (!transaction.Sale.SaleItems.Where(x => x.ProductName.Contains("TestItem")).Any())
                                    {
                                        // Sale lines are written before the transaction record,
                                        // and are skipped when any item's ProductName contains
                                        // TestItem (case-sensitive).
                                        creditHandlerService.SaveSalesToDB(transaction);
                                    }

                                    creditHandlerService.SaveToDB(transaction);
                                }
                            }
                            else
                            {
                                logger.Error("ELBENEX CreditSale: Missing CardData - Failed");
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                creditHandlerService.SaveToDB(transaction);
                            }

                            return;
                        }
                    default:
                        {
                            logger.Error($"CreditSale - Failure - Unknown TransactionMethod {transaction.TransactionMethod}");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);

                            return;
                        }
                }
            }
            catch (Exception e)
            {
                // An exception is only logged; the status and the stored record stay as they were.
                logger.Error(e, $"ELBENEX an unhandled exception has occurred while trying to ChargeEncrypted on Transaction:" + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Tops up a stored-value card and needs a positive ReloadAmount. For a card-funded reload,
        /// the first call creates a child credit sale for the amount. SendReload sends the top-up
        /// only for cash, or once that child reports SUCCESS. While the child is pending, a
        /// PROCESSING parent moves to SUBMITTED, and a failed child fails the parent. SendReload
        /// may call this method again on a retry response; the existing ReloadTransaction then
        /// prevents a second child from being created.
        /// </summary>
        public void Reload(TransactionData transaction)
        {
            try
            {
                // A zero or negative amount fails immediately and is saved without any gateway
                // call.
                if (transaction.ReloadAmount > 0)
                {
                    #region Reload Credit Card Sale

                    // The child is created only once per parent. Later passes, including retries
                    // from SendReload, reuse the stored ReloadTransaction and only check its
                    // status.
                    if (transaction.ReloadTransaction == null)
                    {
                        // Without a credit card swipe no child is made and ReloadTransaction stays
                        // null, which the default branch below treats the same as a pending child.
                        if (transaction.CardSwipes.Where(x => x.CardType == CardType.CREDIT_CARD).Any())
                        {
                            // Every swipe is typed first, so the CREDIT_CARD filter below and the
                            // lookup in SendReload see current CardType values.
                            transaction.CardSwipes.ForEach(x => GetCardDataType(x));
                            // The child sale carries only the credit card swipes and charges
                            // exactly ReloadAmount as a single item, in its own record.
                            transaction.ReloadTransaction = new TransactionData
                            {
                                CardSwipes = transaction.CardSwipes.Where(x => x.CardType == CardType.CREDIT_CARD).ToList(),
                                Status = CreditHandlerTransactionStatus.SUBMITTED,
                                TransactionMethod = TransactionMethod.CARD_SWIPE,
                                Sale = new Sale
                                {
                                    TransactionDate = DateTime.Now,
                                    PaymentTypeId = PaymentTypes.CREDITCARD,
                                    GrandTotal = transaction.ReloadAmount,
                                    SaleItems = new List<SaleItem>
                                    {
                                        new SaleItem
                                        {
                                            Price = transaction.ReloadAmount,
                                            Quantity = 1,
                                            ProductName = $"Heartland - Stored Value Reload",
                                            ProductCode = "StoredValueReload"
                                        }
                                    }
                                },
                                TransactionType = TransactionType.CREDIT,
                                ReloadAmount = transaction.ReloadAmount,
                                Offline = false,
                            };
                            // The child is saved first to obtain its Id, which is linked on the
                            // parent as ReloadTransactionId before the child is submitted.
                            transaction.ReloadTransaction.Id = creditHandlerService.SaveToDB(transaction.ReloadTransaction);
                            transaction.ReloadTransactionId = transaction.ReloadTransaction.Id;
                            // The parent's Sale is replaced by the child's, so the parent now
                            // carries the single reload line as its sale.
                            transaction.Sale = transaction.ReloadTransaction.Sale;
                            // The child's status after this call decides the branch below. If it
                            // is already SUCCESS, the top-up is sent in this same pass.
                            creditHandlerService.SubmitTransaction(transaction.ReloadTransaction);
                        }
                    }

                    // Stays false unless the cash path or a successful child sets it.
                    bool sendReload = false;

                    // A GUID is assigned only when TransactionId2 is empty, so the value stays the
                    // same across repeated Reload calls for one transaction.
                    if (string.IsNullOrEmpty(transaction.TransactionId2))
                    {
                        transaction.TransactionId2 = Guid.NewGuid().ToString();
                    }

                    // A new external_reference_id GUID is made on every call, unlike
                    // TransactionId2. The DTO is built before the method switch and handed to
                    // SendReload.
                    UsConnect.ReloadDto reloadDto = new UsConnect.ReloadDto()
                    {
                        card_number = transaction.GetStoredValueCardNumber(),
                        external_reference_id = Guid.NewGuid().ToString(),
                        amount = transaction.ReloadAmount,
                        device_serial_number = configurationService.GetValue(SettingNames.NAME)
                    };

                    // Example: CASH with ReloadAmount 10 sets load_type "cash" and sends at once.
                    // CARD_SWIPE with a child in SUBMITTED and a parent in PROCESSING sets the
                    // parent to SUBMITTED and sends nothing.
                    switch (transaction.TransactionMethod)
                    {
                        case TransactionMethod.CASH:
                            reloadDto.load_type = "cash";
                            sendReload = true;
                            break;

                        default:
                            // This test is true when there is no child, as well as when the child
                            // is pending or succeeded, because a null ReloadTransaction gives a
                            // null status.
                            if (transaction.ReloadTransaction?.Status != CreditHandlerTransactionStatus.FAILURE)
                            {
                                reloadDto.load_type = "card";
                                if (transaction.ReloadTransaction?.Status == CreditHandlerTransactionStatus.SUCCESS)
                                {
                                    sendReload = true;
                                    logger.Info($"Heartland Reload: ID:{transaction.Id} Dependent Credit Card Transaction has been approved ID:{transaction.ReloadTransactionId} Amount:{transaction.ReloadTransaction.ReloadAmount:c}");
                                }
                                else if (transaction.ReloadTransaction?.Status == CreditHandlerTransactionStatus.FAILURE)
                                {
                                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                    transaction.TransactionResult += $"Heartland Reload Failure: Dependent CreditSale transaction ID:({transaction.ReloadTransaction.Id}) failure";
                                    creditHandlerService.SaveToDB(transaction);
                                }
                                else if (transaction.Status == CreditHandlerTransactionStatus.PROCESSING)
                                {
                                    // The parent now waits as SUBMITTED. ProcessTransaction would
                                    // make the same change afterwards, but saving here records it
                                    // immediately.
                                    transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
                                    creditHandlerService.SaveToDB(transaction);
                                }
                            }
                            else
                            {
                                // Reached only when the child exists with FAILURE status, so
                                // ReloadTransaction is non-null when its Id is read.
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                transaction.TransactionResult += $"Heartland Reload Failure: Dependent CreditSale transaction ID:({transaction.ReloadTransaction.Id}) failure";
                                creditHandlerService.SaveToDB(transaction);
                            }
                            break;
                    }

                    if (sendReload)
                    {
                        SendReload(transaction, reloadDto);
                    }

                    #endregion Reload Credit Card Sale
                }
                else
                {
                    logger.Error($"StoredValueLoad Error - No Reload Amount specified");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                // Exceptions, including those from creating or submitting the child sale, are only
                // logged; the parent's status is neither changed nor saved.
                logger.Error(e, $"StoredValueLoad Error - An unhandled exception has occurred while trying to reload a stored value card");
            }
        }

        /// <summary>
        /// Sends the top-up to the gateway through replenishCash for both card-funded and cash
        /// reloads, using StoredValueInfo's AccountId and consumerId parsed as int. The card path
        /// needs a credit card swipe and an existing consumerId attribute. The cash path can first
        /// fetch missing ids through the stored-value swipe. Success updates the balance and writes
        /// a reload record. A retry response replaces TransactionId and re-enters Reload.
        /// </summary>
        private void SendReload(TransactionData transaction, UsConnect.ReloadDto reloadCashCardDto)
        {
            try
            {
                long ELBENEXTransactionID = transaction.GetELBENEXTransactionID();
                logger.Info($"ELBENEX Reload - Transaction: {transaction.TransactionId} {transaction.TransactionMethod.ToString()} Attempt: {transaction.NumberOfAttempts}");
                GetElbenexCredentials("PROXIMITY");

                switch (transaction.TransactionMethod)
                {
                    case TransactionMethod.CARD_SWIPE:
                    case TransactionMethod.CONTACTLESS:
                        {
                            if (transaction.StoredValueInfo != null)
                            {
                                // The credit card swipe only gates this path. Its track data
                                // appears in the request text but is not passed to the call below.
                                CardData cardData = transaction.CardSwipes.Where(x => x.CardType == CardType.CREDIT_CARD).FirstOrDefault();
                                if (cardData != null)
                                {
                                    // cardDataType is used only as a label in the request text.
                                    string cardDataType = (cardData.Contactless ? "ENTRY_TYPE_CONTACTLESS" : "ENTRY_TYPE_SWIPE");
                                    transaction.TransactionRequest = string.Format($"EPortConnectService.replenishEncrypted(Username, Password, {cpSerialNumberPrefix}, {ELBENEXTransactionID}, {transaction.ReloadAmount.ToIntegerCurrency()}, {((CardReaderType)ReaderType).ToString()}, {cardData?.Track2.Length ?? 0}, cardData?.Track2, cardData?.KeySerialNumber, {cardDataType}, {transaction.StoredValueInfo.AccountId}, {transaction.StoredValueInfo.Attributes["consumerId"]}, string.Empty);");
                                    // AccountId and the consumerId attribute are parsed with
                                    // int.Parse, so a non-numeric value throws into the catch and
                                    // the transaction is not saved. The amount is ReloadAmount
                                    // converted by ToIntegerCurrency.
                                    EPortConnect.EC2ReplenishResponse response = cpClient?.replenishCash(cpUsername, cpPassword, cpSerialNumberPrefix, ELBENEXTransactionID, transaction.ReloadAmount.ToIntegerCurrency(), int.Parse(transaction.StoredValueInfo.AccountId), int.Parse(transaction.StoredValueInfo.Attributes["consumerId"]), TRAN_ATTR_OFFLINE_FALSE);
                                    transaction.TransactionResult += response.ToXml();
                                    if (response.returnCode != (int)ELBENEXReturnCodeType.RES_AUTHORIZED)
                                    {
                                        // A retry re-enters Reload rather than SendReload, so the
                                        // DTO is rebuilt and the child's status is checked again
                                        // before sending. When that nested call returns, the
                                        // SaveToDB below runs again for this transaction.
                                        if (response.actionCode == (int)ELBENEXActionCodeType.TRUE && response.newTranId != 0)
                                        {
                                            logger.Info($"ELBENEX Reload - ActionCode set to 1/TRUE - New transactionId detected, attempting retry using TransactionId: {response.newTranId}");
                                            transaction.TransactionId = response.newTranId.ToString();
                                            Reload(transaction);
                                        }
                                        else if (response.returnCode == (int)ELBENEXReturnCodeType.RES_ERROR && response.returnMessage == "Authentication failure")
                                        {
                                            logger.Error(creditHandlerService.OnAuthorizationFailure($"Reload replenishEncrypted: {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}, terminal = {response.serialNumber}"));
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        }
                                        else
                                        {
                                            logger.Error($"Reload replenishEncrypted: ReturnCode Failure {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}, terminal = {response.serialNumber}");
                                            // On a decline, AccountId is overwritten with the
                                            // cardId the gateway returned.
                                            transaction.StoredValueInfo.AccountId = response.cardId.ToString();
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        }
                                    }
                                    else
                                    {
                                        logger.Info($"Reload replenishEncrypted: ReturnCode Success {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}, terminal = {response.serialNumber}");
                                        transaction.StoredValueInfo.Balance = response.replenishBalanceAmount.ToCurrency();
                                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                                        // SaveReloadToDB runs only on success, and before the
                                        // general SaveToDB below, which runs after every response
                                        // branch.
                                        creditHandlerService.SaveReloadToDB(transaction);
                                    }

                                    creditHandlerService.SaveToDB(transaction);
                                }
                                else
                                {
                                    logger.Error("ELBENEX CC Reload - Unable to determine stored value type");
                                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                    creditHandlerService.SaveToDB(transaction);
                                }
                            }
                            else
                            {
                                logger.Error("ELBENEX CC Reload - Missing Stored Value Info - Failed");
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                creditHandlerService.SaveToDB(transaction);
                            }

                            return;
                        }
                    case TransactionMethod.CASH:
                        {
                            if (transaction.StoredValueInfo != null)
                            {
                                string consumerId = string.Empty;
                                // Because || short-circuits, TryGetValue runs only when AccountId
                                // is set. When AccountId is empty, consumerId stays string.Empty
                                // until the lookup fills it. A failed TryGetValue sets consumerId
                                // to null.
                                if (string.IsNullOrEmpty(transaction.StoredValueInfo.AccountId) || !transaction.StoredValueInfo.Attributes.TryGetValue("consumerId", out consumerId))
                                {
                                    logger.Warn($"ELBENEX Reload Cash - missing required AccountId/ConsumerId - attempting to retreive via call to ELBENEX");
                                    // Example: AccountId "123" with no consumerId attribute and a
                                    // stored-value swipe triggers getCardInfoPlain, and both ids
                                    // are replaced from the response. With no such swipe,
                                    // consumerId stays null and the check below fails the reload.
                                    CardData cardData = transaction.CardSwipes.Where(cd => cd.CardType == CardType.STORED_VALUE).FirstOrDefault();
                                    if (cardData != null)
                                    {
                                        EPortConnect.EC2CardInfo response = cpClient?.getCardInfoPlain(cpUsername, cpPassword, cpSerialNumberPrefix, cardData?.Track2, TRAN_RESULT_SUCCESS, TRAN_ATTR_OFFLINE_FALSE);
                                        transaction.StoredValueInfo.AccountId = response.cardId.ToString();
                                        // The ids are written back into StoredValueInfo, so a
                                        // later retry through Reload finds them and skips this
                                        // lookup.
                                        transaction.StoredValueInfo.Attributes["consumerId"] = consumerId = response.consumerId.ToString();
                                    }
                                    else
                                    {
                                        logger.Error($"ELBENEX Reload Cash - failed retreiving required AccountId/ConsumerId");
                                    }
                                }

                                if (!string.IsNullOrEmpty(transaction.StoredValueInfo.AccountId) && !string.IsNullOrEmpty(consumerId))
                                {
                                    transaction.TransactionRequest = string.Format($"EPortConnectService.replenishCash(Username, Password, {cpSerialNumberPrefix}, {ELBENEXTransactionID}, {transaction.ReloadAmount.ToIntegerCurrency()}, {transaction.StoredValueInfo.AccountId}, {consumerId}, string.Empty);");
                                    // The consumerId read from Attributes here holds the same
                                    // value as the local consumerId at this point.
                                    EPortConnect.EC2ReplenishResponse response = cpClient?.replenishCash(cpUsername, cpPassword, cpSerialNumberPrefix, ELBENEXTransactionID, transaction.ReloadAmount.ToIntegerCurrency(), int.Parse(transaction.StoredValueInfo.AccountId), int.Parse(transaction.StoredValueInfo.Attributes["consumerId"]), TRAN_ATTR_OFFLINE_FALSE);
                                    transaction.TransactionResult += response.ToXml();
                                    if (response.returnCode != (int)ELBENEXReturnCodeType.RES_AUTHORIZED)
                                    {
                                        if (response.actionCode == (int)ELBENEXActionCodeType.TRUE && response.newTranId != 0)
                                        {
                                            logger.Info($"ELBENEX actionCode set to 1/TRUE - New transactionId detected, attempting retry using TransactionId: {response.newTranId}");
                                            transaction.TransactionId = response.newTranId.ToString();
                                            Reload(transaction);
                                        }
                                        else if (response.returnCode == (int)ELBENEXReturnCodeType.RES_ERROR && response.returnMessage == "Authentication failure")
                                        {
                                            logger.Error(creditHandlerService.OnAuthorizationFailure($"Reload replenishEncrypted: {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}, terminal = {response.serialNumber}"));
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        }
                                        else if (response.returnCode == (int)ELBENEXReturnCodeType.RES_ERROR && response.returnMessage == "Temporary processing issue Please try again")
                                        {
                                            // This message only logs a warning and leaves the
                                            // status as it was. The SaveToDB below still saves the
                                            // response, and when reached through
                                            // ProcessTransaction, a status still at PROCESSING is
                                            // then marked SUBMITTED.
                                            logger.Warn($"ELBENEX Temporary processing issue. Please try again - TransactionId:{transaction.Id} ReloadAmount:{transaction.ReloadAmount}");
                                        }
                                        else
                                        {
                                            logger.Error($"Reload replenishCash: ReturnCode Failure = {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}, terminal = {response.serialNumber}");
                                            transaction.StoredValueInfo.AccountId = response.cardId.ToString();
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        }
                                    }
                                    else
                                    {
                                        logger.Info($"Reload replenishCash: ReturnCode Success = {response.returnCode.ToELBENEXReturnCodeType()}({response.returnCode}) {response.returnMessage}, terminal = {response.serialNumber}");
                                        transaction.StoredValueInfo.Balance = response.replenishBalanceAmount.ToCurrency();
                                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                                        creditHandlerService.SaveReloadToDB(transaction);
                                    }

                                    creditHandlerService.SaveToDB(transaction);
                                }
                                else
                                {
                                    logger.Error("ELBENEX Cash Reload - Unable to determine stored value type");
                                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                    creditHandlerService.SaveToDB(transaction);
                                }
                            }
                            else
                            {
                                logger.Error("ELBENEX Cash Reload - Missing Stored Value Info - Failed");
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                creditHandlerService.SaveToDB(transaction);
                            }

                            return;
                        }
                    default:
                        {
                            logger.Error($"ELBENEX Reload - Failure - Unknown TransactionMethod {transaction.TransactionMethod}");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);
                            return;
                        }
                }
            }
            catch (Exception e)
            {
                // Exceptions are only logged; the status and the stored record stay unchanged.
                logger.Error(e, $"ELBENEX an unhandled exception has occurred while trying to Reload account on Transaction:" + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Adds each transaction to the gateway batch with its grand total and gateway id, setting
        /// SUCCESS on RES_OK and FAILURE otherwise. Each item is handled and saved on its own, so a
        /// failure or exception does not stop the rest of the list. Credentials and client are
        /// rebuilt for every item, and an empty list does nothing.
        /// </summary>
        public void BatchTransactions(List<TransactionData> transactions)
        {
            foreach (TransactionData transaction in transactions)
            {
                try
                {
                    GetElbenexCredentials("PROXIMITY");

                    long amount = transaction.GetGrandTotal().ToIntegerCurrency();
                    long transactionID = transaction.GetELBENEXTransactionID();

                    // Logged before the call; the credentials appear only as the literal words
                    // Username and Password.
                    logger.Info($"EPortConnectService.EC2Response response = client?.batch(Username, Password, {cpSerialNumberPrefix}, {transactionID}, {amount}, TRAN_RESULT_SUCCESS, string.Empty, string.Empty)");
                    EPortConnect.EC2Response response = cpClient?.batch(cpUsername, cpPassword, cpSerialNumberPrefix, transactionID, amount, TRAN_RESULT_SUCCESS, string.Empty, string.Empty);

                    // Success here means RES_OK, whereas charges and replenishments test for
                    // RES_AUTHORIZED.
                    if (response.returnCode != (int)ELBENEXReturnCodeType.RES_OK)
                    {
                        logger.Error($"ELBENEX Batch: RES_FAILED - AddToBatch Failed");
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    }
                    else
                    {
                        logger.Info($"BatchResponse - {response.returnCode} {response.returnMessage}");
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    }

                    creditHandlerService.SaveToDB(transaction);
                }
                catch (Exception e)
                {
                    logger.Error(e, $"ELBENEX an unhandled exception has occurred while trying to BatchTransactions on Transaction:" + transaction.TransactionId);
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
        }

        #endregion ELBENEX Methods

        #region Public Send Transaction methods

        /// <summary>
        /// Entry point for one transaction. It records a new attempt, dispatches on
        /// TransactionType, and afterwards turns a status still left at PROCESSING into SUBMITTED
        /// and saves it. That final step covers handlers that return without reaching a result,
        /// such as a reload waiting on its child sale or a token call without StoredValueInfo.
        /// </summary>
        public void ProcessTransaction(TransactionData transaction)
        {
            creditHandlerService.NewAttempt(transaction);
            switch (transaction.TransactionType)
            {
                case TransactionType.CREDIT:
                    // Card types are assigned first, before the stored-value test decides the
                    // route.
                    transaction.CardSwipes.ForEach(x => GetCardDataType(x));
                    if (transaction.IsStoredValue())
                    {
                        StoredCardCreditSale(transaction);
                    }
                    else if (transaction.GetGrandTotal() > 0)
                    {
                        // A positive total that is not stored value goes to the heartland handler.
                        CreditSale(transaction);
                    }
                    else
                    {
                        // A zero or negative total skips every gateway. The id becomes the current
                        // Unix time in seconds, and the result is recorded as SUCCESS.
                        transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                        transaction.TransactionResult = $"SUCCESS - Zero amount transaction {transaction.TransactionId}";
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                        // Sale lines are saved only when no reload is involved; a zero-total
                        // credit sale that carries a reload amount saves only the transaction
                        // record.
                        if (transaction.ReloadAmount == 0)
                        {
                            creditHandlerService.SaveSalesToDB(transaction);
                        }

                        creditHandlerService.SaveToDB(transaction);
                    }
                    break;

                case TransactionType.ACCOUNT:
                    GetAccountInfo(transaction);
                    break;

                case TransactionType.RELOAD:
                    Reload(transaction);
                    break;

                case TransactionType.REGISTER_CARD:
                    RegisterToken(transaction);
                    break;

                case TransactionType.UNREGISTER_CARD:
                    UnregisterToken(transaction);
                    break;

                case TransactionType.CREDIT_REVERSAL:
                    CreditReversal(transaction);
                    break;

                default:
                    logger.Error("ELBENEX - TransactionType: " + transaction.TransactionType.ToString() + " is unknown");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                    break;
            }

            if (transaction.Status == CreditHandlerTransactionStatus.PROCESSING)
            {
                transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// This class sets no status for these sales. Whatever heartland.CreditSale leaves is what
        /// ProcessTransaction checks afterwards.
        /// </summary>
        public void CreditSale(TransactionData transaction)
        {
            heartland.CreditSale(transaction);
        }

        /// <summary>
        /// Marks a card as registered by copying the first swipe's Track2 into Token, with no
        /// gateway call. Without StoredValueInfo nothing changes. An empty CardSwipes list makes
        /// the index throw, and the catch sets FAILURE and saves.
        /// </summary>
        private void RegisterToken(TransactionData transaction)
        {
            try
            {
                if (transaction.StoredValueInfo != null)
                {
                    logger.Info($"USConnect Register Token: {transaction.Id} Success");
                    transaction.Token = transaction.CardSwipes[0].Track2;
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, $"USConnect an unhandled exception has occurred while trying to RegisterToken on Transaction:" + transaction.TransactionId);
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Succeeds only when StoredValueInfo and Token are both present, without a gateway call
        /// and leaving Token in place; otherwise nothing is changed here.
        /// </summary>
        private void UnregisterToken(TransactionData transaction)
        {
            try
            {
                if (transaction.StoredValueInfo != null && transaction.Token != null)
                {
                    logger.Info($"USConnect Unregister Token: {transaction.Id} Success");
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, $"USConnect an unhandled exception has occurred while trying to Unregister token on Transaction:" + transaction.TransactionId);
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Classifies a swipe by comparing six characters of Track2Masked with a fixed list. A
        /// match gives STORED_VALUE and anything else CREDIT_CARD. With an empty mask, CardType is
        /// left unchanged and an error is logged.
        /// </summary>
        public void GetCardDataType(CardData cardData)
        {
            List<string> storedValueIins = new List<string>() { "639621", "639600", "6396**" };
            try
            {
                // Checks the masked track as Track2 is wiped out already on CreditSale
                if (!string.IsNullOrEmpty(cardData.Track2Masked))
                {
                    // Skips the first character and takes up to six more. Example: "?6396210000"
                    // yields "639621" and matches. List.Contains compares whole strings exactly,
                    // so the entry with asterisks matches only those literal characters, and a
                    // mask shorter than seven characters cannot match.
                    if (storedValueIins.Contains(new string(cardData.Track2Masked.Substring(1).Take(6).ToArray())))
                    {
                        cardData.CardType = CardType.STORED_VALUE;
                    }
                    else
                    {
                        cardData.CardType = CardType.CREDIT_CARD;
                    }
                }
                else
                {
                    logger.Error("ELBENEX Attempt to get Card Type failed for Card Swipe - No valid payment information entered");
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred while deterimining Card Type");
            }
        }

        /// <summary>
        /// Reversals are not offered by this handler. Every call fails, with a TransactionResult
        /// that replaces rather than extends earlier results, and is saved.
        /// </summary>
        public void CreditReversal(TransactionData transaction)
        {
            logger.Error("MoreHeartland - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported");
            transaction.TransactionResult = "MoreHeartland - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported";
            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            creditHandlerService.SaveToDB(transaction);
        }

        #endregion Public Send Transaction methods

        #region Unused Methods

        /// <summary>
        /// Fixed capability answers for the interface. Barcode, promotion codes, offline credit and
        /// device-driven flows report false; fingerprint and NFC report true.
        /// </summary>
        public bool IsBarcodePayment(string barcode)
        {
            return false;
        }

        public bool HasBarcodePayment()
        {
            return false;
        }

        public bool HasPromotionCodes()
        {
            return false;
        }

        public bool HasFingerprint()
        {
            return true;
        }

        public bool HasOfflineCC()
        {
            return false;
        }

        public bool HasNFC()
        {
            return true;
        }

        public bool DeviceDriven()
        {
            return false;
        }

        #endregion Unused Methods

        /// <summary>
        /// Account management is reported as supported; ProcessTransaction routes the ACCOUNT,
        /// RELOAD and token transaction types.
        /// </summary>
        public bool HasAccountManagement()
        {
            return true;
        }
    }
}
