/*
 * Sends payment transactions either to a stored-value web service over HTTP or to a wrapped
 * heartland handler, and records each outcome through the credit handler service.
 * ProcessTransaction is the entry point: it registers an attempt and then routes the transaction.
 * Stored-value sales go to CreditSale, other sales with a positive total go to the heartland
 * handler, and zero-total sales are approved and saved locally. Inquiries go to Inquiry, while
 * returns, reversals and refunds go to CreditReversal. CreditSale and Inquiry share one flow:
 * GetSessionId logs in or reuses a cached session, a preinit call yields a transaction id, and a
 * second call performs the sale or inquiry with that id. GetClientRequest builds every request and
 * creates the single HttpClient on first use, and the cached session id and its expiry are fields
 * shared by every call.
 */
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler.OneCardDto;
using Service.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace Service.CreditHandler
{
    /// <summary>
    /// Keeps no per-transaction state of its own: each TransactionData passed in is changed in
    /// place (status, ids, request and result text) and then handed to creditHandlerService to be
    /// saved.
    /// </summary>
    public class OneCard : ICreditHandlerClient
    {
        #region Members

        /// <summary>
        /// Receives NewAttempt at the start of ProcessTransaction and every SaveToDB and
        /// SaveSalesToDB call made in this class.
        /// </summary>
        private ICreditHandlerService creditHandlerService;
        /// <summary>
        /// Supplies the service URL, the DevKey header value and the login settings; these are read
        /// again on every request and login rather than held in fields.
        /// </summary>
        private IConfigurationService configurationService;
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Classifies every swipe's card type, and takes the non-stored-value sales and reversals
        /// that this class passes on unchanged.
        /// </summary>
        private Heartland heartland;
        /// <summary>
        /// Stays null until GetClientRequest first runs, then is reused by every send; each method
        /// therefore builds its request before calling SendAsync.
        /// </summary>
        private HttpClient client;
        /// <summary>
        /// Used both as the ExpiredInMinutes value sent at login and as the lifetime of the local
        /// cache, so a cached id is dropped 60 minutes after it was obtained.
        /// </summary>
        private const int sessionIdTimeoutMinutes = 60;
        /// <summary>
        /// Session id from the last successful login; null or empty forces a new login in
        /// GetSessionId.
        /// </summary>
        private string cachedSessionId;
        /// <summary>
        /// Starts at construction time and is therefore already past on the first call, though the
        /// still-null cachedSessionId forces that first login anyway.
        /// </summary>
        private DateTime sessionIdExpiration = DateTime.Now;

        #endregion Members

        #region Properties 

        /// <summary>
        /// Set to "OneCard" by the constructor; the private setter means nothing outside the class
        /// can change it.
        /// </summary>
        public string StoredValueName { get; private set; }
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Stores the collaborators only; no configuration read or network access happens until the
        /// first request is built.
        /// </summary>
        public OneCard(ICreditHandlerService creditHandlerService, Heartland heartland, IConfigurationService configurationService)
        {
            this.heartland = heartland;
            this.configurationService = configurationService;
            this.StoredValueName = "OneCard";
            this.creditHandlerService = creditHandlerService;
        }

        #endregion Constructor

        #region ICreditHandlerClient functions 

        /// <summary>
        /// Takes no action on the list, because this class sends and saves each transaction while
        /// it is being processed.
        /// </summary>
        public void BatchTransactions(List<TransactionData> transactions)
        {
        }

        /// <summary>
        /// Returns false for any barcode, so no barcode is treated as a payment by this handler.
        /// </summary>
        public bool IsBarcodePayment(string barcode)
        {
            return false;
        }

        /// <summary>
        /// Reports no barcode payment support, consistent with IsBarcodePayment always returning
        /// false.
        /// </summary>
        public bool HasBarcodePayment()
        {
            return false;
        }

        #endregion ICreditHandlerClient functions 

        #region TransactionSecure functions 

        /// <summary>
        /// Delegates classification to the heartland field; ProcessTransaction and CreditReversal
        /// call this for every swipe before testing IsStoredValue.
        /// </summary>
        public void GetCardDataType(CardData cardData)
        {
            this.heartland.GetCardDataType(cardData);

        }

        /// <summary>
        /// Records a new attempt before branching, so the attempt is registered even when the
        /// chosen path later fails or throws.
        /// </summary>
        public void ProcessTransaction(TransactionData transaction)
        {
            this.creditHandlerService.NewAttempt(transaction);

            switch (transaction.TransactionType)
            {
                case DataModel.TransactionType.Sale:
                    // Each swipe is classified before IsStoredValue is tested, so the branch below
                    // works on swipes whose card type has been set. A null CardSwipes list throws
                    // here, outside any try block.
                    transaction.CardSwipes.ForEach(x => GetCardDataType(x));
                    // Stored-value cards go to the HTTP service regardless of amount; only other
                    // cards reach the grand-total check.
                    if (transaction.IsStoredValue())
                    {
                        CreditSale(transaction);
                    }
                    else if (transaction.GetGrandTotal() > 0)
                    {
                        // Non-stored-value sales with a positive grand total are passed whole to
                        // the heartland handler, and nothing further is done here.
                        heartland.CreditSale(transaction);
                    }
                    else
                    {
                        // A zero or negative total is approved with no network call. The id is the
                        // current Unix time in seconds: at 1700000000 the TransactionId is
                        // "1700000000" and the result reads "SUCCESS - Zero amount transaction
                        // 1700000000". Two such sales within the same second therefore get the
                        // same id.
                        long unixTimestamp = (long)DateTimeOffset.Now.ToUnixTimeSeconds();
                        transaction.TransactionId = unixTimestamp.ToString();
                        transaction.TransactionResult = $"SUCCESS - Zero amount transaction {transaction.TransactionId}";
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        // A sales record is written only when ReloadAmount is zero, while the
                        // transaction record below is saved in both cases.
                        if (transaction.ReloadAmount == 0)
                        {
                            creditHandlerService.SaveSalesToDB(transaction);
                        }
                        creditHandlerService.SaveToDB(transaction);
                    }
                    break;
                // A balance inquiry sends an amount of zero. OneCard has no reload, so a Reload
                // falls to the unknown-type failure below.
                case DataModel.TransactionType.Inquiry:
                    // Inquiry sets a status and saves on each checked path; an exception inside it
                    // is only logged.
                    Inquiry(transaction);
                    break;
                case DataModel.TransactionType.Return:
                case DataModel.TransactionType.Reversal:
                case DataModel.TransactionType.Refund:
                    // All three types take one path: stored-value cards are refused and other
                    // cards go to the heartland handler.
                    CreditReversal(transaction);
                    break;
                default:
                    // Any other type is failed and saved without contacting either service.
                    logger.Error("OneCard - Transaction Type: " + transaction.TransactionType.ToString() + " - is unknown");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                    break;
            }
        }

        /// <summary>
        /// Returns a request for the base URL plus action with DevKey and Accept headers, or null
        /// if anything throws. A caller then throws when it sets Content on the null request, and
        /// that lands in the caller's own catch block.
        /// </summary>
        public HttpRequestMessage GetClientRequest(HttpMethod method, string action)
        {
            HttpRequestMessage request = null;
            // Read before the try so the catch can include it in its log message; a null setting
            // makes EndsWith throw inside the try, and null is returned.
            var oneCardUrl = this.configurationService.GetValue(SettingNames.CREDITHANDLER_ONECARD_URL);
            try
            {
                // The client is created once and kept. The ServicePointManager settings are
                // static, so they apply process-wide to every connection, not only to this client.
                if (this.client == null)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    // DNS lookups are cached for one minute, 60000 ms.
                    ServicePointManager.DnsRefreshTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
                    this.client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate });
                }

                // Ensures exactly one separator between base and action: a base ending in "api"
                // gains a slash, so action "operator/login" is appended as "api/operator/login". A
                // base already ending in "/" is left unchanged.
                if (!oneCardUrl.EndsWith("/"))
                {
                    oneCardUrl += "/";
                }

                // Throws UriFormatException when the combined string is not an absolute URI; the
                // catch below then logs it and null is returned.
                Uri uri = new Uri(oneCardUrl + action);

                request = new HttpRequestMessage(method, uri);

                // The DevKey setting is read fresh for each request and sent as a header on every
                // call, login included.
                request.Headers.Add("DevKey", this.configurationService.GetValue(SettingNames.CREDITHANDLER_ONECARD_DEVKEY));
                request.Headers.Add("Accept", "application/json");

                // Force the connection to refresh every minute
                ServicePointManager.FindServicePoint(uri).ConnectionLeaseTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
            }
            catch (Exception ex)
            {
                // Logs and swallows the error, leaving request as null for the return below.
                this.logger.Error(ex, "An unhandled exception occurred while creating a UsConnect request for " + oneCardUrl + " on action:" + action);
            }
            return request;
        }

        /// <summary>
        /// Returns the cached id while it is non-empty and unexpired, and otherwise logs in and
        /// caches the new id for sessionIdTimeoutMinutes. It returns null when the login gets a
        /// non-success status or anything throws, and in those cases the previous cache and expiry
        /// are left as they were.
        /// </summary>
        public string GetSessionId()
        {
            string sessionId = null;
            try
            {
                // Example: a login at 10:00 sets the expiry to 11:00; a call at 10:59 reuses the
                // id, and a call at 11:01 logs in again.
                if (string.IsNullOrEmpty(this.cachedSessionId) || this.sessionIdExpiration < DateTime.Now)
                {
                    // Built before the send because this call also creates this.client, which
                    // SendAsync below needs.
                    var request = this.GetClientRequest(HttpMethod.Post, "operator/login");
                    var oneCardDTO = new LoginDTO
                    {
                        OperatorID = this.configurationService.GetValue(SettingNames.CREDITHANDLER_ONECARD_OPERATORID),
                        OriginID = this.configurationService.GetValue(SettingNames.CREDITHANDLER_ONECARD_ORIGINID, 0),
                        PIN = this.configurationService.GetValue(SettingNames.CREDITHANDLER_ONECARD_PIN),
                        TerminalID = this.configurationService.GetValue(SettingNames.CREDITHANDLER_ONECARD_TERMINALID),
                        TerminalType = 51,
                        ExpiredInMinutes = sessionIdTimeoutMinutes
                    };

                    request.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(oneCardDTO), Encoding.UTF8, "application/json");
                    // Blocks on the async send with Wait. A failed send surfaces as an exception,
                    // is caught below, and the method returns null.
                    var sendTask = this.client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                    sendTask.Wait();
                    var response = sendTask.Result;
                    if (response.IsSuccessStatusCode)
                    {
                        var contentTask = response.Content.ReadAsStringAsync();
                        contentTask.Wait();
                        // Expects a JSON object whose "Result" property holds the session id. A
                        // missing property caches null, so the next call logs in again; a body
                        // that is not a JSON object throws and is caught below.
                        var responseData = Newtonsoft.Json.Linq.JObject.Parse(contentTask.Result);
                        sessionId = this.cachedSessionId = (string)responseData["Result"];
                        // Expiry is measured from when the response is read, not from when the
                        // request was sent.
                        this.sessionIdExpiration = DateTime.Now.AddMinutes(sessionIdTimeoutMinutes);
                    }
                }
                else
                {
                    sessionId = this.cachedSessionId;
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex, "An unhandled exception occurred while attempting to login to OneCard");
            }
            return sessionId;
        }

        /// <summary>
        /// Performs a stored-value sale in two calls under one session: preinit returns
        /// OneCardTransID, and the vendmoney call must carry that id. Each failed check sets
        /// FAILURE and saves, while an exception is only logged, leaving Status unchanged and
        /// nothing saved.
        /// </summary>
        public void CreditSale(TransactionData transaction)
        {
            try
            {
                // A null or empty id here means the login failed or threw, and the sale is failed
                // without any further request.
                var sessionId = this.GetSessionId();
                if (!string.IsNullOrEmpty(sessionId))
                {
                    if (transaction.CardSwipes != null)
                    {
                        // The account comes from the first StoredValue swipe in the list; any
                        // other swipes are ignored.
                        if (transaction.CardSwipes.Where(x => x.CardType == CardType.StoredValue).Any())
                        {
                            // The masked track 2 text of that swipe is sent as the AccountID in
                            // the vendmoney call.
                            var storedValueTrack2 = transaction.CardSwipes.Where(x => x.CardType == CardType.StoredValue).FirstOrDefault().Track2Masked;
                            if (!string.IsNullOrEmpty(storedValueTrack2))
                            {
                                var request = this.GetClientRequest(HttpMethod.Post, "transactions/preinit");

                                var oneCardDTOPreinit = new PreInitDTO
                                {
                                    SessionID = sessionId,
                                    TranDateTime = DateTime.Now
                                };
                                // Shared by both calls of this sale: dates are written as local
                                // time to the second, with no fraction or time zone.
                                var settings = new Newtonsoft.Json.JsonSerializerSettings()
                                {
                                    DateFormatString = "yyyy-MM-dd HH:mm:ss",
                                };

                                var postdata = Newtonsoft.Json.JsonConvert.SerializeObject(oneCardDTOPreinit, settings);
                                request.Content = new StringContent(postdata, Encoding.UTF8, "application/json");
                                var sendTask = this.client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                                sendTask.Wait();
                                var response = sendTask.Result;
                                string oneCardTransId = null;

                                if (response.IsSuccessStatusCode)
                                {
                                    var contentTask = response.Content.ReadAsStringAsync();
                                    contentTask.Wait();
                                    var responseData = Newtonsoft.Json.Linq.JObject.Parse(contentTask.Result);
                                    // A missing OneCardTransID property yields null and fails the
                                    // sale in the else branch below.
                                    oneCardTransId = (string)responseData["OneCardTransID"];

                                    if (!string.IsNullOrEmpty(oneCardTransId))
                                    {
                                        // Now perform the transaction
                                        // and post it...
                                        request = this.GetClientRequest(HttpMethod.Post, "transactions/onecard/vendmoney/process");
                                        // Amount is the sale's grand total, and TranType is the
                                        // integer value of TransactionType.Sale sent as text.
                                        var oneCardDTOSell = new VendMoneyDTO
                                        {
                                            SessionID = sessionId,
                                            CustomerNumber = 0,
                                            AccountID = storedValueTrack2,
                                            AccountType = 10,
                                            TranType = ((int)TransactionType.Sale).ToString(),
                                            ProcessingType = "OneCardOnly",
                                            OneCardTransID = oneCardTransId,
                                            BillType = 0,
                                            Amount = transaction.Sale.GrandTotal,
                                            Units = 0,
                                            UnitMode = false,
                                            TranDateTime = DateTime.Now,
                                            IsAsync = false,
                                            CardEntry = 2 /* obtained via the mag track 2 */
                                        };
                                        var postdataSell = Newtonsoft.Json.JsonConvert.SerializeObject(oneCardDTOSell, settings);

                                        // The exact JSON body is stored on the transaction, so the
                                        // saved record shows what was sent.
                                        transaction.TransactionRequest = postdataSell;

                                        request.Content = new StringContent(postdataSell, Encoding.UTF8, "application/json");
                                        var sendTaskSell = this.client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                                        sendTaskSell.Wait();
                                        var responseSell = sendTaskSell.Result;
                                        // Appended rather than assigned, so any earlier result
                                        // text is kept; the status line is added even when the
                                        // call fails.
                                        transaction.TransactionResult += $"({sendTaskSell.Result.StatusCode} {sendTaskSell.Result.ReasonPhrase})  {sendTaskSell.Result} ";
                                        if (responseSell.IsSuccessStatusCode)
                                        {
                                            var contentTaskSell = responseSell.Content.ReadAsStringAsync();
                                            contentTaskSell.Wait();
                                            // A body of "null", or one without a Result, goes to
                                            // the failure branch below.
                                            var responseDataSell = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseDTO>(contentTaskSell.Result);
                                            if (responseDataSell?.Result != null)
                                            {
                                                // The raw response body follows the status line in
                                                // TransactionResult.
                                                transaction.TransactionResult += contentTaskSell.Result;

                                                // Only a passing result gets an id, account info and
                                                // a sales record. Balance stores BalancePlusCredit,
                                                // while the log line also shows BalanceNoCredit.
                                                if (responseDataSell.Result.TransactionPass)
                                                {
                                                    transaction.TransactionId = responseDataSell.OneCardTransID;
                                                    transaction.StoredValueInfo = new AccountInfo
                                                    {
                                                        AccountId = responseDataSell.StandardAccountID,
                                                        Balance = responseDataSell.Result.BalancePlusCredit,
                                                        Attributes = new Dictionary<string, string>()
                                                    };

                                                    logger.Info("StoredValuePurchase Success: AccountId: " + responseDataSell.StandardAccountID + " New Available Balance: " + responseDataSell.Result.BalancePlusCredit.ToString("c") + "  New Balance: " + responseDataSell.Result.BalanceNoCredit.ToString("c"));
                                                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                                                    // The sales record is written before the transaction
                                                    // record; a declined result skips it and saves only
                                                    // the transaction with FAILURE.
                                                    creditHandlerService.SaveSalesToDB(transaction);
                                                }
                                                else
                                                {
                                                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                                }
                                                // Saved for both passing and declined results, after
                                                // Status has been set.
                                                creditHandlerService.SaveToDB(transaction);
                                            }
                                            else
                                            {
                                                // Reached when the response body deserializes
                                                // without a Result.
                                                logger.Error("OneCard - VendMoney VendMoney TransactionPass = false");
                                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                                creditHandlerService.SaveToDB(transaction);
                                            }
                                        }
                                        else
                                        {
                                            // Reached when the vendmoney call returns a
                                            // non-success status; its status code and reason
                                            // phrase are already in TransactionResult.
                                            logger.Error("OneCard - VendMoney PreInit Failure: OneCardTransId is empty");
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                            creditHandlerService.SaveToDB(transaction);
                                        }

                                    }
                                    else
                                    {
                                        // Preinit succeeded but returned no usable OneCardTransID,
                                        // so no sale request is sent.
                                        logger.Error("OneCard - VendMoney PreInit Failure: OneCardTransId is empty");
                                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        creditHandlerService.SaveToDB(transaction);
                                    }
                                }
                                else
                                {
                                    // Preinit returned a non-success status, so no transaction id
                                    // exists and the sale stops here.
                                    logger.Error("OneCard - VendMoney PreInit Failure: Unable to get OneCardTransId");
                                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                    creditHandlerService.SaveToDB(transaction);
                                }
                            }
                            else
                            {
                                // A StoredValue swipe exists but its masked track 2 text is null
                                // or empty.
                                logger.Error("OneCard - VendMoney Failure: Missing or invalid StoredValue Track2");
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                creditHandlerService.SaveToDB(transaction);
                            }
                        }
                        else
                        {
                            // No swipe in the list is classified as StoredValue.
                            logger.Error("OneCard - VendMoney Failure: Missing or invalid StoredValue CardSwipe");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);
                        }
                    }
                    else
                    {
                        // A null swipe list fails the same way as a list with no StoredValue
                        // swipe.
                        logger.Error("OneCard - VendMoney Failure: Missing or invalid StoredValue CardSwipe");
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
                else
                {
                    // GetSessionId returned null or empty, so no preinit is attempted.
                    logger.Error("OneCard - VendMoney Failure: Missing or invalid SessionId");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                // Catches network errors, JSON parse errors and a null request from
                // GetClientRequest. Status is not changed and nothing is saved on this path.
                this.logger.Error(ex, "StoredValuePurchase Error - An unhandled exception has occurred while attempting a Loyalty Purchase");
            }
        }

        /// <summary>
        /// Uses the same session, swipe and preinit steps as CreditSale, then calls the inquiry
        /// endpoint with a zero amount. A passing inquiry fills StoredValueInfo with the balance
        /// and saves only the transaction record, with no sales record.
        /// </summary>
        public void Inquiry(TransactionData transaction)
        {
            try
            {
                var sessionId = this.GetSessionId();
                if (!string.IsNullOrEmpty(sessionId))
                {
                    if (transaction.CardSwipes != null)
                    {
                        if (transaction.CardSwipes.Where(x => x.CardType == CardType.StoredValue).Any())
                        {
                            var storedValueTrack2 = transaction.CardSwipes.Where(x => x.CardType == CardType.StoredValue).FirstOrDefault().Track2Masked;
                            if (!string.IsNullOrEmpty(storedValueTrack2))
                            {
                                var request = this.GetClientRequest(HttpMethod.Post, "transactions/preinit");

                                var oneCardDTOPreinit = new PreInitDTO
                                {
                                    SessionID = sessionId,
                                    TranDateTime = DateTime.Now
                                };
                                var settings = new Newtonsoft.Json.JsonSerializerSettings()
                                {
                                    DateFormatString = "yyyy-MM-dd HH:mm:ss",
                                };

                                var postdata = Newtonsoft.Json.JsonConvert.SerializeObject(oneCardDTOPreinit, settings);
                                request.Content = new StringContent(postdata, Encoding.UTF8, "application/json");
                                var sendTask = this.client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                                sendTask.Wait();
                                var response = sendTask.Result;
                                string oneCardTransId = null;

                                if (response.IsSuccessStatusCode)
                                {
                                    var contentTask = response.Content.ReadAsStringAsync();
                                    contentTask.Wait();
                                    var responseData = Newtonsoft.Json.Linq.JObject.Parse(contentTask.Result);
                                    oneCardTransId = (string)responseData["OneCardTransID"];

                                    if (!string.IsNullOrEmpty(oneCardTransId))
                                    {
                                        // Now perform the transaction
                                        // and post it...
                                        request = this.GetClientRequest(HttpMethod.Post, "transactions/onecard/inquiry/process");
                                        // SpField carries the LoyaltyCardID value of
                                        // AccountingField, ReturnPicture is off and Amount is
                                        // fixed at zero.
                                        var oneCardDTOSell = new InquiryDTO
                                        {
                                            SessionID = sessionId,
                                            CustomerNumber = 0,
                                            AccountID = storedValueTrack2,
                                            AccountType = 10,
                                            TranType = ((int)TransactionType.Inquiry).ToString(),
                                            BillType = 0,
                                            Amount = (decimal)0.0,
                                            TranDateTime = DateTime.Now,
                                            SpField = (int)AccountingField.LoyaltyCardID,
                                            IsAsync = false,
                                            OneCardTransID = oneCardTransId,
                                            ReturnPicture = false,
                                            CardEntry = 2 /* obtained via the mag track 2 */
                                        };
                                        var postdataSell = Newtonsoft.Json.JsonConvert.SerializeObject(oneCardDTOSell, settings);

                                        // The exact JSON body is stored on the transaction, so the
                                        // saved record shows what was sent.
                                        transaction.TransactionRequest = postdataSell;

                                        request.Content = new StringContent(postdataSell, Encoding.UTF8, "application/json");
                                        var sendTaskSell = this.client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                                        sendTaskSell.Wait();
                                        var responseSell = sendTaskSell.Result;
                                        // Appended, so earlier result text is kept; the status
                                        // line is added whether or not the call succeeds.
                                        transaction.TransactionResult += $"({sendTaskSell.Result.StatusCode} {sendTaskSell.Result.ReasonPhrase}) {sendTaskSell.Result} ";
                                        if (responseSell.IsSuccessStatusCode)
                                        {
                                            var contentTaskSell = responseSell.Content.ReadAsStringAsync();
                                            contentTaskSell.Wait();
                                            // A body of "null", or one without a Result, goes to
                                            // the failure branch below.
                                            var responseDataSell = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseDTO>(contentTaskSell.Result);
                                            if (responseDataSell?.Result != null)
                                            {
                                                transaction.TransactionResult += contentTaskSell.Result;

                                                // Only a passing result sets the transaction id and
                                                // StoredValueInfo; a declined result just sets
                                                // FAILURE before the save below.
                                                if (responseDataSell.Result.TransactionPass)
                                                {
                                                    transaction.TransactionId = responseDataSell.OneCardTransID;
                                                    transaction.StoredValueInfo = new AccountInfo
                                                    {
                                                        AccountId = responseDataSell.StandardAccountID,
                                                        Balance = responseDataSell.Result.BalancePlusCredit,
                                                        Attributes = new Dictionary<string, string>()
                                                    };

                                                    logger.Info("StoredValueInquiry Success: AccountId: " + responseDataSell.StandardAccountID + " New Available Balance: " + responseDataSell.Result.BalancePlusCredit.ToString("c") + "  New Balance: " + responseDataSell.Result.BalanceNoCredit.ToString("c"));
                                                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                                                }
                                                else
                                                {
                                                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                                }
                                                // Saved for both passing and declined inquiries;
                                                // unlike CreditSale, no sales record is written.
                                                creditHandlerService.SaveToDB(transaction);
                                            }
                                            else
                                            {
                                                // Reached when the response body deserializes
                                                // without a Result.
                                                logger.Error("OneCard - Inquiry Failure");
                                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                                creditHandlerService.SaveToDB(transaction);
                                            }
                                        }
                                        else
                                        {
                                            // Reached when the inquiry call returns a non-success
                                            // status; its status text is already in
                                            // TransactionResult.
                                            logger.Error("OneCard - Inquiry PreInit Failure: OneCardTransId is empty");
                                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                            creditHandlerService.SaveToDB(transaction);
                                        }

                                    }
                                    else
                                    {
                                        // Preinit succeeded but returned no usable OneCardTransID,
                                        // so no inquiry request is sent.
                                        logger.Error("OneCard - Inquiry PreInit Failure: OneCardTransId is empty");
                                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                        creditHandlerService.SaveToDB(transaction);
                                    }
                                }
                                else
                                {
                                    // Preinit returned a non-success status, so the inquiry stops
                                    // before its second call.
                                    logger.Error("OneCard - Inquiry PreInit Failure: Unable to get OneCardTransId");
                                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                    creditHandlerService.SaveToDB(transaction);
                                }
                            }
                            else
                            {
                                // A StoredValue swipe exists but its masked track 2 text is null
                                // or empty.
                                logger.Error("OneCard - Inquiry Failure: Missing or invalid StoredValue Track2");
                                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                                creditHandlerService.SaveToDB(transaction);
                            }
                        }
                        else
                        {
                            // No swipe in the list is classified as StoredValue.
                            logger.Error("OneCard - Inquiry Failure: Missing or invalid StoredValue CardSwipe");
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);
                        }
                    }
                    else
                    {
                        // A null swipe list fails the same way as a list with no StoredValue
                        // swipe.
                        logger.Error("OneCard - Inquiry Failure: Missing or invalid StoredValue CardSwipe");
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
                else
                {
                    // GetSessionId returned null or empty, so no preinit is attempted.
                    logger.Error("OneCard - Inquiry Failure: Missing or invalid SessionId");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                // Same handling as CreditSale: the error is logged, while Status is not changed
                // and nothing is saved.
                this.logger.Error(ex, "StoredValuePurchase Error - An unhandled exception has occurred while attempting a Loyalty Purchase");
            }
        }

        /// <summary>
        /// Stored-value cards are failed and saved, because this handler sends no stored-value
        /// reversal. Any other card goes to the heartland handler. With no try block, a null
        /// CardSwipes list or an exception from the heartland handler reaches the caller.
        /// </summary>
        public void CreditReversal(TransactionData transaction)
        {
            // Classified here as well as in ProcessTransaction, so IsStoredValue below sees the
            // swipes' card types when this method is called directly.
            transaction.CardSwipes.ForEach(x => GetCardDataType(x));

            if (transaction.IsStoredValue())
            {
                logger.Error("OneCard - Transaction Type: " + transaction.TransactionType.ToString() + " - is not supported for OneCard");
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
            else
            {
                this.heartland.CreditReversal(transaction);
            }
        }

        /// <summary>
        /// Promotion codes are not offered by this handler.
        /// </summary>
        public bool HasPromotionCodes()
        {
            return false;
        }

        /// <summary>
        /// Fingerprint entry is not offered by this handler.
        /// </summary>
        public bool HasFingerprint()
        {
            return false;
        }

        /// <summary>
        /// Offline card processing is not offered by this handler.
        /// </summary>
        public bool HasOfflineCC()
        {
            return false;
        }

        /// <summary>
        /// Of the capability checks in this class, this is the only one that returns true.
        /// </summary>
        public bool HasNFC()
        {
            return true;
        }

        /// <summary>
        /// Reports that transactions are not driven by a device.
        /// </summary>
        public bool DeviceDriven()
        {
            return false;
        }

        /// <summary>
        /// Account management is not offered by this handler.
        /// </summary>
        public bool HasAccountManagement()
        {
            return false;
        }

        #endregion TransactionSecure functions 
    }
}
