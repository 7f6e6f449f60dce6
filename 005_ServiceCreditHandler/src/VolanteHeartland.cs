/*
 * Routes kiosk payments: stored-value payments go to a Volante service over HTTP as a chain of XML
 * calls, and card sales and reversals go to a Heartland handler. ProcessTransaction picks the
 * route. ProcessAccountPayment calls SetCustomerId, which calls AddItemToTrans, then
 * CreateTableTransaction, GetCustomer and GetSession, so requests go out as login, customer
 * lookup, table creation, item add, customer assignment and payment. Each step sends its own
 * request only if the step beneath it succeeded, and it hands the session, customer and
 * table-transaction ids onward through instance fields.
 */
using Common;
using DataModel;
using Newtonsoft.Json;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using Service.Session;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Service.CreditHandler
{
    using Service.CreditHandler.Helpers;
    using Service.CreditHandler.Volante;
    using System.Xml.Serialization;

    public class VolanteHeartland : ICreditHandlerClient
    {
        #region Variables

        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        private ICreditHandlerService creditHandlerService;
        private IConfigurationService configurationService;
        private Heartland heartland;
        private bool offlineCC;
        private string kioskName;

        /// <summary>
        /// Created once by GetHttpClient and reused for every Volante request.
        /// </summary>
        private HttpClient client;
        /// <summary>
        /// Barcode prefixes from a comma-separated setting. Empty entries are dropped, so "AB,,CD"
        /// yields AB and CD.
        /// </summary>
        private List<string> volantePrefix;
        private string volanteUrl;
        private string volanteUsername;
        private string volantePassword;
        private string volanteTableName;
        private string volanteMenuItemId;
        private string volanteTerminalId;
        /// <summary>
        /// Set by GetSession and sent by every later request. GetCustomer always logs in again, so
        /// each payment overwrites it.
        /// </summary>
        private string volanteSessionId;
        /// <summary>
        /// Set by GetCustomer from the lookup reply, and sent again by SetCustomerId and
        /// ProcessAccountPayment.
        /// </summary>
        private string volanteCustomerId;
        /// <summary>
        /// Set by CreateTableTransaction. AddItemToTrans uses that method's return value, while
        /// SetCustomerId and ProcessAccountPayment read this field for both the table and the
        /// transaction id.
        /// </summary>
        private string volanteTableTransactionId;
        /// <summary>
        /// Read from configuration with a default of false, and decides whether the payment request
        /// carries an allowOverdraft element.
        /// </summary>
        private bool volanteAllowOverdraft;

        #endregion Variables

        public string StoredValueName { get; private set; }

        /// <summary>
        /// Volante
        /// </summary>
        public VolanteHeartland(ICreditHandlerService creditHandlerService, Heartland heartland, IConfigurationService configurationService)
        {
            this.heartland = heartland;
            this.configurationService = configurationService;
            this.creditHandlerService = creditHandlerService;

            this.StoredValueName = "Volante";
            // All settings are read once, here, so a configuration change applies only to a new
            // instance.
            this.kioskName = configurationService.GetValue(SettingNames.NAME);
            this.offlineCC = this.configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, false);
            this.volanteUrl = this.configurationService.GetValue(SettingNames.CREDITHANDLER_VOLANTE_URL);
            this.volanteMenuItemId = this.configurationService.GetValue(SettingNames.CREDITHANDLER_VOLANTE_MENUITEMID);
            this.volantePassword = this.configurationService.GetValue(SettingNames.CREDITHANDLER_VOLANTE_PASSWORD);
            this.volantePrefix = this.configurationService.GetValue(SettingNames.CREDITHANDLER_VOLANTE_PREFIX).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            this.volanteTableName = this.configurationService.GetValue(SettingNames.CREDITHANDLER_VOLANTE_TABLENAME);
            this.volanteTerminalId = this.configurationService.GetValue(SettingNames.CREDITHANDLER_VOLANTE_TABLENAME);
            this.volanteUsername = this.configurationService.GetValue(SettingNames.CREDITHANDLER_VOLANTE_USERNAME);
            this.volanteAllowOverdraft = this.configurationService.GetValue(SettingNames.CREDITHANDLER_VOLANTE_ALLOWOVERDRAFT, false);
        }

        #region Credit Processor Specific Functions
        public void BatchTransactions(List<TransactionData> transactions)
        {

        }

        /// <summary>
        /// Returns true when the barcode starts with any configured prefix. With prefixes "99" and
        /// "88", "99123" matches and "12399" does not. A null or empty barcode, or an empty prefix
        /// list, gives false.
        /// </summary>
        public bool IsBarcodePayment(string barcode)
        {
            bool isBarcode = false;
            if (!string.IsNullOrEmpty(barcode) && this.volantePrefix != null && volantePrefix.Any(barcode.StartsWith))
            {
                logger.Info("IsBarcodePayment = True " + barcode + " for Volante");
                isBarcode = true;
            }
            return isBarcode;
        }

        /// <summary>
        /// Reports barcode support unconditionally, even when no prefix is configured.
        /// </summary>
        public bool HasBarcodePayment()
        {
            return true;
        }
        #endregion Credit Processor Specific Functions

        #region Credit Card Functions
        /// <summary>
        /// Card typing, sales and reversals all pass straight to the Heartland handler.
        /// </summary>
        public void GetCardDataType(CardData cardData)
        {
            heartland.GetCardDataType(cardData);
        }

        public void CreditSale(TransactionData transaction)
        {
            heartland.CreditSale(transaction);
        }

        public void CreditReversal(TransactionData transaction)
        {
            heartland.CreditReversal(transaction);
        }
        #endregion Credit Card Functions

        #region Mandatory Elevate Credit Functions
        /// <summary>
        /// Records the attempt, marks the transaction offline, then dispatches by type.
        /// Stored-value payments go to the Volante chain and card payments to Heartland, while a
        /// sale whose grand total is zero or less completes locally with no remote call.
        /// </summary>
        public void ProcessTransaction(TransactionData transaction)
        {
            creditHandlerService.NewAttempt(transaction);
            transaction.Offline = true;

            switch (transaction.TransactionType)
            {
                case TransactionType.CREDIT:
                    // Each swipe is typed by Heartland before the routing checks below.
                    transaction.CardSwipes.ForEach(x => { GetCardDataType(x); });

                    if (transaction.IsStoredValue())
                    {
                        if (transaction.TransactionMethod == TransactionMethod.BARCODE)
                        {
                            // A stored-value payment entered by barcode is recorded with the
                            // barcode payment type, and other stored-value payments keep their
                            // type.
                            transaction.Sale.PaymentTypeId = PaymentTypes.BARCODE;
                        }
                        ProcessAccountPayment(transaction);
                    }
                    else if (transaction.GetGrandTotal() > 0) { heartland.CreditSale(transaction); }
                    else
                    {
                        // The id is the current Unix time in seconds, as text.
                        transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                        transaction.TransactionResult = $"SUCCESS - Zero amount transaction {transaction.TransactionId}";
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        // Sales records are saved only when there is no reload amount, but the
                        // transaction itself is saved either way.
                        if (transaction.ReloadAmount == 0) creditHandlerService.SaveSalesToDB(transaction);
                        creditHandlerService.SaveToDB(transaction);
                    }

                    break;
                case TransactionType.REVERSAL:
                    transaction.CardSwipes.ForEach(x => { GetCardDataType(x); });

                    // Stored-value reversals fail at once with no Volante request, and only card
                    // reversals reach Heartland.
                    if (transaction.IsStoredValue())
                    {
                        logger.Error($"Volante - Transaction Type: {transaction.TransactionType.ToString() } - is not supported for Volante");
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                    }
                    else { heartland.CreditReversal(transaction); }

                    break;

                default:
                    logger.Error($"VeCashCard - Transaction Type: {transaction.TransactionType.ToString()} - is unknown");
                    // Any type other than CREDIT or REVERSAL is saved as FAILURE.
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                    break;
            }

            // A status still at PROCESSING after dispatch is promoted to SUBMITTED and saved
            // again. The stored-value chain can leave it there when the login fails, because that
            // path appends an error but never sets Status.
            if (transaction.Status == CreditHandlerTransactionStatus.PROCESSING)
            {
                transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Builds the shared client on first use; later calls change nothing.
        /// </summary>
        public void GetHttpClient()
        {
            if (this.client == null)
            {
                // ServicePointManager settings are process-wide, so TLS 1.2 and the DNS refresh
                // apply to every HTTP connection in the process, not only this client.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.DnsRefreshTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
                // Replies compressed with gzip or deflate are decompressed before the body is
                // read.
                this.client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate });

                // Sends the body at once instead of waiting for a 100-Continue reply.
                client.DefaultRequestHeaders.ExpectContinue = false;
                // A request taking longer than 10 seconds is cancelled. The exception comes out of
                // Wait in the calling step and is logged by its catch, so that step returns empty
                // or false.
                client.Timeout = TimeSpan.FromSeconds(10);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            }
        }

        /// <summary>
        /// Builds a POST-ready request with HTTP Basic credentials. On any exception, such as a
        /// malformed url, it logs and returns null, and the caller's Content assignment then throws
        /// into the caller's own catch.
        /// </summary>
        public HttpRequestMessage GetClientRequest(HttpMethod method, string url, string authorization)
        {
            HttpRequestMessage requestMessage = null;
            Uri uri = null;
            try
            {
                this.GetHttpClient();
                uri = new Uri(url);

                requestMessage = new HttpRequestMessage(method, uri);

                // Credentials are "user:password" as ASCII bytes in base64, so "ab:cd" becomes
                // "YWI6Y2Q=".
                var base64 = Convert.ToBase64String(Encoding.ASCII.GetBytes(authorization));
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Basic", base64);

                // Connections to this endpoint are closed after a one-minute lease, so later
                // requests open fresh connections.
                ServicePointManager.FindServicePoint(uri).ConnectionLeaseTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception occurred while creating a request " + url);
            }
            return requestMessage;
        }

        /// <summary>
        /// Logs in with the configured user and password, which are sent in both the Basic header
        /// and the body. On code "0" it returns the session id and stores it in the field;
        /// otherwise it returns empty. Failures append the HTTP status or the reply's error to
        /// TransactionResult but leave Status unchanged, and nothing is saved here.
        /// </summary>
        public string GetSession(TransactionData transaction)
        {
            // This local shadows the field, and both receive the id on success.
            string volanteSessionId = string.Empty;
            try
            {
                logger.Info("Volante GetSession: " + this.volanteUrl);
                var authorization = this.volanteUsername + ":" + this.volantePassword;
                var requestMessage = this.GetClientRequest(HttpMethod.Post, this.volanteUrl, authorization);
                var content = new request()
                {
                    apiName = "login",
                    apiCategory = "general",
                    parameters = new requestParameters()
                    {
                        user = new attributeValue { value = this.volanteUsername },
                        password = new attributeValue { value = this.volantePassword },
                    }
                }.ToXml();

                requestMessage.Content = new StringContent(content, Encoding.UTF8, "application/json");
                // Bodies are appended, so after a full payment TransactionRequest holds all six
                // request bodies in call order.
                transaction.TransactionRequest += content;
                // Blocks the calling thread until the reply and its body are read. Any exception,
                // including the timeout, comes out of Wait wrapped and lands in the catch.
                var taskResult = this.client.SendAsync(requestMessage);
                taskResult.Wait();

                var taskContent = taskResult.Result.Content.ReadAsStringAsync();
                taskContent.Wait();
                // Only a success status leads to parsing. Otherwise the response text and numeric
                // status are appended, for example ending in "401)".
                if (taskResult.Result.IsSuccessStatusCode)
                {
                    transaction.TransactionResult += taskContent.Result;
                    var volanteResult = taskContent.Result.FromXml();
                    // A null parse result counts as a failed reply.
                    if (volanteResult != null)
                    {
                        // Code "0" is the only success value. Any other code appends the reply's
                        // error through responseError.ToString.
                        if (volanteResult?.error.code == "0")
                        {
                            volanteSessionId = this.volanteSessionId = volanteResult.data.session.id;
                            logger.Info("Volante getSessionId - SUCCESS Session " + this.volanteSessionId);
                        }
                        else
                        {
                            transaction.TransactionResult += string.Format("{0}", volanteResult.error);
                            logger.Error("Volante getSessionId - Unable to parse sessionId");
                        }
                    }
                    else { logger.Error("Volante getSessionId - Unable to parse sessionId"); }
                }
                else
                {
                    transaction.TransactionResult += string.Format("HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode);
                    logger.Error(string.Format("Volante getSessionId - HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode));
                }
            }
            catch (Exception ex) { logger.Error(ex, "An unhandled exception occurred while attempting to obtain a Volante SessionId @ " + this.volanteUrl); }
            return volanteSessionId;
        }

        /// <summary>
        /// Looks up the customer for the stored-value card after a fresh login, and returns the
        /// customer id, also stored in the field, or empty. Unlike GetSession it sets FAILURE on
        /// any lookup error. It saves the transaction once whether or not the lookup ran.
        /// </summary>
        public string GetCustomer(TransactionData transaction)
        {
            string volanteCustomerId = string.Empty;

            try
            {
                // Every call logs in again, so each payment uses its own session.
                string volanteSessionId = GetSession(transaction);
                if (!string.IsNullOrEmpty(volanteSessionId))
                {
                    logger.Info("Volante getCustomerSummary: " + this.volanteUrl);
                    var authorization = this.volanteUsername + ":" + this.volantePassword;
                    var requestMessage = this.GetClientRequest(HttpMethod.Post, this.volanteUrl, authorization);
                    // Barcode-entered numbers are wrapped as "%" + number + "?", so 12345 is sent
                    // as "%12345?". Other entry methods send the number as is.
                    string value = transaction.TransactionMethod == TransactionMethod.BARCODE ? "%" + transaction.GetStoredValueCardNumber() + "?" : transaction.GetStoredValueCardNumber();
                    var content = new request()
                    {
                        apiName = "CRM.getCustomerSummary",
                        apiCategory = "crm",
                        parameters = new requestParameters()
                        {
                            session = new attributeId { id = volanteSessionId },
                            scanStr = new attributeValue { value = value }
                        }
                    }.ToXml();

                    requestMessage.Content = new StringContent(content, Encoding.UTF8, "application/json");
                    transaction.TransactionRequest += content;
                    var taskResult = this.client.SendAsync(requestMessage);
                    taskResult.Wait();
                    var taskContent = taskResult.Result.Content.ReadAsStringAsync();
                    taskContent.Wait();
                    if (taskResult.Result.IsSuccessStatusCode)
                    {
                        transaction.TransactionResult += taskContent.Result;
                        var volanteResult = taskContent.Result.FromXml();
                        if (volanteResult != null)
                        {
                            if (volanteResult?.error.code == "0")
                            {
                                volanteCustomerId = this.volanteCustomerId = volanteResult.data.customerId.value;
                                logger.Info("Volante getCustomerSummary - SUCCESS Session " + this.volanteSessionId + ", Customer " + this.volanteCustomerId);
                            }
                            else
                            {
                                // From this step on, a reply error, an unparsed reply or an HTTP
                                // failure each sets FAILURE.
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                transaction.TransactionResult += string.Format("{0}", volanteResult.error);
                                logger.Error("Volante getCustomerSummary - Unable to parse customerId");
                            }
                        }
                        else
                        {
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            logger.Error("Volante getCustomerSummary - Unable to parse customerId");
                        }
                    }
                    else
                    {
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        transaction.TransactionResult += string.Format("HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode);
                        logger.Error(string.Format("Volante getCustomerSummary - HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode));
                    }
                }
                else
                {
                    // A failed login only logs here, and Status is not changed.
                    logger.Error("Volante GetSession Failure");
                }
                // Saved after every attempt, success or failure, unless an exception skipped this
                // line.
                creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception ex) { logger.Error(CommonValues.UNHANDLED_EXCEPTION_MSG, ex); }

            return volanteCustomerId;
        }

        /// <summary>
        /// Opens a table transaction for the customer found by GetCustomer, registered with the
        /// configured terminal and table name. It returns the new id, also kept in the field, or
        /// empty. The request reuses the session id that the login inside GetCustomer stored in the
        /// field.
        /// </summary>
        public string CreateTableTransaction(TransactionData transaction)
        {
            string volanteTableTransactionId = string.Empty;

            try
            {
                // Only the emptiness of GetCustomer's result gates this call; the customer and
                // session ids are read back from the fields.
                if(!string.IsNullOrEmpty(GetCustomer(transaction)))
                {
                    logger.Info("Volante CreateTableTransaction: " + this.volanteUrl);
                    var authorization = this.volanteUsername + ":" + this.volantePassword;
                    var requestMessage = this.GetClientRequest(HttpMethod.Post, this.volanteUrl, authorization);
                    var content = new request()
                    {
                        apiName = "POSTransaction.createTableTransaction",
                        apiCategory = "pos.trans",
                        parameters = new requestParameters()
                        {
                            session = new attributeId { id = this.volanteSessionId },
                            createTableTransaction = new createTableTransaction()
                            {
                                registerToTerm = this.volanteTerminalId,
                                tableName = this.volanteTableName
                            }
                        }
                    }.ToXml();

                    requestMessage.Content = new StringContent(content, Encoding.UTF8, "application/json");
                    transaction.TransactionRequest += content;
                    var taskResult = this.client.SendAsync(requestMessage);
                    taskResult.Wait();
                    var taskContent = taskResult.Result.Content.ReadAsStringAsync();
                    taskContent.Wait();
                    if (taskResult.Result.IsSuccessStatusCode)
                    {
                        transaction.TransactionResult += taskContent.Result;
                        var volanteResult = taskContent.Result.FromXml();
                        if (volanteResult != null)
                        {
                            if (volanteResult?.error.code == "0")
                            {
                                // SetCustomerId and ProcessAccountPayment read this field rather
                                // than a return value.
                                volanteTableTransactionId = this.volanteTableTransactionId = volanteResult.data.tableTransaction.id;
                                logger.Info("Volante CreateTableTransaction - SUCCESS Session " + this.volanteSessionId + ", Customer " + this.volanteCustomerId + ", tableTransactionId " + this.volanteTableTransactionId);
                            }
                            else
                            {
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                transaction.TransactionResult += string.Format("{0}", volanteResult.error);
                                logger.Error("Volante CreateTableTransaction - Unable to parse tableTransactionId");
                            }
                        }
                        else
                        {
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            logger.Error("Volante CreateTableTransaction - Unable to parse tableTransactionId");
                        }
                    }
                    else
                    {
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        transaction.TransactionResult += string.Format("HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode);
                        logger.Error(string.Format("Volante CreateTableTransaction - HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode));
                    }
                }
                else
                {
                    logger.Error("Volante GetCustomer Failure");
                }
                creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception ex) { logger.Error(CommonValues.UNHANDLED_EXCEPTION_MSG, ex); }
            return volanteTableTransactionId;
        }

        /// <summary>
        /// Adds the configured menu item, priced at the sale total, to the table transaction just
        /// created. Returns true only when the reply code is "0".
        /// </summary>
        public bool AddItemToTrans(TransactionData transaction)
        {
            bool success = false;
            try
            {
                // Runs the whole earlier chain. An empty id means some earlier step failed, and
                // this request is then skipped.
                string volanteTableTransactionId = CreateTableTransaction(transaction);
                if(!string.IsNullOrEmpty(volanteTableTransactionId))
                {
                    logger.Info("Volante AddItemToTrans: " + this.volanteUrl);
                    var authorization = this.volanteUsername + ":" + this.volantePassword;
                    var requestMessage = this.GetClientRequest(HttpMethod.Post, this.volanteUrl, authorization);
                    // priceOverride is GetSaleTotal().Total with two decimals, so 7.5 becomes
                    // "7.50". The payment step later charges GetGrandTotal instead.
                    var content = new request()
                    {
                        apiName = "POSTransaction.addItemToTrans",
                        apiCategory = "pos.trans",
                        parameters = new requestParameters()
                        {
                            session = new attributeId { id = this.volanteSessionId },
                            tableTrans = new tableTrans()
                            {
                                tableTransId = volanteTableTransactionId,
                                seat = new tableSeat()
                                {
                                    item = new seatItem()
                                    {
                                        menuItemId = this.volanteMenuItemId,
                                        priceOverride = transaction.GetSaleTotal().Total.ToString("0.00")
                                    }
                                }
                            }
                        }
                    }.ToXml();

                    requestMessage.Content = new StringContent(content, Encoding.UTF8, "application/json");
                    transaction.TransactionRequest += content;
                    var taskResult = this.client.SendAsync(requestMessage);
                    taskResult.Wait();
                    var taskContent = taskResult.Result.Content.ReadAsStringAsync();
                    taskContent.Wait();
                    if (taskResult.Result.IsSuccessStatusCode)
                    {
                        transaction.TransactionResult += taskContent.Result;
                        var volanteResult = taskContent.Result.FromXml();
                        if (volanteResult != null)
                        {
                            if (volanteResult?.error.code == "0")
                            {
                                // Success needs both a success HTTP status and code "0".
                                success = true;
                                logger.Info("Volante AddItemToTrans - SUCCESS Session " + this.volanteSessionId + ", Customer " + this.volanteCustomerId + ", tableTransactionId " + this.volanteTableTransactionId);
                            }
                            else
                            {
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                transaction.TransactionResult += string.Format("{0}", volanteResult.error);
                                logger.Error("Volante AddItemToTrans - Unable to parse response");
                            }
                        }
                        else
                        {
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            logger.Error("Volante AddItemToTrans - Unable to parse tableTransactionId");
                        }
                    }
                    else
                    {
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        transaction.TransactionResult += string.Format("HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode);
                        logger.Error(string.Format("Volante AddItemToTrans - HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode));
                    }
                }
                else
                {
                    logger.Error("Volante CreateTableTransaction Failure");
                }
                creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception ex) { logger.Error(CommonValues.UNHANDLED_EXCEPTION_MSG, ex); }
            return success;
        }

        /// <summary>
        /// Assigns the customer found by GetCustomer to the table transaction, and returns true
        /// only on code "0".
        /// </summary>
        public bool SetCustomerId(TransactionData transaction)
        {
            bool success = false;

            try
            {
                if (AddItemToTrans(transaction))
                {
                    logger.Info("Volante SetCustomerId: " + this.volanteUrl);
                    var authorization = this.volanteUsername + ":" + this.volantePassword;
                    var requestMessage = this.GetClientRequest(HttpMethod.Post, this.volanteUrl, authorization);
                    // The table-transaction id fills both id and transId, alongside the customer
                    // id from GetCustomer.
                    var content = new request()
                    {
                        apiName = "POSTransaction.setCustomerId",
                        apiCategory = "pos.trans",
                        parameters = new requestParameters()
                        {
                            session = new attributeId { id = this.volanteSessionId },
                            tableTransaction = new tableTransaction()
                            {
                                id = this.volanteTableTransactionId,
                                transId = this.volanteTableTransactionId,
                                customerId = this.volanteCustomerId
                            }
                        }
                    }.ToXml();

                    requestMessage.Content = new StringContent(content, Encoding.UTF8, "application/json");
                    transaction.TransactionRequest += content;
                    var taskResult = this.client.SendAsync(requestMessage);
                    taskResult.Wait();
                    var taskContent = taskResult.Result.Content.ReadAsStringAsync();
                    taskContent.Wait();
                    if (taskResult.Result.IsSuccessStatusCode)
                    {
                        transaction.TransactionResult += taskContent.Result;
                        var volanteResult = taskContent.Result.FromXml();
                        if (volanteResult != null)
                        {
                            if (volanteResult?.error.code == "0")
                            {
                                success = true;
                                logger.Info("Volante SetCustomerId - SUCCESS Session " + this.volanteSessionId + ", Customer " + this.volanteCustomerId + ", tableTransactionId " + this.volanteTableTransactionId);
                            }
                            else
                            {
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                transaction.TransactionResult += string.Format("{0}", volanteResult.error);
                                logger.Error("Volante SetCustomerId - Unable to parse response");
                            }
                        }
                        else
                        {
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            logger.Error("Volante SetCustomerId - Unable to parse tableTransactionId");
                        }
                    }
                    else
                    {
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        transaction.TransactionResult += string.Format("HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode);
                        logger.Error(string.Format("Volante SetCustomerId - HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode));
                    }
                }
                else
                {
                    logger.Error("Volante AddItemToTrans Failure");
                }
                creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception ex) { logger.Error(CommonValues.UNHANDLED_EXCEPTION_MSG, ex); }
            return success;
        }

        /// <summary>
        /// Top of the stored-value chain. Once SetCustomerId succeeds, it charges the grand total
        /// to the customer's account against the table transaction. On code "0" it stores the
        /// returned transId as TransactionId, marks SUCCESS and saves the sales records. Any
        /// failure after the request is sent sets FAILURE, and the transaction is saved once more
        /// at the end.
        /// </summary>
        public void ProcessAccountPayment(TransactionData transaction)
        {
            try
            {
                if (SetCustomerId(transaction))
                {
                    logger.Info("Volante ProcessAccountPayment: " + this.volanteUrl);
                    var authorization = this.volanteUsername + ":" + this.volantePassword;
                    var requestMessage = this.GetClientRequest(HttpMethod.Post, this.volanteUrl, authorization);
                    // The amount is GetGrandTotal with two decimals, so 20 becomes "20.00".
                    // allowOverdraft is an empty string when the setting is on and null when off,
                    // so only its presence carries the flag, while closeTable is always sent
                    // empty.
                    var content = new request()
                    {
                        apiName = "CRM.processAccountPayment",
                        apiCategory = "crm",
                        parameters = new requestParameters()
                        {
                            session = new attributeId { id = this.volanteSessionId },
                            customerId = new attributeValue { value = this.volanteCustomerId },
                            tableTransId = new attributeValue { value = this.volanteTableTransactionId },
                            transId = new attributeValue { value = this.volanteTableTransactionId },
                            amount = new attributeValue { value = transaction.GetGrandTotal().ToString("0.00") },
                            allowOverdraft = this.volanteAllowOverdraft ? string.Empty : null,
                            closeTable = string.Empty
                        }
                    }.ToXml();

                    requestMessage.Content = new StringContent(content, Encoding.UTF8, "application/json");
                    transaction.TransactionRequest += content;
                    var taskResult = this.client.SendAsync(requestMessage);
                    taskResult.Wait();
                    var taskContent = taskResult.Result.Content.ReadAsStringAsync();
                    taskContent.Wait();
                    if (taskResult.Result.IsSuccessStatusCode)
                    {
                        transaction.TransactionResult += taskContent.Result;
                        var volanteResult = taskContent.Result.FromXml();
                        if (volanteResult != null)
                        {
                            if (volanteResult?.error.code == "0")
                            {
                                // The id returned by the payment replaces any earlier
                                // TransactionId.
                                transaction.TransactionId = volanteResult.data.accountPayment.transId.value;
                                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                                // Sales records are saved only on success, while the plain
                                // SaveToDB below runs in every outcome.
                                creditHandlerService.SaveSalesToDB(transaction);
                                logger.Info("Volante ProcessAccountPayment - SUCCESS Session " + this.volanteSessionId + ", Customer " + this.volanteCustomerId + ", tableTransactionId " + this.volanteTableTransactionId);
                            }
                            else
                            {
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                transaction.TransactionResult += string.Format("{0}", volanteResult.error);
                                logger.Error("Volante ProcessAccountPayment - Unable to parse response");
                            }
                        }
                        else
                        {
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            logger.Error("Volante ProcessAccountPayment - Unable to parse response");
                        }
                    }
                    else
                    {
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        transaction.TransactionResult += string.Format("HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode);
                        logger.Error(string.Format("Volante ProcessAccountPayment - HttpResponse Error ({0} {1})", taskResult.Result, (int)taskResult.Result.StatusCode));
                    }
                }
                else
                {
                    // Any earlier step's failure lands here. That step has already set FAILURE
                    // unless the failure was the login.
                    logger.Error("Volante SetCustomerId Failure");
                }
                creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception ex) { logger.Error(CommonValues.UNHANDLED_EXCEPTION_MSG, ex); }
        }
        #endregion Mandatory Elevate Credit Functions

        #region Optional Elevate Credit Functions

        /// <summary>
        /// Constant capability flags: no promotion codes and no fingerprint.
        /// </summary>
        public bool HasPromotionCodes()
        {
            return false;
        }

        public bool HasFingerprint()
        {
            return false;
        }

        /// <summary>
        /// Offline card sales and NFC are reported as supported regardless of configuration.
        /// </summary>
        public bool HasOfflineCC()
        {
            return true;
        }

        public bool HasNFC()
        {
            return true;
        }

        #endregion Optional Elevate Credit Functions

        #region Device Driven

        /// <summary>
        /// Constant: not device-driven, and no account management.
        /// </summary>
        public bool DeviceDriven()
        {
            return false;
        }

        public bool HasAccountManagement()
        {
            return false;
        }

        #endregion Device Driven
    }
}
