/*
 * Runs card payments, balance lookups and stored-value reloads for a Nayax setup, using a payment
 * terminal for sales and the Nayax Lynx web API for card accounts. ProcessTransaction chooses the
 * path by transaction type. Sales go to CreditSale, which starts a terminal session and blocks on
 * two wait handles that the terminal's event handlers signal, passing results through shared flag
 * fields. Balance lookups and reloads build HTTP requests with GetClientRequest, which creates the
 * shared HttpClient on first use and then calls GetToken for a fresh bearer token. Each path
 * writes its outcome onto the TransactionData and persists it through the credit handler service.
 */
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Service.CreditHandler.NayaxDto;
using Newtonsoft.Json;
using static System.Net.Mime.MediaTypeNames;
using System.Security.Policy;
using DataModel;

namespace Service.CreditHandler
{
    public class Nayax : ICreditHandlerClient
    {
        /// <summary>
        /// Terminal, persistence service and settings source are supplied through the constructor
        /// and kept for the object's lifetime.
        /// </summary>
        INayaxTerminal nayaxTerminal;
        ICreditHandlerService creditHandlerService;
        IConfigurationService configurationService;

        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Bearer token from the latest successful GetToken call. GetClientRequest calls GetToken
        /// for every request, so the token is fetched again before each API call.
        /// </summary>
        private string token;
        private DateTime tokenExpiration;

        public string StoredValueName { get; private set; }

        /// <summary>
        /// session is signalled by the SessionBegin handler and terminal by the
        /// SaleTransactionCompleted handler. CreditSale waits on session first and then on
        /// terminal, and AutoResetEvent clears each one after a single wait returns.
        /// </summary>
        private AutoResetEvent terminal;
        private AutoResetEvent session;

        /// <summary>
        /// Written by the terminal event handlers and read by CreditSale once its waits end.
        /// CreditSale sets both timeout flags to true before each sale, and only the handlers clear
        /// them.
        /// </summary>
        private bool transactionResult;
        private bool timedOut;
        private bool sessionTimedOut;

        /// <summary>
        /// Created lazily by GetClientRequest and reused afterwards. GetToken and the API methods
        /// send through this instance, so it has to exist before they run.
        /// </summary>
        private HttpClient client;

        public Nayax(INayaxTerminal nayaxTerminal, ICreditHandlerService creditHandlerService, IConfigurationService configuration)
        {
            this.nayaxTerminal = nayaxTerminal;
            this.creditHandlerService = creditHandlerService;
            this.configurationService = configuration;
            StoredValueName = "Nayax";
            terminal = new AutoResetEvent(false);
            session = new AutoResetEvent(false);
            // MinValue marks that no token has been obtained yet.
            this.tokenExpiration = DateTime.MinValue;
        }

        /// <summary>
        /// Returns null if building the request throws; the exception is logged and not rethrown.
        /// </summary>
        public HttpRequestMessage GetClientRequest(HttpMethod method, string action, Dictionary<string, string> query = null)
        {
            HttpRequestMessage request = null;
            string uri = configurationService.GetValue(SettingNames.CREDITHANDLER_NAYAXLYNX_URL);
            try
            {
                // Get new HttpClient if we are starting a new request 
                if (client == null)
                {
                    // These ServicePointManager settings apply to the whole process: TLS 1.2, and
                    // DNS entries are refreshed after one minute.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    ServicePointManager.DnsRefreshTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
                    client = new HttpClient(new HttpClientHandler
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate
                    });
                }

                // Update URI 
                if (!uri.EndsWith("/"))
                {
                    // The trailing slash makes the action a path segment: a base of ".../api"
                    // becomes ".../api/", so "token/auth" resolves to ".../api/token/auth".
                    uri += "/";
                }

                String queryString = String.Empty;
                Uri finalUri;

                // If there are query parameters build a query string and append it to the URI
                if (query != null && query.Count > 0)
                {
                    using (FormUrlEncodedContent queryContent = new FormUrlEncodedContent(query))
                    {
                        // FormUrlEncodedContent joins the pairs as key=value with '&' and
                        // URL-encodes them, so spaces become '+'. For example {"CardCredit","5"}
                        // yields "?CardCredit=5".
                        queryString = "?" + queryContent.ReadAsStringAsync().Result;
                    }
                }

                finalUri = new Uri(uri + action + queryString);
                logger.Info("Nayax Lynx GetClientRequest: " + uri + action + queryString);

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // Create Request
                request = new HttpRequestMessage(method, finalUri);

                // Always add token
                GetToken();
                // The header takes whatever the token field holds after the GetToken call above.
                request.Headers.Add("Authorization", "Bearer " + this.token);
                request.Headers.Add("Accept", "application/json");

                // A one-minute lease makes pooled connections to this endpoint close and reopen,
                // so they pick up the DNS refresh set above.
                ServicePointManager.FindServicePoint(finalUri).ConnectionLeaseTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
            }
            catch (Exception ex)
            {
                // If we are unable to build the client request, this is a FAILURE
                logger.Error(ex, $"An unhandled exception occurred while creating a Nayax Lynx request for {uri} on action:{action}");
            }

            return request;
        }

        /// <summary>
        /// Get an access token for the Nayax Lynx service. 
        /// Token gets stored off for future requests until refreshed 
        /// </summary>
        /// <returns>Success/Failure boolean that the operation was successful</returns>
        public bool GetToken()
        {
            // Only an exception leaves this false. Any completed exchange, including a non-success
            // status, returns true at the end of the try block.
            bool returnVal = false;
            String action = "token/auth";
            string uri = configurationService.GetValue(SettingNames.CREDITHANDLER_NAYAXLYNX_URL);

            try
            {
                // Unlike GetClientRequest, a null setting is tolerated here. The Uri constructor
                // below then receives only the action text.
                if (uri != null && !uri.EndsWith("/"))
                {
                    uri += "/";
                }

                //Create request
                logger.Info("Nayax Lynx GetToken: " + uri + action);
                Uri finalUri = new Uri(uri + action);
                // The body sends the configured credentials and token id, plus a requested expiry
                // twelve hours ahead written in the "u" pattern. That pattern prints the DateTime
                // with a trailing Z and does not convert it.
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, finalUri);
                ServicePointManager.FindServicePoint(finalUri).ConnectionLeaseTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
                request.Headers.Add("Accept", "application/json");


                //Create DTO
                TokenRequestDto dto = new TokenRequestDto()
                {
                    Usr = configurationService.GetValue(SettingNames.CREDITHANDLER_NAYAXLYNX_USERNAME),
                    Pwd = configurationService.GetValue(SettingNames.CREDITHANDLER_NAYAXLYNX_PASSWORD),
                    ExpirationUTC = DateTime.Now.AddHours(12).ToString("u"),
                    TokenId = configurationService.GetValue(SettingNames.CREDITHANDLER_NAYAXLYNX_TOKENID)
                };

                //Add request Content from DTO as JSON
                request.Content = new StringContent(JsonConvert.SerializeObject(dto), Encoding.UTF8, "application/json");

                //Send Request and handle response 
                Task<HttpResponseMessage> postTask = client.SendAsync(request);
                // Blocking waits make this synchronous, so each caller thread is held until the
                // response body has been read.
                postTask.Wait();
                Task<string> readResultTask = postTask.Result.Content.ReadAsStringAsync();
                readResultTask.Wait();

                // On a non-success status the previous token and expiry stay in place.
                if (postTask.Result.IsSuccessStatusCode)
                {
                    TokenResponseDto result = JsonConvert.DeserializeObject<TokenResponseDto>(readResultTask.Result);
                    this.token = result.Token;

                    // If parsing fails, TryParse sets tokenExpiration to DateTime.MinValue.
                    if (!DateTime.TryParse(result.ExpirationUTC, out tokenExpiration))
                    {
                        logger.Error("Unable to parse tokenExpiration");
                    }
                    else
                    {
                        // TryParse turns a string ending in Z into local time, so converting it
                        // back here keeps the expiry in UTC.
                        tokenExpiration = tokenExpiration.ToUniversalTime();
                    }
                }

                returnVal = true;
            }
            catch (Exception ex)
            {
                // If we are unable to parse token, any future usages will fail
                logger.Error(ex, $"An unhandled exception occurred while attempting to obtain a Nayax token @ {uri} on action:{action}");
            }

            return returnVal;
        }

        /// <summary>
        /// Batching is not performed for this handler; the list is ignored.
        /// </summary>
        public void BatchTransactions(List<TransactionData> transactions)
        {
        }

        public bool IsBarcodePayment(string barcode)
        {
            // Barcode payments are not supported, so no barcode is ever recognised.
            return false;
        }

        public bool HasBarcodePayment()
        {
            return false;
        }

        public void GetCardDataType(CardData cardData)
        {
            // Every card is reported as a credit card, whatever data it carries.
            cardData.CardType = Service.Device.CardType.CreditCard;
            return;
        }

        public void ProcessTransaction(TransactionData transaction)
        {
            // The attempt is recorded before any processing, and the transaction is flagged
            // Offline on every path.
            creditHandlerService.NewAttempt(transaction);
            transaction.Offline = true;

            switch (transaction.TransactionType)
            {
                case TransactionType.Sale:
                    //Handle Zero Total Transaction
                    if (transaction.GetGrandTotal() > 0)
                    {
                        // Only a positive grand total reaches the terminal; a total of zero or
                        // less never starts a terminal session.
                        transaction.Sale.PaymentTypeId = PaymentTypes.CreditCard;
                        CreditSale(transaction);
                    }
                    else
                    {
                        // A zero total succeeds at once, with the current Unix time in seconds as
                        // its id.
                        transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                        transaction.TransactionResult = $"SUCCESS - Zero amount transaction {transaction.TransactionId}";
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                        //This is a Zero Dollar Sale so ALSO need to Save to Sales
                        if (transaction.ReloadAmount == 0)
                        {
                            // The sales record is written only when nothing is being reloaded. A
                            // zero total that carries a reload amount goes to the transaction log
                            // only.
                            creditHandlerService.SaveSalesToDB(transaction);
                        }
                        creditHandlerService.SaveToDB(transaction);
                    }

                    break;

                case TransactionType.AccountInfo:
                    GetAccountInfo(transaction);
                    break;

                case TransactionType.Reload:
                    StoredValueLoad(transaction);
                    break;

                default:
                    // An unrecognised type fails immediately without contacting the terminal or
                    // the API.
                    logger.Error("Nayax - Transaction Type: " + transaction.TransactionType.ToString() + " - is unknown");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                    break;
            }

            // If a handler left the status at PROCESSING, it is recorded as SUBMITTED. Examples
            // are a reload of zero or less, or an exception caught inside GetAccountInfo or
            // StoredValueLoad.
            if (transaction.Status == CreditHandlerTransactionStatus.PROCESSING)
            {
                transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Reversals always fail. The status is set here but not saved to the database, unlike the
        /// failure paths in ProcessTransaction.
        /// </summary>
        public void CreditReversal(TransactionData transaction)
        {
            logger.Error("NAYAX - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported");
            transaction.TransactionResult = "NAYAX - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported";
            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            return;
        }

        /// <summary>
        /// Looks up the card balance with a GET request and saves SUCCESS or FAILURE by status
        /// code. An exception leaves the status unchanged.
        /// </summary>
        private void GetAccountInfo(TransactionData transaction)
        {
            try
            {
                // Get card token
                string token = transaction.GetStoredValueCardNumber();

                //Create request to service
                HttpRequestMessage request = GetClientRequest(HttpMethod.Get, "cards/" + token + "/credit", null);

                //Send request 
                Task<HttpResponseMessage> postTask = client.SendAsync(request);
                postTask.Wait();
                Task<string> readResultTask = postTask.Result.Content.ReadAsStringAsync();
                readResultTask.Wait();
                // Appends the status and body length to the result, for example "(200 OK)
                // Length:15".
                transaction.TransactionResult += $"({(int)postTask.Result.StatusCode} {postTask.Result.ReasonPhrase}) Length:{readResultTask.Result.Length}";

                //Handle Response
                if (postTask.Result.IsSuccessStatusCode)
                {
                    // The body must be a JSON object whose values all parse as decimals. For
                    // {"value": 12.50} the balance is 12.50.
                    Dictionary<string, decimal> dataDictionary = JsonConvert.DeserializeObject<Dictionary<string, decimal>>(readResultTask.Result);

                    decimal balance = 0;
                    // When the key is missing, TryGetValue sets balance to 0. The lookup is still
                    // recorded as SUCCESS with a zero balance.
                    if (!dataDictionary.TryGetValue("value", out balance))
                    {
                        logger.Error("Unable to parse balance");
                    }

                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        AccountId = token,
                        Balance = balance,
                        Attributes = new Dictionary<string, string>()
                    };

                    // The "c" format uses the current culture's currency symbol and separators.
                    logger.Info($"GetAccountInfo Success: AccountId: {token} Balance: {balance.ToString("c")}");
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transaction);
                }
                else //Failure
                {
                    logger.Error($"GetAccountInfo Error: ({postTask.Result.StatusCode} { postTask.Result.ReasonPhrase})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                // Status is neither changed nor saved here, so ProcessTransaction's PROCESSING
                // check decides what is recorded.
                logger.Error(ex, "An unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Reload a Nayax stored value card
        /// </summary>
        /// <param name="transaction">The transaction holding the card and the amount to be added to it</param>
        public void StoredValueLoad(TransactionData transaction)
        {
            try
            {
                // A reload amount of zero or less sends nothing and changes no status.
                if (transaction.ReloadAmount > 0)
                {
                    string token = transaction.GetStoredValueCardNumber();
                    string sitename = configurationService.GetValue(SettingNames.NAME);

                    //Create request to service
                    Dictionary<string, string> loadQueryContent = new Dictionary<string, string>()
                    {
                        {"CardCredit", transaction.ReloadAmount.ToString() },
                        {"CreditChangeRemarks", sitename + "-cashReload" },

                    };
                    // The amount and remarks travel as query parameters. A 5.00 reload at a site
                    // named Store1 yields
                    // "?CardCredit=5.00&CreditChangeRemarks=Store1-cashReload". ToString uses the
                    // current culture, so the decimal separator follows it.
                    HttpRequestMessage request = GetClientRequest(HttpMethod.Post, "cards/" + token + "/credit/add", loadQueryContent);

                    //Send request 
                    Task<HttpResponseMessage> postTask = client.SendAsync(request);
                    postTask.Wait();
                    Task<string> readResultTask = postTask.Result.Content.ReadAsStringAsync();
                    readResultTask.Wait();
                    // The full response body is appended to the result, not just its length.
                    transaction.TransactionResult += $"({(int)postTask.Result.StatusCode} {postTask.Result.ReasonPhrase}) {readResultTask.Result}";

                    /// Handle response 
                    /// The nayax Add credit does not return a detailed object of the entire cards information
                    /// Nayax Lynx API guide has Add credit equal to 'Stored value Credit' and States that it returns a number value without details: ie no balance
                    if (postTask.Result.IsSuccessStatusCode)
                    {
                        // A body of {"value": 20} gives a logged balance of 20. A missing key
                        // gives 0, as in GetAccountInfo.
                        Dictionary<string, decimal> dataDictionary = JsonConvert.DeserializeObject<Dictionary<string, decimal>>(readResultTask.Result);

                        decimal balance = 0;
                        if (!dataDictionary.TryGetValue("value", out balance))
                        {
                            logger.Error("Unable to parse balance");
                        }

                        logger.Info($"Reload Success: AccountId: {token} New Available Balance: {balance.ToString("c")}");
                        transaction.StoredValueInfo = new AccountInfo()
                        {
                            AccountId = token,
                            Balance = balance,
                            Attributes = new Dictionary<string, string>()
                        };
                        // The API returns no id here, so the local time in "u" format serves as
                        // the transaction id.
                        transaction.TransactionId = DateTime.Now.ToString("u");
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        // The reload record is saved first, then the transaction log.
                        creditHandlerService.SaveReloadToDB(transaction);
                        creditHandlerService.SaveToDB(transaction);
                    }
                    else //Failure
                    {
                        // The error JSON is read from the first '{' onward, so any text before it
                        // is skipped. A body with no '{' makes Substring throw, and the catch
                        // below handles it.
                        DeclinedResponseDto chError = JsonConvert.DeserializeObject<DeclinedResponseDto>(readResultTask.Result.Substring(readResultTask.Result.IndexOf("{")));
                        logger.Error($"Heartland Reload Failure: ({(int)postTask.Result.StatusCode} {postTask.Result.ReasonPhrase})  {chError.code}: {chError.message}");
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the status unchanged; ProcessTransaction then applies its
                // PROCESSING check.
                logger.Error(ex, "StoredValueLoad Error - An unhandled exception has occurred while trying to reload a stored value card");
            }
        }

        /// <summary>
        /// Runs one sale on the terminal and blocks the caller until the terminal reports a result
        /// or the waits time out. The shared flags and wait handles make this one sale at a time
        /// per instance.
        /// </summary>
        public void CreditSale(TransactionData transaction)
        {
            // Start from failure and timeout; only the event handlers can change these values.
            transactionResult = false;
            timedOut = true;
            sessionTimedOut = true;

            // Reset clears any signal left over from an earlier sale, so a stale Set cannot end
            // these waits early.
            terminal.Reset();
            session.Reset();

            // Handlers are attached before SaleSession, so events raised straight after the
            // session starts are still caught.
            nayaxTerminal.SessionBegin += NayaxTerminal_SessionBegin;
            nayaxTerminal.SaleTransactionCompleted += NayaxTerminal_SaleTransactionCompleted;

            nayaxTerminal.SaleSession(transaction.GetGrandTotal());

            int sessionTimeout = configurationService.GetValue(SettingNames.DEVICES_NAYAXTERMINALSESSIONTIMEOUT, 30);
            // The session wait is at least 30 seconds: a setting of 10 becomes 30, while 45 stays
            // 45.
            sessionTimeout = sessionTimeout > 30 ? sessionTimeout : 30;

            int timeout = configurationService.GetValue(SettingNames.DEVICES_NAYAXTERMINALTIMEOUT, 15);
            // The completion wait is at least 15 seconds, so with defaults a sale can block for up
            // to 45 seconds.
            timeout = timeout > 15 ? timeout : 15;

            session.WaitOne(sessionTimeout * 1000);

            // The completion wait runs only if the terminal reported the session start; otherwise
            // the sale fails right away with timedOut still true.
            if (!sessionTimedOut)
            {
                terminal.WaitOne(timeout * 1000);
            }

            // Handlers are removed before the result is read, so later terminal events cannot
            // alter a finished sale.
            nayaxTerminal.SaleTransactionCompleted -= NayaxTerminal_SaleTransactionCompleted;
            nayaxTerminal.SessionBegin -= NayaxTerminal_SessionBegin;

            if (transactionResult)
            {
                // On success the id comes from the transaction's own timestamp, and the sales
                // record is saved.
                transaction.TransactionId = transaction.GenerateTimestamp().ToString();
                transaction.TransactionResult = "SUCCESS " + transaction.GetGrandTotal().ToString("c");
                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                creditHandlerService.SaveSalesToDB(transaction);
            }

            else
            {
                // A declined sale or a timeout cancels the terminal session. The result text adds
                // " - TIMED OUT" when no completion event arrived.
                nayaxTerminal.CancelSession();
                transaction.TransactionResult = "FAILURE" + (timedOut ? " - TIMED OUT" : "");
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            }

            // The transaction log entry is saved for both success and failure.
            creditHandlerService.SaveToDB(transaction);
        }

        private void NayaxTerminal_SessionBegin(object sender, EventArgs e)
        {
            // The flag is set before Set, so CreditSale reads false once its wait returns.
            sessionTimedOut = false;
            session.Set();
        }

        private void NayaxTerminal_SaleTransactionCompleted(object sender, bool transactionResult)
        {
            // The terminal's result is stored and timedOut is cleared before waking CreditSale, so
            // both values are in place when it resumes.
            this.transactionResult = transactionResult;
            timedOut = false;
            terminal.Set();
        }

        public bool HasPromotionCodes()
        {
            return false;
        }

        public bool HasFingerprint()
        {
            return false;
        }

        public bool HasNFC()
        {
            return false;
        }

        public bool HasOfflineCC()
        {
            return false;
        }

        public bool DeviceDriven()
        {
            // Sales are driven by the physical terminal rather than by typed card data.
            return true;
        }

        public bool HasAccountManagement()
        {
            // Account management is reported as available; GetAccountInfo and StoredValueLoad
            // above handle those requests.
            return true;
        }
    }
}
