/*
 * Turns TransactionData records into SOAP calls against two configured service terminals: one for
 * card swipes and proximity reads, and one for e-commerce and token use. ProcessTransaction routes
 * each transaction by type to account lookup, sale, reload, token registration or token removal.
 * On their main paths the handlers record a request description, append the service reply to
 * TransactionResult, set a status and save through ICreditHandlerService. Before each service call
 * a handler runs GetElbenexCredentials, which builds a fresh WCF client and re-reads username,
 * password and serial number from configuration into shared fields. A background loop started by
 * the constructor calls processUpdates on both terminals every 24 hours and writes any changed
 * reader serial or new password back to configuration, where the next GetElbenexCredentials call
 * picks it up.
 */
using Newtonsoft.Json;
using Service.CreditHandler.EPortConnect;
using Service.Device;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Service.Configuration.Enums;
using System.Xml.Serialization;
using System.Threading;
using System.ServiceModel;
using Service.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Channels;
using System.Net;
using DataModel;

namespace Service.CreditHandler
{
    /// <summary>
    /// Both the background update loop and the transaction handlers overwrite the client,
    /// credential and serial fields through GetElbenexCredentials, with no locking in this class.
    /// Whichever call loaded them last decides what every user of those fields sees.
    /// </summary>
    public class ELBENEX : ICreditHandlerClient
    {
        // Logger 
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Shared by all instances. The default TaskScheduler runs the LongRunning update loop, and
        /// for LongRunning work the default scheduler normally creates a dedicated thread rather
        /// than using a pool thread.
        /// </summary>
        private static TaskScheduler scheduler = TaskScheduler.Default;

        /// <summary>
        /// Source of every URI, username, password, serial number and certificate setting used
        /// here. ProcessUpdates also writes changed serial numbers and returned passwords back into
        /// it.
        /// </summary>
        private IConfigurationService configurationService;
        /// <summary>
        /// Entry type codes sent to the service. CreditSale and Reload choose swipe or contactless
        /// per card, and the token code goes with token-based lookups and charges.
        /// </summary>
        private const string ENTRY_TYPE_SWIPE = "S";
        private const string ENTRY_TYPE_CONTACTLESS = "C";
        private const string ENTRY_TYPE_TOKEN = "K";
        private const string ENTRY_TYPE_MANUAL = "N";
        /// <summary>
        /// Result code passed as the tran-result argument of lookups, charges and batch calls.
        /// </summary>
        private const string TRAN_RESULT_SUCCESS = "S";
        private const string TRAN_RESULT_CANCELLED = "C";
        /// <summary>
        /// Prefixes placed in front of the stored serial number to form cpSerialNumberPrefix.
        /// GettingSerialNumber picks one according to the reader manufacturer.
        /// </summary>
        private const string MAGTEK_SERIAL_NUMBER_PREFIX = "K3MT";
        private const string IDTECH_SERIAL_NUMBER_PREFIX = "K3IDT";
        private const string INGENICO_SERIAL_NUMBER_PREFIX = "K3IG";
        /// <summary>
        /// Attribute strings sent as the last argument of charge calls to mark whether the sale was
        /// taken offline.
        /// </summary>
        private const string TRAN_ATTR_OFFLINE_FALSE = "offline=false";
        private const string TRAN_ATTR_OFFLINE_TRUE = "offline=true";
        /// <summary>
        /// Filled by GettingSerialNumber. It starts empty, so a reader with an unrecognized
        /// manufacturer produces a swipe-terminal identifier with no prefix.
        /// </summary>
        private string serialNumberPrefix = string.Empty;
        /// <summary>
        /// Serial number the reader last reported. ProcessUpdates compares it with the stored
        /// swipe-terminal serial and saves it when they differ. It stays null while no recognized
        /// manufacturer has been seen.
        /// </summary>
        private string serialNumber;
        /// <summary>
        /// Numeric reader code sent with encrypted calls and cast to CardReaderType only for the
        /// logged request text. It is 0 until a recognized manufacturer sets it.
        /// </summary>
        private int ReaderType;

        /// <summary>
        /// Cancelling this token ends the ProcessUpdates loop. It also cuts either wait short,
        /// because both waits block on the token's WaitHandle.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();

        // ELBENEX - CardSwipe variables
        private string cpSerialNumber;
        /// <summary>
        /// Stored swipe serial with the reader prefix in front, rebuilt by GetElbenexCredentials.
        /// This value, not cpSerialNumber, is the terminal identifier sent on swipe-terminal calls.
        /// </summary>
        private string cpSerialNumberPrefix;
        private string cpPassword;
        private string cpUsername;
        //ELBENEX - ECommerce variables
        private string eSerialNumber;
        /// <summary>
        /// E-commerce terminal credentials. Unlike the swipe terminal, its serial is sent exactly
        /// as stored, with no reader prefix.
        /// </summary>
        private string ePassword;
        private string eUsername;


        // ELBENEX web services Clients Creation**
        private EPortConnect.ec2PortTypeClient cpClient;
        private EPortConnect.ec2PortTypeClient eClient;
        /// <summary>
        /// Read once from configuration in the constructor; later configuration changes are not
        /// reloaded into it.
        /// </summary>
        public string StoredValueName { get; private set; }

        // Services
        private Service.Device.IMagneticStripeReader msr;
        /// <summary>
        /// Receives every status save, the sales and reload records, attempt counting and
        /// authorization-failure notices.
        /// </summary>
        private ICreditHandlerService creditHandlerService;

        // Constructor
        public ELBENEX(Service.Device.IMagneticStripeReader msr, ICreditHandlerService creditHandlerService, IConfigurationService configurationService)
        {
            // The reader must be assigned before GettingSerialNumber runs, because that method
            // queries it for manufacturer and serial. The background task starts last, after every
            // dependency is in place, and runs for the life of the object until cts is cancelled.
            this.msr = msr;
            this.creditHandlerService = creditHandlerService;
            this.configurationService = configurationService;
            GettingSerialNumber();
            logger.Info("CreditHandlerClient ELBENEX starting up Setting Up " + (serialNumberPrefix) + msr.GetSerialNumber());
            StoredValueName = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_STOREDVALUENAME);
            // The loop itself waits one second before its first pass, so the constructor returns
            // without waiting on any service call.
            Task.Factory.StartNew(() => ProcessUpdates(), cts.Token, TaskCreationOptions.LongRunning, scheduler);
        }
        /// <summary>
        /// Picks the serial source, prefix and reader code from the manufacturer string. The two
        /// recognized manufacturer strings read different getters, GetSerialNumber in one case and
        /// GetMfgSerialNumber in the other. Any other string matches no case and leaves all three
        /// fields unchanged. On the first call that means serialNumber stays null, the prefix stays
        /// empty and ReaderType stays 0.
        /// </summary>
        private void GettingSerialNumber()
        {
            switch (msr.GetManufacturer())
            {
                case "Magtek":
                    serialNumber = msr.GetSerialNumber();
                    serialNumberPrefix = MAGTEK_SERIAL_NUMBER_PREFIX;
                    ReaderType = 1;
                    break;
                case "Ingenico":
                    serialNumber = msr.GetMfgSerialNumber();
                    serialNumberPrefix = INGENICO_SERIAL_NUMBER_PREFIX;
                    ReaderType = 17;
                    break;
            }
        }
        /// <summary>
        /// Builds a new service client for the requested terminal type. It returns null when the
        /// type is unknown or when any step throws, such as a malformed URI or unreadable
        /// certificate. The exception is logged and swallowed, so callers get null rather than an
        /// exception.
        /// </summary>
        public EPortConnect.ec2PortTypeClient GetClient(ELBENEXTerminalType terminalType)
        {
            EPortConnect.ec2PortTypeClient client = null;
            try
            {
                // Both the buffer size and the maximum received message size are int.MaxValue
                // (2147483647), so the transport does not reject large replies.
                HttpsTransportBindingElement httpsTransport = new HttpsTransportBindingElement();
                httpsTransport.MaxBufferSize = int.MaxValue;
                httpsTransport.MaxReceivedMessageSize = 2147483647L;

                // Messages are MTOM-encoded SOAP 1.2 envelopes with AddressingVersion.None, so no
                // WS-Addressing headers are added. The encoder comes before the transport because
                // WCF requires the transport element to be last in a CustomBinding.
                MtomMessageEncodingBindingElement textBindingElement = new MtomMessageEncodingBindingElement { MessageVersion = MessageVersion.CreateVersion(EnvelopeVersion.Soap12, AddressingVersion.None) };
                CustomBinding bin = new CustomBinding(textBindingElement, httpsTransport);

                // SecurityProtocol is a static ServicePointManager setting, so this value applies
                // process-wide, not only to this client.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                switch (terminalType)
                {
                    case ELBENEXTerminalType.CARDSWIPE_PROXIMITY:
                        // Each terminal reads its own URI, username, password and certificate
                        // setting. The certificate is built from the UTF-8 bytes of the stored
                        // setting string, so that setting must hold data X509Certificate2 can
                        // parse. If it cannot, the constructor throws and the method returns null.
                        client = new EPortConnect.ec2PortTypeClient(bin, new EndpointAddress(configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_URI)));
                        client.ClientCredentials.UserName.UserName = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME);
                        client.ClientCredentials.UserName.Password = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD);
                        client.ClientCredentials.ClientCertificate.Certificate = new X509Certificate2(Encoding.UTF8.GetBytes(configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_TOKEN)));
                        break;
                    case ELBENEXTerminalType.ECOMMERCE:
                        client = new EPortConnect.ec2PortTypeClient(bin, new EndpointAddress(configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_URI)));
                        client.ClientCredentials.UserName.UserName = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_USERNAME);
                        client.ClientCredentials.UserName.Password = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_PASSWORD);
                        client.ClientCredentials.ClientCertificate.Certificate = new X509Certificate2(Encoding.UTF8.GetBytes(configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_TOKEN)));
                        break;
                    // An unknown terminal type is only logged; client stays null and is returned
                    // as such.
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

        // ELBENEX updates
        public void ProcessUpdates()
        {
            // Waiting on the token's WaitHandle instead of sleeping lets cancellation end the
            // delay at once. The while condition then stops the loop before any call is made.
            cts.Token.WaitHandle.WaitOne(new TimeSpan(0, 0, 1)); // wait 1 second before attempting ProcessUpdates

            // Each pass handles the swipe terminal and then the e-commerce terminal in separate
            // try blocks. An exception on one terminal is logged and neither skips the other
            // terminal nor ends the loop.
            while (!cts.IsCancellationRequested)
            {
                // CARDSWIPE_PROXIMITY Terminal
                try
                {
                    // Querying the reader on every pass lets a replaced reader update
                    // serialNumber, the prefix and ReaderType for all later calls.
                    GettingSerialNumber(); // Calling reader to check in real time serial number.
                    // Reloads the client, credentials and stored serial before the comparison
                    // below, so the check sees the configured value rather than one left over from
                    // an earlier pass.
                    GetElbenexCredentials("PROXIMITY");
                    // The serial number that the reader reports now wins over the stored one. The
                    // new value is saved to configuration, so later calls to GetElbenexCredentials
                    // read it back. An empty reader serial never overwrites the stored value.
                    if (!String.IsNullOrEmpty(serialNumber) && cpSerialNumber != serialNumber)
                    {
                        logger.Warn("ELBENEX CARDSWIPE_PROXIMITY S/N changed " + cpSerialNumber + "->" + serialNumber);
                        // The in-memory serial changes here, but cpSerialNumberPrefix still holds
                        // the value built from the old serial until the next GetElbenexCredentials
                        // call. The processUpdates call below therefore still uses the earlier
                        // identifier on this pass.
                        cpSerialNumber = serialNumber;
                        configurationService.SaveToDB(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_SERIALNUMBER, serialNumber, true, false);
                    }

                    // All three values must be non-empty or no call is made and only an error is
                    // logged. An empty username, password or serial in configuration therefore
                    // stops the daily update for this terminal without throwing.
                    if (!String.IsNullOrEmpty(cpUsername) && !String.IsNullOrEmpty(cpPassword) && !String.IsNullOrEmpty(cpSerialNumber))
                    {
                        // The identifier sent is the prefixed serial. Every return code other than
                        // OK_NO_UPDATE goes through OnAuthorizationFailure, and the string that
                        // method returns is what gets logged as an error.
                        EC2ProcessUpdatesResponse response = cpClient.processUpdates(cpUsername, cpPassword, cpSerialNumberPrefix, 0, 2, string.Empty, string.Empty, string.Empty);

                        if (response.returnCode != (int)ELBENEXReturnCodeType.OK_NO_UPDATE)
                        {
                            logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("Process Updates: Failure return code = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber)));
                        }
                        else
                        {
                            logger.Info(String.Format("Process Updates: return code = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber));
                        }
                        // A new password returned by the service is saved to configuration only.
                        // The fields in memory pick it up on the next GetElbenexCredentials call,
                        // which every operation makes before it calls the service.
                        if (!string.IsNullOrEmpty(response.newPassword))
                        {
                            logger.Info("ELBENEX ProcessUpdates New Username/Password Detected on CARDSWIPE_PROXIMITY:" + cpSerialNumber + " - updating config");
                            if (!string.IsNullOrEmpty(response.newPassword))
                            {
                                configurationService.SaveToDB(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD, response.newPassword, true, false);
                            }
                        }
                    }
                    else
                    {
                        logger.Error("Missing required fields in ELBENEX CARDSWIPE_PROXIMITY for ProcessUpdates");
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception occurred in ELBENEX CARDSWIPE_PROXIMITY ProcessUpdates");
                }

                // ECOMMERCE Terminal
                try
                {
                    // The e-commerce half follows the swipe half with three differences: it has no
                    // reader serial check, it sends eSerialNumber without a prefix, and it saves a
                    // returned password to the e-commerce password setting.
                    GetElbenexCredentials("ECOMMERCE");
                    if (!String.IsNullOrEmpty(eUsername) && !String.IsNullOrEmpty(ePassword) && !String.IsNullOrEmpty(eSerialNumber))
                    {
                        EC2ProcessUpdatesResponse response = eClient.processUpdates(eUsername, ePassword, eSerialNumber, 0, 2, string.Empty, string.Empty, string.Empty);

                        if (response.returnCode != (int)ELBENEXReturnCodeType.OK_NO_UPDATE)
                        {
                            logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("Process Updates: Failure return code = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber)));

                        }
                        else
                        {
                            logger.Info(String.Format("Process Updates: return code = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber));
                        }
                        if (!string.IsNullOrEmpty(response.newPassword))
                        {
                            logger.Info("ELBENEX ProcessUpdates New Username/Password Detected on ECOMMERCE:" + eSerialNumber + " - updating config");
                            if (!string.IsNullOrEmpty(response.newPassword))
                            {
                                configurationService.SaveToDB(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_PASSWORD, response.newPassword, true, false);
                            }
                        }
                    }
                    else
                    {
                        logger.Error("Missing required fields in ELBENEX ECOMMERCE for ProcessUpdates");
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception occurred in ELBENEX ECOMMERCE ProcessUpdates");
                }

                // After both terminals are handled the loop sleeps 24 hours, or less if the token
                // is cancelled, so a failed pass is not retried before the next pass.
                cts.Token.WaitHandle.WaitOne(new TimeSpan(1, 0, 0, 0)); // wait 24 hours before attempting again
            }
        }
        /// <summary>
        /// Loads a fresh client and the credentials for one terminal into the shared fields. The
        /// test is exact and case-sensitive: "PROXIMITY" selects the swipe terminal, and any other
        /// string, not only "ECOMMERCE", loads the e-commerce terminal. For the swipe terminal a
        /// prefix "K3MT" and stored serial "12345" give "K3MT12345"; with an unrecognized reader
        /// the prefix is empty and the identifier is just "12345".
        /// </summary>
        private void GetElbenexCredentials(string TerminalType)
        {
            if (TerminalType == "PROXIMITY")
            {
                cpClient = GetClient(ELBENEXTerminalType.CARDSWIPE_PROXIMITY);
                cpSerialNumber = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_SERIALNUMBER);
                cpUsername = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME);
                cpPassword = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD);
                // The prefix comes from the last GettingSerialNumber call, not from configuration,
                // so the reader state at that moment decides the identifier.
                cpSerialNumberPrefix = serialNumberPrefix + cpSerialNumber;
            }
            else
            {
                // Ecommerce
                eClient = GetClient(ELBENEXTerminalType.ECOMMERCE);
                eUsername = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_USERNAME);
                ePassword = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_PASSWORD);
                eSerialNumber = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_SERIALNUMBER);
            }
        }
        /// <summary>
        /// Looks up a stored-value account and its balance. A card swipe is looked up with
        /// encrypted track data on the swipe terminal, and a token is looked up in plain form on
        /// the e-commerce terminal. On success StoredValueInfo gets the service card id as
        /// AccountId and the returned attributes plus consumerId, which Reload later reads. Each
        /// branch saves the transaction; an exception that escapes is only logged.
        /// </summary>
        public void GetAccountInfo(TransactionData transaction)
        {
            try
            {
                // Logs the attempt count that NewAttempt maintains, so repeated attempts on one
                // transaction can be told apart in the log.
                logger.Info(string.Format("ELBENEX GetAccountInfo: Transaction: {0} Attempt: {1}", transaction.TransactionId, transaction.NumberOfAttempts));
                switch (transaction.TransactionMethod)
                {
                    case TransactionMethod.CARDSWIPE:
                        // Only a swipe already classified as STORED_VALUE, for example by
                        // GetCardDataType, is used. Credit swipes in the same list are ignored.
                        CardData storedValueCard = transaction.CardSwipes.Where(cd => cd.CardType == CardType.STORED_VALUE).FirstOrDefault();
                        if (storedValueCard != null)
                        {
                            GetElbenexCredentials("PROXIMITY");

                            // The request text leaves username, password, track data and key
                            // serial number as literal words. Only the terminal id, reader type
                            // and track length are filled in, so the stored request carries no
                            // credentials or card data.
                            transaction.TransactionRequest = String.Format(
                            "EPortConnectService.getCardInfoEncrypted(Username, Password, {0}, {1}, {2}, storedValueCard?.Track2, storedValueCard?.KeySerialNumber, TRAN_RESULT_SUCCESS, string.Empty);",
                                cpSerialNumberPrefix,
                                (CardReaderType)ReaderType,
                                (storedValueCard?.Track2.Length ?? 0)
                            );


                            // The encrypted Track2 is sent together with its length, its key
                            // serial number and the numeric reader code from GettingSerialNumber.
                            EC2CardInfo cardInfo = cpClient?.getCardInfoEncrypted(
                                cpUsername,
                                cpPassword,
                                cpSerialNumberPrefix,
                                ReaderType,
                                (storedValueCard?.Track2.Length ?? 0),
                                storedValueCard?.Track2,
                                storedValueCard?.KeySerialNumber,
                                TRAN_RESULT_SUCCESS,
                                string.Empty
                            );

                            // Replies are appended, not assigned, so TransactionResult keeps every
                            // earlier reply recorded for the same transaction.
                            transaction.TransactionResult += cardInfo.ToXml();
                            // Lookups treat OK as success, while sales and reloads compare against
                            // SUCCESS. A non-OK reply with INVALIDCARD and the exact message
                            // "Authentication failure" goes to OnAuthorizationFailure; every other
                            // failure is only logged.
                            if (cardInfo.returnCode != (int)ELBENEXReturnCodeType.OK)
                            {
                                if (cardInfo.returnCode == (int)ELBENEXReturnCodeType.INVALIDCARD && cardInfo.returnMessage == "Authentication failure")
                                {
                                    logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("GetAccountInfo getCardInfoEncrypted: {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)cardInfo.returnCode, cardInfo.returnCode, cardInfo.returnMessage, cardInfo.serialNumber)));
                                }
                                else
                                {
                                    logger.Error(String.Format("GetAccountInfo getCardInfoEncrypted: ReturnCode Failure = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)cardInfo.returnCode, cardInfo.returnCode, cardInfo.returnMessage, cardInfo.serialNumber));
                                }
                                // Any non-OK lookup sets FAILURE and leaves StoredValueInfo as it
                                // was.
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            }
                            else
                            {
                                logger.Info(String.Format("GetAccountInfo getCardInfoEncrypted: ReturnCode Success = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)cardInfo.returnCode, cardInfo.returnCode, cardInfo.returnMessage, cardInfo.serialNumber));
                                // balanceAmount is converted with ToCurrency and the attribute
                                // string with ELBENEXAttributesToDictionary. consumerId is added
                                // afterwards because the reply returns it as a separate field.
                                AccountInfo account = new AccountInfo()
                                {
                                    AccountId = cardInfo.cardId.ToString(),
                                    Balance = cardInfo.balanceAmount.ToCurrency(),
                                    Attributes = cardInfo.attributes.ELBENEXAttributesToDictionary()
                                };
                                account.Attributes.Add("consumerId", cardInfo.consumerId.ToString());
                                transaction.StoredValueInfo = account;
                                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                            }
                        }
                        else
                        {
                            // A swipe list with no stored-value card fails the lookup without
                            // calling the service.
                            logger.Error("ELBENEX GetCardInfo was passed an null card swipe");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;

                        }

                        // Saved once after the branch, whether the lookup succeeded, failed or
                        // found no stored-value card.
                        creditHandlerService.SaveToDB(transaction);
                        break;
                    // Token lookups use the e-commerce terminal, the same one RegisterToken uses
                    // to create tokens. The stored token string is parsed by ToELBENEXCardToken
                    // and sent as CardId and token joined by a pipe: CardId "42" and token "AB12"
                    // become "42|AB12".
                    case TransactionMethod.TOKEN:
                        if (transaction.Token != null)
                        {
                            var elbenexTokenJson = transaction.Token.ToELBENEXCardToken();
                            var elbenexTokenDataString = $"{elbenexTokenJson.CardId}|{elbenexTokenJson.Token}";
                            // NOTE: Using ECOMMERCE Terminal
                            GetElbenexCredentials("ECOMMERCE");

                            // The logged request shows the token identity, not the token value.
                            transaction.TransactionRequest = String.Format(
                            $"EPortConnectService.getCardInfoPlain(Username, Password, {eSerialNumber}, ID# {transaction.TokenIdentity}, ENTRY_TYPE_TOKEN, string.Empty");

                            EC2CardInfo tokenInquiry = eClient?.getCardInfoPlain(
                                eUsername,
                                ePassword,
                                eSerialNumber,
                                elbenexTokenDataString,
                                ENTRY_TYPE_TOKEN,
                                string.Empty);

                            // Reply handling matches the swipe lookup: the reply is appended, OK
                            // means success, and INVALIDCARD with "Authentication failure" is
                            // reported through OnAuthorizationFailure.
                            transaction.TransactionResult += tokenInquiry.ToXml();

                            if (tokenInquiry.returnCode != (int)ELBENEXReturnCodeType.OK)
                            {
                                if (tokenInquiry.returnCode == (int)ELBENEXReturnCodeType.INVALIDCARD && tokenInquiry.returnMessage == "Authentication failure")
                                {
                                    logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("GetAccountInfo getCardInfoPlain: {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)tokenInquiry.returnCode, tokenInquiry.returnCode, tokenInquiry.returnMessage, tokenInquiry.serialNumber)));
                                }
                                else
                                {
                                    logger.Error(String.Format("GetAccountInfo getCardInfoPlain: ReturnCode Failure = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)tokenInquiry.returnCode, tokenInquiry.returnCode, tokenInquiry.returnMessage, tokenInquiry.serialNumber));
                                }
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;

                            }
                            else
                            {
                                logger.Info(String.Format("GetAccountInfo getCardInfoPlain: ReturnCode Success = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)tokenInquiry.returnCode, tokenInquiry.returnCode, tokenInquiry.returnMessage, tokenInquiry.serialNumber));
                                AccountInfo account = new AccountInfo()
                                {
                                    AccountId = tokenInquiry.cardId.ToString(),
                                    Balance = tokenInquiry.balanceAmount.ToCurrency(),
                                    Attributes = tokenInquiry.attributes.ELBENEXAttributesToDictionary()
                                };
                                account.Attributes.Add("consumerId", tokenInquiry.consumerId.ToString());
                                transaction.StoredValueInfo = account;
                                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                            }
                        }
                        else
                        {
                            // A null token fails the lookup without a service call.
                            logger.Error($"ELBENEX GetCardInfo was passed an null transaction Token (ID:{transaction.TokenIdentity})");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        }
                        creditHandlerService.SaveToDB(transaction);

                        break;
                    // Methods other than CARDSWIPE and TOKEN, such as CASH, fail at once.
                    default:
                        logger.Error(String.Format("ELBENEX GetAccountInfo was passed an invalid TransactionMethod ({0})", transaction.TransactionMethod));
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                        break;
                }
            }
            catch (Exception e)
            {
                // The catch covers exceptions from the client, parsing and saving alike. It
                // neither sets a status nor saves, so the transaction keeps whatever status it had
                // when the exception occurred.
                logger.Error(e, $"ELBENEX an unhandled exception has occurred while trying to GetCardInfo on Transaction:{transaction.TransactionId}");
            }

        }
        /// <summary>
        /// Variant of GetAccountInfo for swipes that sends Track2 in plain form with the
        /// offline=false attribute and fills StoredValueInfo with customer contact fields. Besides
        /// the status it sets transaction.Message: one fixed marker on success and another when no
        /// stored-value swipe is present. The token branch matches GetAccountInfo and sets no
        /// Message.
        /// </summary>
        public void GetAccountInfoPlain(TransactionData transaction)
        {
            try
            {
                logger.Info(string.Format("ELBENEX GetAccountInfo: Transaction: {0} Attempt: {1}", transaction.TransactionId, transaction.NumberOfAttempts));
                switch (transaction.TransactionMethod)
                {
                    case TransactionMethod.CARDSWIPE:
                        CardData storedValueCard = transaction.CardSwipes.Where(cd => cd.CardType == CardType.STORED_VALUE).FirstOrDefault();
                        if (storedValueCard != null)
                        {
                            GetElbenexCredentials("PROXIMITY");

                            // Unlike the encrypted lookup, this request text includes the actual
                            // username value; the password and track data still appear only as
                            // words.
                            transaction.TransactionRequest = String.Format(
                            $"EPortConnectService.getCardInfoPlain({cpUsername}, password, {cpSerialNumberPrefix}, {(CardReaderType)ReaderType}, {(storedValueCard?.Track2.Length ?? 0)}, storedValueCard?.Track2, storedValueCard?.KeySerialNumber, TRAN_RESULT_SUCCESS, string.Empty);");
                            logger.Debug("ELBENEX_GetAccountInfoPlain_Request" + transaction.TransactionRequest);

                            // getCardInfoPlain takes the Track2 string itself, with no track
                            // length, reader code or key serial number.
                            EC2CardInfo cardInfo = cpClient?.getCardInfoPlain(
                                cpUsername,
                                cpPassword,
                                cpSerialNumberPrefix,
                                storedValueCard?.Track2,
                                TRAN_RESULT_SUCCESS,
                                TRAN_ATTR_OFFLINE_FALSE
                            );

                            logger.Debug($"ELBENEX_GetAccountInfoPlain_Response{cardInfo.returnCode} {cardInfo.returnMessage}");
                            transaction.TransactionResult += cardInfo.ToXml();
                            if (cardInfo.returnCode != (int)ELBENEXReturnCodeType.OK)
                            {
                                if (cardInfo.returnCode == (int)ELBENEXReturnCodeType.INVALIDCARD && cardInfo.returnMessage == "Authentication failure")
                                {
                                    logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("GetAccountInfo getCardInfoPlain: {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)cardInfo.returnCode, cardInfo.returnCode, cardInfo.returnMessage, cardInfo.serialNumber)));
                                }
                                else
                                {
                                    logger.Error(String.Format("GetAccountInfo getCardInfoPlain: ReturnCode Failure = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)cardInfo.returnCode, cardInfo.returnCode, cardInfo.returnMessage, cardInfo.serialNumber));
                                }
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            }
                            else
                            {
                                logger.Info(String.Format("GetAccountInfo getCardInfoPlain: ReturnCode Success = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)cardInfo.returnCode, cardInfo.returnCode, cardInfo.returnMessage, cardInfo.serialNumber));
                                AccountInfo account = new AccountInfo()
                                {
                                    AccountId = cardInfo.cardId.ToString(),
                                    Balance = cardInfo.balanceAmount.ToCurrency(),
                                    Attributes = cardInfo.attributes.ELBENEXAttributesToDictionary(),
                                };
                                account.Attributes.Add("consumerId", cardInfo.consumerId.ToString());
                                // The returned StoredValueInfo is a new object holding only names,
                                // email, phone, PIN, account id and balance; the attribute
                                // dictionary and consumerId are not carried over. PinNumber is
                                // read from the existing StoredValueInfo before it is replaced, so
                                // the caller must have set StoredValueInfo. A missing attribute
                                // key yields a default KeyValuePair, so that field becomes null.
                                transaction.StoredValueInfo = new AccountInfo
                                {
                                    FirstName = account.Attributes.Where(x => x.Key == "firstName").FirstOrDefault().Value,
                                    LastName = account.Attributes.Where(x => x.Key == "lastName").FirstOrDefault().Value,
                                    Email = account.Attributes.Where(x => x.Key == "email").FirstOrDefault().Value,
                                    PhoneNumber = account.Attributes.Where(x => x.Key == "phoneNumber").FirstOrDefault().Value,
                                    PinNumber = transaction.StoredValueInfo.PinNumber,
                                    AccountId = storedValueCard.Track2.Split('=')[0],
                                    Balance = account.Balance
                                };

                                // Emails whose domain part matches either listed domain are
                                // blanked before the account info is returned.
                                List<string> email_filter_list = new List<string>
                                    {
                                        "usatech.com",
                                        "cantaloupe.com"
                                    };

                                // The domain is everything after the first '@'. Email?. skips the
                                // split when no email attribute came back, leaving emailCustomer
                                // null, which the next test treats as no match. The test is a
                                // substring match, so a subdomain of a listed domain is blanked
                                // too.
                                string emailCustomer = transaction.StoredValueInfo.Email?.Split('@')[1];
                                if (!String.IsNullOrEmpty(emailCustomer) && email_filter_list.Any(x => emailCustomer.Contains(x)))
                                {
                                    transaction.StoredValueInfo.Email = String.Empty;
                                }

                                // Callers can tell success from a missing stored-value card by
                                // this Message as well as by Status.
                                transaction.Message = "USATcardINFO";
                                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                            }
                        }
                        else
                        {
                            transaction.Message = "NullUSATcard";
                            logger.Error("ELBENEX GetCardInfo was passed an null card swipe");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;

                        }

                        creditHandlerService.SaveToDB(transaction);
                        break;
                    // The token branch is the same as in GetAccountInfo and keeps the full
                    // attribute set, including consumerId, unlike the swipe branch above.
                    case TransactionMethod.TOKEN:
                        if (transaction.Token != null)
                        {
                            var elbenexTokenJson = transaction.Token.ToELBENEXCardToken();
                            var elbenexTokenDataString = $"{elbenexTokenJson.CardId}|{elbenexTokenJson.Token}";
                            // NOTE: Using ECOMMERCE Terminal
                            GetElbenexCredentials("ECOMMERCE");

                            transaction.TransactionRequest = String.Format(
                            $"EPortConnectService.getCardInfoPlain(Username, Password, {eSerialNumber}, ID# {transaction.TokenIdentity}, ENTRY_TYPE_TOKEN, string.Empty");

                            EC2CardInfo tokenInquiry = eClient?.getCardInfoPlain(
                                eUsername,
                                ePassword,
                                eSerialNumber,
                                elbenexTokenDataString,
                                ENTRY_TYPE_TOKEN,
                                string.Empty);

                            transaction.TransactionResult += tokenInquiry.ToXml();

                            if (tokenInquiry.returnCode != (int)ELBENEXReturnCodeType.OK)
                            {
                                if (tokenInquiry.returnCode == (int)ELBENEXReturnCodeType.INVALIDCARD && tokenInquiry.returnMessage == "Authentication failure")
                                {
                                    logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("GetAccountInfo getCardInfoPlain: {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)tokenInquiry.returnCode, tokenInquiry.returnCode, tokenInquiry.returnMessage, tokenInquiry.serialNumber)));
                                }
                                else
                                {
                                    logger.Error(String.Format("GetAccountInfo getCardInfoPlain: ReturnCode Failure = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)tokenInquiry.returnCode, tokenInquiry.returnCode, tokenInquiry.returnMessage, tokenInquiry.serialNumber));
                                }
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;

                            }
                            else
                            {
                                logger.Info(String.Format("GetAccountInfo getCardInfoPlain: ReturnCode Success = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)tokenInquiry.returnCode, tokenInquiry.returnCode, tokenInquiry.returnMessage, tokenInquiry.serialNumber));
                                AccountInfo account = new AccountInfo()
                                {
                                    AccountId = tokenInquiry.cardId.ToString(),
                                    Balance = tokenInquiry.balanceAmount.ToCurrency(),
                                    Attributes = tokenInquiry.attributes.ELBENEXAttributesToDictionary()
                                };
                                account.Attributes.Add("consumerId", tokenInquiry.consumerId.ToString());
                                transaction.StoredValueInfo = account;
                                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                            }
                        }
                        else
                        {
                            logger.Error($"ELBENEX GetCardInfo was passed an null transaction Token (ID:{transaction.TokenIdentity})");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        }
                        creditHandlerService.SaveToDB(transaction);

                        break;
                    default:
                        logger.Error(String.Format("ELBENEX GetAccountInfo was passed an invalid TransactionMethod ({0})", transaction.TransactionMethod));
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                        break;
                }
            }
            catch (Exception e)
            {
                logger.Error(e, $"ELBENEX an unhandled exception has occurred while trying to GetCardInfo on Transaction:{transaction.TransactionId}");
            }

        }
        /// <summary>
        /// Charges a sale's grand total to a stored-value account. A card swipe is charged with
        /// encrypted track data on the swipe terminal; a token is charged through chargePlain on
        /// the e-commerce terminal. On success both branches record the account id and adjusted
        /// balance and save the sale. A reply asking for a new transaction id re-runs the method,
        /// and other failures are saved as FAILURE.
        /// </summary>
        public void CreditSale(TransactionData transaction)
        {
            try
            {
                // Read once at the start of each call. A retry changes TransactionId and re-enters
                // the method, which reads the id again.
                long elbenexTransactionId = transaction.GetELBENEXTransactionID();
                logger.Info(String.Format("ELBENEX CreditSale: Transaction: {0} {1} Attempt: {2}", transaction.TransactionId, transaction.TransactionMethod.ToString(), transaction.NumberOfAttempts));
                switch (transaction.TransactionMethod)
                {
                    case TransactionMethod.CARDSWIPE:
                        // Credentials are loaded before the card check, so the client is rebuilt
                        // even when the swipe turns out to be missing.
                        GetElbenexCredentials("PROXIMITY");
                        long transactionAmount = transaction.GetGrandTotal().ToIntegerCurrency();
                        // Takes the first swipe of any card type, unlike GetAccountInfo, which
                        // looks for a stored-value swipe.
                        CardData cardData = transaction.CardSwipes.FirstOrDefault();
                        if (cardData != null)
                        {
                            // nameof yields the constant names, such as "ENTRY_TYPE_CONTACTLESS",
                            // not their values. These strings only feed the logged request text;
                            // the service call below passes the constant values themselves.
                            string swipeType = cardData.Contactless ? nameof(ENTRY_TYPE_CONTACTLESS) : nameof(ENTRY_TYPE_SWIPE);
                            string offline = transaction.Offline ? nameof(TRAN_ATTR_OFFLINE_TRUE) : nameof(TRAN_ATTR_OFFLINE_FALSE);

                            transaction.TransactionRequest = String.Format(
                                "EPortConnectService.chargeEncryptedRequest({0}, password, {1}, {2}, {3}, {4}, {5}, cardData.Track2, cardData.KeySerialNumber, {6}, TRAN_RESULT_SUCCESS, string.Empty, {7});",
                                    cpUsername,
                                    cpSerialNumberPrefix,
                                    elbenexTransactionId,
                                    transactionAmount,
                                    (CardReaderType)ReaderType,
                                    cardData?.Track2.Length,
                                    swipeType,
                                    offline
                                );

                            // The entry type sent is contactless or swipe depending on the card.
                            // The attribute is offline=true or offline=false depending on
                            // transaction.Offline.
                            EC2AuthResponse response = cpClient?.chargeEncrypted(
                                cpUsername,
                                cpPassword,
                                cpSerialNumberPrefix,
                                elbenexTransactionId,
                                transactionAmount,
                                ReaderType,
                                cardData.Track2.Length,
                                cardData.Track2,
                                cardData.KeySerialNumber,
                                cardData.Contactless ? ENTRY_TYPE_CONTACTLESS : ENTRY_TYPE_SWIPE,
                                TRAN_RESULT_SUCCESS,
                                string.Empty,
                                transaction.Offline ? TRAN_ATTR_OFFLINE_TRUE : TRAN_ATTR_OFFLINE_FALSE
                            );

                            // The reply is appended before it is checked, so a reply that leads to
                            // a retry also stays in TransactionResult, followed by whatever the
                            // nested call appends.
                            transaction.TransactionResult += response.ToXml();
                            if (response.returnCode != (int)ELBENEXReturnCodeType.SUCCESS)
                            {
                                // A failure with actionCode UPDATE_TRANSACTION_ID and a non-zero
                                // newTranId is taken as a request to resend under that id. This
                                // branch sets no status and does not save; the nested call does
                                // both.
                                if (response.actionCode == (int)ELBENEXActionCodeType.UPDATE_TRANSACTION_ID && response.newTranId != decimal.Zero)
                                {
                                    logger.Info(String.Format("ELBENEX actionCode set to 1/TRUE - New transactionId detected, attempting retry using TransactionId: {0}", response.newTranId));
                                    // CreditSale reads GetELBENEXTransactionID again at its start, so
                                    // the retry uses the id written here.
                                    transaction.TransactionId = response.newTranId.ToString();
                                    CreditSale(transaction);
                                }
                                else
                                {
                                    if (response.returnCode == (int)ELBENEXReturnCodeType.INVALIDCARD && response.returnMessage == "Authentication failure")
                                    {
                                        logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("CreditSale chargeEncrypted: {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber)));
                                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        creditHandlerService.SaveToDB(transaction);
                                    }
                                    else
                                    {
                                        logger.Error(String.Format("CreditSale chargeEncrypted: ReturnCode Failure {0}({1}) {2}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage));
                                        // On other failures the card id from the reply is kept, so
                                        // the account is known even though the charge was
                                        // declined.
                                        transaction.StoredValueInfo = new AccountInfo()
                                        {
                                            AccountId = response.cardId.ToString()
                                        };
                                        // Insufficient funds is detected by a fixed replenish
                                        // message. The search runs over every reply appended to
                                        // TransactionResult so far.
                                        if (transaction.TransactionResult.Contains("Please replenish your MORE card"))
                                        {
                                            transaction.InsufficientFunds = true;
                                        }
                                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        creditHandlerService.SaveToDB(transaction);
                                    }
                                }
                            }
                            else
                            {
                                logger.Info(String.Format("CreditSale chargeEncrypted: ReturnCode Success = {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber));
                                AccountInfo account = new AccountInfo
                                {
                                    AccountId = response.cardId.ToString(),
                                    Attributes = response.attributes.ELBENEXAttributesToDictionary()
                                };

                                // TryGetValue overwrites the "0" default. When the attribute is
                                // absent, Balance keeps its default value. long.Parse throws on a
                                // non-numeric attribute, and the outer catch then logs it without
                                // setting a status.
                                string currentBalance = "0";
                                if (account.Attributes.TryGetValue("adjustedBalanceAmount", out currentBalance))
                                {
                                    account.Balance = long.Parse(currentBalance).ToCurrency();
                                }

                                transaction.StoredValueInfo = account;
                                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                                // Sales whose item names contain "TestItem" anywhere, such as
                                // "TestItem-Cola", are charged and saved as transactions but not
                                // written as sales records.
                                if (!transaction.Sale.SaleItems.Where(x => x.ProductName.Contains("TestItem")).Any())
                                {
                                    creditHandlerService.SaveSalesToDB(transaction);
                                }
                                // SaveToDB runs after SaveSalesToDB, so the transaction record is
                                // saved with the SUCCESS status set above.
                                creditHandlerService.SaveToDB(transaction);
                            }
                        }
                        else
                        {
                            // CARDSWIPE with an empty CardSwipes list fails here without a service
                            // call.
                            logger.Error($"ELBENEX CreditSale: Missing CardData - Failed");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);
                        }
                        break;
                    // Token charges use the e-commerce terminal and the grand total, with the
                    // token sent as "CardId|Token" as in the token lookup.
                    case TransactionMethod.TOKEN:
                        GetElbenexCredentials("ECOMMERCE");
                        long eTransactionAmount = transaction.GetGrandTotal().ToIntegerCurrency();

                        if (transaction.Token != null)
                        {
                            var elbenexTokenJson = transaction.Token.ToELBENEXCardToken();
                            string offlineAttribute = transaction.Offline ? TRAN_ATTR_OFFLINE_TRUE : TRAN_ATTR_OFFLINE_FALSE;

                            // The logged amount uses the "c" currency format of the current
                            // culture, while the service receives the integer amount from
                            // ToIntegerCurrency.
                            transaction.TransactionRequest = String.Format(
                                $"EPortConnectService.chargePlain(Username, Password, {eSerialNumber}, {elbenexTransactionId}, {eTransactionAmount.ToCurrency().ToString("c")}, ID# {transaction.TokenIdentity}, ENTRY_TYPE_TOKEN, TRAN_RESULT_SUCCESS, string.Empty, {offlineAttribute});");

                            EC2AuthResponse response = eClient?.chargePlain(
                                eUsername,
                                ePassword,
                                eSerialNumber,
                                elbenexTransactionId,
                                eTransactionAmount,
                                elbenexTokenJson.CardId + "|" + elbenexTokenJson.Token,
                                ENTRY_TYPE_TOKEN,
                                TRAN_RESULT_SUCCESS,
                                string.Empty,
                                offlineAttribute
                            );

                            transaction.TransactionResult += response.ToXml();
                            if (response.returnCode != (int)ELBENEXReturnCodeType.SUCCESS)
                            {
                                // Retry, authentication-failure and insufficient-funds handling
                                // here mirror the card branch above.
                                if (response.actionCode == (int)ELBENEXActionCodeType.UPDATE_TRANSACTION_ID && response.newTranId != decimal.Zero)
                                {
                                    logger.Info(String.Format("ELBENEX actionCode set to 1/TRUE - New transactionId detected, attempting retry using TransactionId: {0}", response.newTranId));
                                    transaction.TransactionId = response.newTranId.ToString();
                                    CreditSale(transaction);
                                }
                                else
                                {
                                    if (response.returnCode == (int)ELBENEXReturnCodeType.INVALIDCARD && response.returnMessage == "Authentication failure")
                                    {
                                        logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("CreditSale chargeEncrypted: {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber)));
                                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        creditHandlerService.SaveToDB(transaction);
                                    }
                                    else
                                    {
                                        logger.Error(String.Format("CreditSale chargeEncrypted: ReturnCode Failure {0}({1}) {2}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage));
                                        transaction.StoredValueInfo = new AccountInfo
                                        {
                                            AccountId = response.cardId.ToString()
                                        };
                                        if (transaction.TransactionResult.Contains("Please replenish your MORE card"))
                                        {
                                            transaction.InsufficientFunds = true;
                                        }
                                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        creditHandlerService.SaveToDB(transaction);
                                    }
                                }
                            }
                            else
                            {
                                logger.Info(String.Format("Authorize Purchase: return code = {0}({1}), message = {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber));
                                AccountInfo account = new AccountInfo
                                {
                                    AccountId = response.cardId.ToString(),
                                    Attributes = response.attributes.ELBENEXAttributesToDictionary()
                                };

                                string currentBalance = "0";
                                if (account.Attributes.TryGetValue("adjustedBalanceAmount", out currentBalance))
                                {
                                    account.Balance = long.Parse(currentBalance).ToCurrency();
                                }

                                transaction.StoredValueInfo = account;
                                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                                if (!transaction.Sale.SaleItems.Where(x => x.ProductName.Contains("TestItem")).Any())
                                {
                                    creditHandlerService.SaveSalesToDB(transaction);
                                }
                                creditHandlerService.SaveToDB(transaction);
                            }
                        }
                        else
                        {
                            // A null token fails the sale without a service call.
                            logger.Error($"CreditSale Sale: Missing Token - Failure");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);
                        }

                        break;
                    default:
                        logger.Error(String.Format("CreditSale - Failure - Unknown TransactionMethod {0}", transaction.TransactionMethod));
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                        break;
                }
            }
            catch (Exception e)
            {
                // Logged only; the status stays as it was, so ProcessTransaction may still move a
                // PROCESSING transaction to SUBMITTED.
                logger.Error(e, $"ELBENEX an unhandled exception has occurred while trying to ChargeEncrypted on Transaction:{transaction.TransactionId}");
            }

        }
        /// <summary>
        /// Charges a swipe with plain Track2 through chargePlain on the swipe terminal. The amount
        /// is StoredValueInfo.Balance through ToIntegerCurrency, not the sale's grand total, so the
        /// caller must set StoredValueInfo and its Balance first. Only CARDSWIPE is accepted. Entry
        /// type and offline attribute are always swipe and offline=false, there is no
        /// transaction-id retry, and success saves sales without CreditSale's TestItem filter.
        /// </summary>
        public void CreditSalePlain(TransactionData transaction)
        {
            try
            {
                long elbenexTransactionId = transaction.GetELBENEXTransactionID();
                logger.Info(string.Format("ELBENEX CreditSale: Transaction: {0} {1} Attempt: {2}", transaction.TransactionId, transaction.TransactionMethod.ToString(), transaction.NumberOfAttempts));
                if (transaction.TransactionMethod == TransactionMethod.CARDSWIPE)
                {
                    GetElbenexCredentials("PROXIMITY");
                    long transactionAmount = transaction.StoredValueInfo.Balance.ToIntegerCurrency();
                    CardData cardData = transaction.CardSwipes.FirstOrDefault();
                    if (cardData != null)
                    {
                        string swipeType = cardData.Contactless ? nameof(ENTRY_TYPE_CONTACTLESS) : nameof(ENTRY_TYPE_SWIPE);
                        string offline = transaction.Offline ? nameof(TRAN_ATTR_OFFLINE_TRUE) : nameof(TRAN_ATTR_OFFLINE_FALSE);
                        transaction.TransactionRequest = String.Format(
                             "EPortConnectService.chargeEncryptedRequest({0}, password, {1}, {2}, {3}, {4}, {5}, cardData.Track2, cardData.KeySerialNumber, {6}, TRAN_RESULT_SUCCESS, string.Empty, {7});",
                                 cpUsername,
                                 cpSerialNumberPrefix,
                                 elbenexTransactionId,
                                 transactionAmount,
                                 (CardReaderType)ReaderType,
                                 cardData.Track2.Length,
                                 swipeType,
                                 offline
                             );

                        EC2AuthResponse chargePlainResponse = cpClient?.chargePlain(
                            cpUsername,
                            cpPassword,
                            cpSerialNumberPrefix,
                            elbenexTransactionId,
                            transactionAmount,
                            cardData.Track2,
                            ENTRY_TYPE_SWIPE,
                            TRAN_RESULT_SUCCESS,
                            string.Empty,
                            TRAN_ATTR_OFFLINE_FALSE
                        );

                        // ?. keeps a null reply from throwing here. The next test treats a null
                        // reply, as when GetClient returned null, as a failure.
                        transaction.TransactionResult += chargePlainResponse?.ToXml();
                        if (chargePlainResponse == null || chargePlainResponse.returnCode != (int)ELBENEXReturnCodeType.SUCCESS)
                        {
                            logger.Error(chargePlainResponse == null
                                ? "CreditSale chargeEncrypted: ReturnCode Failure - no response"
                                : String.Format("CreditSale chargeEncrypted: ReturnCode Failure {0}({1}) {2}", (ELBENEXReturnCodeType)chargePlainResponse.returnCode, chargePlainResponse.returnCode, chargePlainResponse.returnMessage));
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);
                        }
                        else
                        {
                            // Status is set first so both records are written with SUCCESS.
                            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                            creditHandlerService.SaveSalesToDB(transaction);
                            creditHandlerService.SaveToDB(transaction);
                        }
                    }
                    else
                    {
                        logger.Error($"ELBENEX CreditSale: Missing CardData - Failed");
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
                else
                {
                    logger.Error(String.Format("CreditSale - Failure - Unknown TransactionMethod {0}", transaction.TransactionMethod));
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, $"ELBENEX an unhandled exception has occurred while trying to ChargeEncrypted on Transaction:{transaction.TransactionId}");
            }

        }
        /// <summary>
        /// Adds funds to a stored-value account. Card and token reloads pay with a credit-card
        /// swipe through replenishEncrypted. Cash reloads call replenishCash and can first look up
        /// missing account ids from a stored-value swipe. Every method uses the swipe terminal, and
        /// success stores the new balance and writes a reload record through SaveReloadToDB before
        /// the usual save.
        /// </summary>
        public void Reload(TransactionData transaction)
        {
            try
            {
                // The derived id is read before credentials load and is used for every reload
                // method, including the cash path and any retry.
                long elbenexTransactionId = transaction.GetELBENEXTransactionID();
                logger.Info(string.Format("ELBENEX Reload - Transaction: {0} {1} Attempt: {2}", transaction.TransactionId,
                    transaction.TransactionMethod.ToString(), transaction.NumberOfAttempts));
                // Use proximity for account lookup for reload
                GetElbenexCredentials("PROXIMITY");
                switch (transaction.TransactionMethod)
                {
                    // TOKEN shares the card path, so a token reload still needs a CREDIT swipe in
                    // CardSwipes; the token itself is not sent.
                    case TransactionMethod.CARDSWIPE:
                    case TransactionMethod.TOKEN:
                        // StoredValueInfo must carry the target AccountId and a consumerId
                        // attribute, as GetAccountInfo leaves them. Both are converted with
                        // int.Parse below, so a non-numeric value throws and is only logged by the
                        // outer catch.
                        if (transaction.StoredValueInfo != null)
                        {
                            // Any Sale already on the transaction is replaced by one built for the
                            // reload amount with a single item, so later records describe the
                            // reload.
                            transaction.Sale = new Sale
                            {
                                TransactionDate = System.DateTime.Now,
                                PaymentTypeId = PaymentTypes.CREDIT,
                                GrandTotal = transaction.ReloadAmount,
                                SaleItems = new List<SaleItem>
                                    {
                                        new SaleItem
                                        {
                                            Price = transaction.ReloadAmount,
                                            Quantity = 1,
                                            ProductName = $"ELBENEX - More Card Reload",
                                            ProductCode = "MoreCardReload"
                                        }
                                    }
                            };
                            // The paying card is the first swipe classified as CREDIT. The
                            // stored-value account being reloaded is identified by AccountId and
                            // consumerId instead.
                            CardData cardData = transaction.CardSwipes.Where(x => x.CardType == CardType.CREDIT).FirstOrDefault();
                            if (cardData != null)
                            {
                                string swipeType = cardData.Contactless ? nameof(ENTRY_TYPE_CONTACTLESS) : nameof(ENTRY_TYPE_SWIPE);
                                // The logged text includes the target account and consumer ids,
                                // and the reload amount in the integer form from
                                // ToIntegerCurrency.
                                transaction.TransactionRequest = String.Format(
                                    "EPortConnectService.replenishEncrypted(Username, Password, {0}, {1}, {2}, {3}, {4}, cardData?.Track2, cardData?.KeySerialNumber, {5}, {6}, {7}, string.Empty);",
                                        cpSerialNumberPrefix,
                                        elbenexTransactionId,
                                        transaction.ReloadAmount.ToIntegerCurrency(),
                                        (CardReaderType)ReaderType,
                                        cardData?.Track2.Length ?? 0,
                                        swipeType,
                                        transaction.StoredValueInfo.AccountId,
                                        transaction.StoredValueInfo.Attributes["consumerId"]
                                    );

                                // Besides the paying card data and amount, the call sends the
                                // target card id and consumer id as ints. The entry type is
                                // contactless or swipe depending on the paying card.
                                EC2ReplenishResponse response = cpClient?.replenishEncrypted(
                                    cpUsername,
                                    cpPassword,
                                    cpSerialNumberPrefix,
                                    elbenexTransactionId,
                                    transaction.ReloadAmount.ToIntegerCurrency(),
                                    ReaderType,
                                    cardData?.Track2.Length ?? 0,
                                    cardData?.Track2,
                                    cardData?.KeySerialNumber,
                                    cardData.Contactless ? ENTRY_TYPE_CONTACTLESS : ENTRY_TYPE_SWIPE,
                                    int.Parse(transaction.StoredValueInfo.AccountId),
                                    int.Parse(transaction.StoredValueInfo.Attributes["consumerId"]),
                                    string.Empty
                                );

                                transaction.TransactionResult += ((EC2AuthResponse)response).ToXml();
                                if (response.returnCode != (int)ELBENEXReturnCodeType.SUCCESS)
                                {
                                    // Same id retry as CreditSale: the nested Reload reruns with
                                    // the new id and sets the status. This call then still reaches
                                    // the SaveToDB after the branch, so the transaction is saved
                                    // again.
                                    if (response.actionCode == (int)ELBENEXActionCodeType.UPDATE_TRANSACTION_ID && response.newTranId != decimal.Zero)
                                    {
                                        logger.Info(string.Format("ELBENEX Reload - ActionCode set to 1/TRUE - New transactionId detected, attempting retry using TransactionId: {0}", response.newTranId));
                                        transaction.TransactionId = response.newTranId.ToString();
                                        Reload(transaction);
                                    }
                                    else
                                    {
                                        if (response.returnCode == (int)ELBENEXReturnCodeType.INVALIDCARD && response.returnMessage == "Authentication failure")
                                        {
                                            logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("Reload replenishEncrypted: {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber)));
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        }
                                        else
                                        {
                                            logger.Error(String.Format("Reload replenishEncrypted: ReturnCode Failure {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber));
                                            // Failures other than authentication replace the
                                            // stored AccountId with the card id from the reply.
                                            transaction.StoredValueInfo.AccountId = response.cardId.ToString();
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        }
                                    }
                                }
                                else
                                {
                                    logger.Info(String.Format("Reload replenishEncrypted: ReturnCode Success {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber));
                                    // The reply's replenishBalanceAmount becomes the account
                                    // balance; the balance is not computed locally from the old
                                    // one.
                                    transaction.StoredValueInfo.Balance = response.replenishBalanceAmount.ToCurrency();
                                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                                    creditHandlerService.SaveReloadToDB(transaction);
                                }
                                // Runs after every outcome of the service call in this branch,
                                // including authentication failure, which sets a status but does
                                // not save inside its own branch.
                                creditHandlerService.SaveToDB(transaction);
                            }
                            else
                            {
                                logger.Error($"ELBENEX CC Reload - Unable to determine stored value type");
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                creditHandlerService.SaveToDB(transaction);
                            }
                        }
                        else
                        {
                            logger.Error($"ELBENEX CC Reload - Missing Stored Value Info - Failed");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);
                        }
                        break;
                    // Cash reloads need no paying card.
                    case TransactionMethod.CASH:
                        if (transaction.StoredValueInfo != null)
                        {
                            string consumerId = string.Empty;
                            // TryGetValue sets consumerId to null when the key is absent, so an
                            // AccountId without a consumerId attribute also triggers the lookup.
                            // When both are present, consumerId holds the stored value.
                            if (String.IsNullOrEmpty(transaction.StoredValueInfo.AccountId) || !transaction.StoredValueInfo.Attributes.TryGetValue("consumerId", out consumerId))
                            {
                                logger.Warn($"ELBENEX Reload Cash - missing required AccountId/ConsumerId - attempting to retreive via call to ELBENEX");

                                // Attempt to retreive card info
                                CardData cardData = transaction.CardSwipes.Where(cd => cd.CardType == CardType.STORED_VALUE).FirstOrDefault();
                                if (cardData != null)
                                {
                                    EC2CardInfo cardInfo = cpClient?.getCardInfoEncrypted(
                                        cpUsername,
                                        cpPassword,
                                        cpSerialNumberPrefix,
                                        ReaderType,
                                        (cardData?.Track2.Length ?? 0),
                                        cardData?.Track2,
                                        cardData?.KeySerialNumber ?? string.Empty,
                                        TRAN_RESULT_SUCCESS,
                                        string.Empty
                                    );
                                    transaction.StoredValueInfo.AccountId = cardInfo.cardId.ToString();
                                    transaction.StoredValueInfo.Attributes["consumerId"] = consumerId = cardInfo.consumerId.ToString();
                                }
                                else
                                {
                                    // Without a stored-value swipe the ids stay missing, and the
                                    // check below fails the reload.
                                    logger.Error($"ELBENEX Reload Cash - failed retreiving required AccountId/ConsumerId");
                                }
                            }

                            // Both ids must be non-empty at this point; otherwise the reload fails
                            // without calling replenishCash.
                            if (!String.IsNullOrEmpty(transaction.StoredValueInfo.AccountId) && !String.IsNullOrEmpty(consumerId))
                            {
                                transaction.TransactionRequest = String.Format(
                                    "EPortConnectService.replenishCash(Username, Password, {0}, {1}, {2}, {3}, {4}, string.Empty);",
                                        cpSerialNumberPrefix,
                                        elbenexTransactionId,
                                        transaction.ReloadAmount.ToIntegerCurrency(),
                                        transaction.StoredValueInfo.AccountId,
                                        consumerId
                                    );

                                EC2ReplenishResponse response = cpClient?.replenishCash(
                                    cpUsername,
                                    cpPassword,
                                    cpSerialNumberPrefix,
                                    elbenexTransactionId,
                                    transaction.ReloadAmount.ToIntegerCurrency(),
                                    int.Parse(transaction.StoredValueInfo.AccountId),
                                    int.Parse(consumerId),
                                    string.Empty
                                );

                                // The reply is appended before any branch, as in the card path.
                                transaction.TransactionResult += ((EC2AuthResponse)response).ToXml();
                                if (response.returnCode != (int)ELBENEXReturnCodeType.SUCCESS)
                                {
                                    if (response.actionCode == (int)ELBENEXActionCodeType.UPDATE_TRANSACTION_ID && response.newTranId != decimal.Zero)
                                    {
                                        logger.Info(String.Format("ELBENEX actionCode set to 1/TRUE - New transactionId detected, attempting retry using TransactionId: {0}", response.newTranId));
                                        transaction.TransactionId = response.newTranId.ToString();
                                        Reload(transaction);
                                    }
                                    else
                                    {
                                        if (response.returnCode == (int)ELBENEXReturnCodeType.INVALIDCARD && response.returnMessage == "Authentication failure")
                                        {
                                            logger.Error(creditHandlerService.OnAuthorizationFailure(String.Format("Reload replenishEncrypted: {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber)));
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        }
                                        else if (response.returnCode == (int)ELBENEXReturnCodeType.INVALIDCARD && response.returnMessage == "Temporary processing issue Please try again")
                                        {
                                            logger.Warn($"ELBENEX Temporary processing issue. Please try again - TransactionId:{transaction.Id} ReloadAmount:{transaction.ReloadAmount}");
                                        }
                                        else
                                        {
                                            logger.Error(String.Format("Reload replenishCash: ReturnCode Failure = {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber));
                                            transaction.StoredValueInfo.AccountId = response.cardId.ToString();
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        }
                                    }
                                }
                                else
                                {
                                    logger.Info(String.Format("Reload replenishCash: ReturnCode Success = {0}({1}) {2}, terminal = {3}", (ELBENEXReturnCodeType)response.returnCode, response.returnCode, response.returnMessage, response.serialNumber));
                                    transaction.StoredValueInfo.Balance = response.replenishBalanceAmount.ToCurrency();
                                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                                    creditHandlerService.SaveReloadToDB(transaction);
                                }
                                creditHandlerService.SaveToDB(transaction);
                            }
                            else
                            {
                                logger.Error($"ELBENEX Cash Reload - Unable to determine stored value type");
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                creditHandlerService.SaveToDB(transaction);
                            }
                        }
                        else
                        {
                            logger.Error(String.Format("ELBENEX Cash Reload - Missing Stored Value Info - Failed"));
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);
                        }
                        break;
                    default:
                        logger.Error(string.Format("ELBENEX Reload - Failure - Unknown TransactionMethod {0}", transaction.TransactionMethod));
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                        break;
                }
            }
            catch (Exception e)
            {
                // Logged only, with no status change or save, as in the other top-level handlers.
                logger.Error(e, "ELBENEX an unhandled exception has occurred while trying to Reload account on Transaction:" + transaction.TransactionId);
            }
        }
        // Can be used to batch all transactions, but doing this as soon as each transaction occurs
        public void BatchTransactions(List<TransactionData> transactions)
        {
            // Each transaction has its own try block, so a failure marks only that transaction
            // FAILURE and the loop moves on. An empty list makes no calls. Credentials and the
            // client are reloaded for every item.
            foreach (TransactionData transaction in transactions)
            {
                try
                {
                    GetElbenexCredentials("PROXIMITY");
                    long transactionAmount = transaction.GetGrandTotal().ToIntegerCurrency();
                    long elbenexTransactionId = transaction.GetELBENEXTransactionID();
                    logger.Info($"EPortConnectService.EC2Response response = client?.batch(Username, Password, {cpSerialNumberPrefix}, {elbenexTransactionId}, {transactionAmount}, TRAN_RESULT_SUCCESS, string.Empty, string.Empty)");
                    // Sends the grand total from ToIntegerCurrency and the derived transaction id
                    // on the swipe terminal. OK is the only accepted return code, and the failure
                    // log does not include the reply's code or message.
                    EC2Response response = cpClient?.batch(
                        cpUsername,
                        cpPassword,
                        cpSerialNumberPrefix,
                        elbenexTransactionId,
                        transactionAmount,
                        TRAN_RESULT_SUCCESS,
                        string.Empty,
                        string.Empty
                    );

                    if (response.returnCode != (int)ELBENEXReturnCodeType.OK)
                    {
                        logger.Error($"ELBENEX Batch: RES_FAILED - AddToBatch Failed");
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    }
                    else
                    {
                        logger.Info($"BatchResponse - {response.returnCode} {response.returnMessage}");
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    }
                    // Status and save happen for each transaction in both outcomes, so callers see
                    // a result per item rather than one for the batch.
                    creditHandlerService.SaveToDB(transaction);
                }
                catch (Exception e)
                {
                    logger.Error(e, "ELBENEX an unhandled exception has occurred while trying to BatchTransactions on Transaction:" + transaction.TransactionId);
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
        }

        // Process and handle TransactionUpdates
        public void ProcessTransaction(TransactionData transaction)
        {
            // Single dispatcher. NewAttempt counts the attempt before any handler runs, so every
            // type, unknown ones included, uses up an attempt.
            creditHandlerService.NewAttempt(transaction); // Counts the amount of authorization attempts - default: max allowed 1
            switch (transaction.TransactionType)
            {
                case TransactionType.CREDIT:
                    // Credit sales with a grand total of zero or less never reach the service.
                    // They get a local TransactionId, the current Unix time in seconds as a
                    // string, and succeed at once.
                    if (transaction.GetGrandTotal() <= decimal.Zero)
                    {
                        transaction.TransactionId = DateTimeOffset.Now.ToUnixTimeSeconds().ToString();
                        transaction.TransactionResult = $"SUCCESS - Zero amount transaction {transaction.TransactionId}";
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        // if no catalog item was added and it was a zero amount reload than we do not need to save that information
                        if (transaction.ReloadAmount == decimal.Zero)
                        {
                            creditHandlerService.SaveSalesToDB(transaction);
                        }
                        creditHandlerService.SaveToDB(transaction);
                        break;
                    }
                    // Positive totals go to CreditSale, which chooses card or token handling by
                    // TransactionMethod.
                    CreditSale(transaction);
                    break;
                case TransactionType.ACCOUNTLOOKUP:
                    GetAccountInfo(transaction);
                    break;
                case TransactionType.RELOAD:
                    Reload(transaction);
                    break;
                case TransactionType.TOKENREGISTRATION:
                    RegisterToken(transaction);
                    break;
                case TransactionType.UNREGISTERTOKEN:
                    UnregisterToken(transaction);
                    break;
                // Reversals are routed to a handler that always records FAILURE.
                case TransactionType.CREDITREVERSAL:
                    CreditReversal(transaction);
                    break;
                default:
                    logger.Error("ELBENEX - TransactionType: " + transaction.TransactionType.ToString() + " is unknown");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                    break;
            }
            // Handlers that return without setting a status leave whatever status the transaction
            // had, for example RegisterToken when no stored-value swipe is present or a cash
            // reload that gets the temporary-issue reply. A transaction left in PROCESSING is
            // marked SUBMITTED and saved here.
            if (transaction.Status == CreditHandlerTransactionStatus.PROCESSING)
            {
                transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
                creditHandlerService.SaveToDB(transaction);
            }
        }
        /// <summary>
        /// Makes no service call and records FAILURE. TransactionResult is replaced rather than
        /// appended, so earlier replies on this transaction are dropped.
        /// </summary>
        public void CreditReversal(TransactionData transaction)
        {
            logger.Error("ELBENEX - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported");
            transaction.TransactionResult = "ELBENEX - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported";
            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            creditHandlerService.SaveToDB(transaction);
        }

        // Tokenize Card
        private void RegisterToken(TransactionData transaction)
        {
            // Tokenizes a stored-value swipe on the e-commerce terminal. It needs StoredValueInfo
            // with a billingPostalCode attribute and a swipe classified as STORED_VALUE. If
            // StoredValueInfo or the swipe is missing, it returns without setting a status or
            // saving. On success the token hex and card id are stored as XML in transaction.Token,
            // the form ToELBENEXCardToken later reads back.
            try
            {
                // Use Ecommerce for account lookup
                GetElbenexCredentials("ECOMMERCE");

                if (transaction.StoredValueInfo != null)
                {
                    CardData cardData = transaction.CardSwipes.Where(x => x.CardType == CardType.STORED_VALUE).FirstOrDefault();
                    if (cardData != null)
                    {
                        long elbenexTransactionId = transaction.GetELBENEXTransactionID();

                        transaction.TransactionRequest = String.Format(
                            $"EPortConnectService.tokenizeEncrypted(Username, Password, {eSerialNumber}, {elbenexTransactionId}, {(CardReaderType)ReaderType}, {cardData?.Track2.Length ?? 0}, cardData?.Track2, cardData?.KeySerialNumber, {transaction.StoredValueInfo.Attributes["billingPostalCode"]}, string.Empty, string.Empty)");

                        string track2ISO = cardData?.Track2.Split('=')[1].Substring(0, 2) + cardData?.Track2.Split('=')[1].Substring(2, 2);
                        string postalCode = transaction.StoredValueInfo.Attributes["billingPostalCode"];

                        // The encrypted track, its key serial number and the reader code from
                        // GettingSerialNumber go to the e-commerce terminal under its unprefixed
                        // serial, together with the postal code.
                        EC2TokenResponse tokenResponse = eClient?.tokenizeEncrypted(
                            eUsername,
                            ePassword,
                            eSerialNumber,
                            elbenexTransactionId,
                            ReaderType,
                            cardData?.Track2.Length ?? 0,
                            cardData?.Track2,
                            cardData?.KeySerialNumber,
                            postalCode,
                            string.Empty,
                            string.Empty
                        );

                        if (tokenResponse.returnCode != (int)ELBENEXReturnCodeType.SUCCESS)
                        {
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            // EC2_INVALID_TERMINAL_TEMPLATE_COMBO gets its own log text about the
                            // terminal setup. In this method the reply is not appended to
                            // TransactionResult on any outcome.
                            if (tokenResponse.returnCode == (int)ELBENEXReturnCodeType.EC2_INVALID_TERMINAL_TEMPLATE_COMBO)
                            {
                                logger.Error(String.Format("ELBENEX Tokenize: {0} {1} {2} Failed - Most likely your ECOMMERCE Terminal doesn't have the tokenize profile template added - Contact ELBENEX for resolution", elbenexTransactionId, tokenResponse.returnCode, tokenResponse.returnMessage));
                            }
                            else
                            {
                                logger.Error(String.Format("ELBENEX Tokenize: {0} {1} {2} Failed", elbenexTransactionId, tokenResponse.returnCode, tokenResponse.returnMessage));
                            }
                        }
                        else
                        {
                            // Success - Format and Submit Transaction
                            logger.Info(String.Format("ELBENEX Tokenize: {0} {1} {2} Success", elbenexTransactionId, tokenResponse.returnCode, tokenResponse.returnMessage));
                            // The token object keeps the hex token and the card id as text; ToXml
                            // turns it into the string stored on the transaction.
                            ELBENEXCardToken elbenexToken = new ELBENEXCardToken()
                            {
                                Token = tokenResponse.tokenHex,
                                CardId = tokenResponse.cardId.ToString()
                            };
                            transaction.Token = elbenexToken.ToXml();
                            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        }
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
            }
            catch (Exception e)
            {
                // Unlike GetAccountInfo, an exception here marks FAILURE and saves, so the
                // transaction does not keep its prior status.
                logger.Error(e, "ELBENEX an unhandled exception has occurred while trying to RegisterToken on Transaction:" + transaction.TransactionId);
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }
        public void MoreCardRegistation(TransactionData transaction)
        {
            // Hands registration to an ELBENEXCardManagerClient created on each call from the same
            // configuration service. It uses none of this class's clients or credential fields.
            ELBENEXCardManagerClient c_mgr = new ELBENEXCardManagerClient(configurationService);
            c_mgr.RegisterNewCard(transaction);
        }

        // Remove token from user based on CardId
        private void UnregisterToken(TransactionData transaction)
        {
            // Removes a stored token on the e-commerce terminal. It needs StoredValueInfo and a
            // token that ToELBENEXCardToken can parse; otherwise it returns without a status or a
            // save. CardId must parse as an int; if it does not, the catch marks the transaction
            // FAILURE and saves it.
            try
            {
                // Use Ecommerce for account lookup
                GetElbenexCredentials("ECOMMERCE");

                if (transaction.StoredValueInfo != null)
                {
                    ELBENEXCardToken elbenexToken = transaction.Token.ToELBENEXCardToken();
                    if (elbenexToken != null)
                    {
                        // The derived id appears only in the log lines; untokenize takes the card
                        // id and token, not a transaction id.
                        long elbenexTransactionId = transaction.GetELBENEXTransactionID();
                        transaction.TransactionRequest = String.Format($"EPortConnectService.EC2Response response = client?.untokenize(Username, Password, {serialNumber}, {elbenexToken.CardId}, Token, string.Empty)");
                        EC2Response response = eClient?.untokenize(
                            eUsername,
                            ePassword,
                            eSerialNumber,
                            int.Parse(elbenexToken.CardId),
                            elbenexToken.Token,
                            string.Empty
                        );

                        // The reply is appended before the check, so it is kept whether or not the
                        // removal succeeded.
                        transaction.TransactionResult += response.ToXml();

                        // ORIG_TRAN_NOT_FOUND counts as success along with SUCCESS. Removing a
                        // token the service no longer knows therefore ends in SUCCESS, and
                        // repeated calls settle the same way.
                        if (!new List<int> { (int)ELBENEXReturnCodeType.SUCCESS, (int)ELBENEXReturnCodeType.ORIG_TRAN_NOT_FOUND }.Contains(response.returnCode))
                        {
                            logger.Error(String.Format("ELBENEX Tokenize: {0} {1} {2} Failed", elbenexTransactionId, response.returnCode, response.returnMessage));
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        }
                        else
                        {
                            // Success - Format and Submit Transaction
                            logger.Info(String.Format("ELBENEX Tokenize: {0} {1} {2} Success", elbenexTransactionId, response.returnCode, response.returnMessage));
                            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                        }
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "ELBENEX an unhandled exception has occurred while trying to GetCardInfo on Transaction:" + transaction.TransactionId);
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }

        }

        /// <summary>
        /// Classifies a swipe as STORED_VALUE or CREDIT from its masked Track2. It skips the first
        /// character and compares the next six: "X639600..." gives "639600", which is listed, so
        /// STORED_VALUE. Any other six characters, or fewer than six, give CREDIT. Contains
        /// compares whole strings, so the "6396**" entry only matches those literal asterisks. A
        /// null cardData throws and is only logged.
        /// </summary>
        public void GetCardDataType(CardData cardData)
        {
            List<string> prefix = new List<string>()
                {
                    "639621", "639600", "6396**" // FIS testing
                };
            try
            {
                if (!string.IsNullOrEmpty(cardData.Track2Masked))
                {
                    if (prefix.Contains(new string(cardData.Track2Masked.Substring(1).Take(6).ToArray())))
                    {
                        cardData.CardType = CardType.STORED_VALUE;
                    }
                    else
                    {
                        cardData.CardType = CardType.CREDIT;
                    }
                }
                else
                {
                    // With no masked track the card type is left as it was and only an error is
                    // logged.
                    logger.Error($"ELBENEX Attempt to get Card Type failed for Card Swipe - No valid payment information entered");
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred while deterimining Card Type");
            }

        }
        /// <summary>
        /// Capability answers are constants. Barcode payment, promotion codes, offline credit and
        /// device-driven mode are reported as unsupported, and IsBarcodePayment rejects every
        /// barcode.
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
        /// <summary>
        /// Fingerprint, NFC and account management are reported as supported regardless of the
        /// reader or configuration.
        /// </summary>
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
        public bool HasAccountManagement()
        {
            return true;
        }
    }
}
