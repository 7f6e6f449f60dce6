/*
 * Runs a card and stored-value payment handler that mixes simulated payments with calls to a
 * remote cash-card REST API. ProcessTransaction is the entry point: it reads the card number and
 * the configured cash-card prefixes, then routes each transaction either to in-memory handlers
 * that keep balances in a per-instance dictionary or to methods that send blocking HTTP requests
 * built by GetClientRequest. Account-management methods such as create, search, update, add-card
 * and PIN reset are public and are not reached from ProcessTransaction. Most handlers record their
 * outcome on the TransactionData and persist it through the credit handler service, and the remote
 * ones also set shared flags such as is400Error and ResultMessage. Several branches read
 * veCardPrefix and accountName left by an earlier ProcessTransaction or IsBarcodePayment call, so
 * the order of calls matters.
 */
using DataModel;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler.UsConnect;
using Service.CreditHandler.VeCash;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Service.CreditHandler
{
    /// <summary>
    /// One instance holds the HTTP client, the simulated balances and several flags that outlast a
    /// single call; these fields are plain, unsynchronized state shared by every method.
    /// </summary>
    public class Demo : ICreditHandlerClient
    {
        private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set by RequiredFields, IsBarcodePayment, ProcessTransaction and several
        /// account-management methods, and read only by HasPromotionCodes, so that answer reflects
        /// whichever of those ran last.
        /// </summary>
        private bool isVECard;
        /// <summary>
        /// Set once in the constructor; the private setter keeps code outside the class from
        /// renaming it.
        /// </summary>
        public string StoredValueName { get; private set; }
        /// <summary>
        /// Outcomes are recorded through SaveToDB; completed sales and reloads also go to
        /// SaveSalesToDB or SaveReloadToDB.
        /// </summary>
        private ICreditHandlerService creditHandlerService;
        private IConfigurationService configurationService;
        /// <summary>
        /// Simulated accounts keyed by card number. An entry is created with a zero balance the
        /// first time a number is looked up, lives only as long as this instance and is never
        /// removed.
        /// </summary>
        private Dictionary<string, AccountInfo> db = new Dictionary<string, AccountInfo>();
        private VeCashCard VeCashCard;
        /// <summary>
        /// Created on first use inside GetClientRequest and then reused for every later request
        /// from this instance.
        /// </summary>
        private HttpClient client;
        private string kioskName;
        /// <summary>
        /// Refreshed from configuration on every GetClientRequest call, so a changed base address
        /// takes effect on the next request.
        /// </summary>
        private string uri;
        /// <summary>
        /// Card number of the transaction last passed to ProcessTransaction; the NotFound and
        /// Forbidden branches of the remote account methods test it against veCardPrefix.
        /// </summary>
        private string accountName;
        /// <summary>
        /// The CREDITHANDLER_CASHCARD_PREFIX setting split on commas, re-read by IsBarcodePayment
        /// and ProcessTransaction. Entries are not trimmed, so a space after a comma becomes part
        /// of the following prefix.
        /// </summary>
        private List<string> veCardPrefix;
        /// <summary>
        /// When set, a card-funded cash-card reload whose dependent sale is neither approved nor
        /// failed marks that sale Offline instead of sending the load.
        /// </summary>
        private bool offlineCC;
        private bool isEmail;
        /// <summary>
        /// Read by StoredValueSearchAccount to choose the search string and to chain into
        /// StoredValueAddNewCardToAccount; that method clears it after a completed request but not
        /// after an exception.
        /// </summary>
        public bool isAddingNewCard;
        // Set by the last cash-card call that the API answered 400 or 401 (a request or
        // configuration rejection), as VeCashCard does.
        public bool is400Error;
        /// <summary>
        /// Becomes true only when StoredValueAddNewCardToAccount gets a success status; that method
        /// resets it to false after each completed request.
        /// </summary>
        public bool isNewCardAddedToAccount;
        /// <summary>
        /// Message for the caller: cleared by create, update, add-card and PIN reset, filled from
        /// the response's detail field on a Forbidden answer, or with the numeric status code by
        /// StoredValueSearchAccount.
        /// </summary>
        public string ResultMessage;
        /// <summary>
        /// Bearer token sent in the Authorization header of every request, read once in the
        /// constructor.
        /// </summary>
        public string webToken;

        /// <summary>
        /// Reads the kiosk name, the offline-sale flag and the bearer token before RequiredFields
        /// runs, so construction performs one blocking HTTP request whose failure is only logged.
        /// </summary>
        public Demo(ICreditHandlerService creditHandlerService, IConfigurationService configurationService, VeCashCard veCashCard)
        {
            this.StoredValueName = "Demo Stored Value";
            kioskName = configurationService.GetValue(SettingNames.NAME);
            offlineCC = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, false);
            webToken = configurationService.GetValue(SettingNames.DEMO_STOREDVALUECARD_WEBTOKEN);
            this.creditHandlerService = creditHandlerService;
            this.configurationService = configurationService;
            this.VeCashCard = veCashCard;
            // Must stay after the field assignments above, because GetClientRequest reads
            // configurationService, kioskName and webToken.
            RequiredFields();
        }

        /// <summary>
        /// Fetches the kiosk's required registration fields and stores them as one comma-joined
        /// setting in first name, last name, email, phone order. Example: four returned values A,
        /// B, C and D give the setting "A,B,C,D"; a body that deserializes to null makes every ?.
        /// yield null, so the setting becomes just three commas.
        /// </summary>
        public void RequiredFields()
        {
            // Puts the instance in cash-card mode, so HasPromotionCodes returns false until
            // another call resets the flag.
            isVECard = true;

            try
            {
                var request = GetClientRequest(HttpMethod.Get, $"/Equipment/{kioskName}/RequiredFields");

                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                // Blocks on the task; a transport error surfaces as an AggregateException and
                // lands in the catch below, leaving the setting unchanged.
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();

                // A non-success answer is ignored without logging, so the previous setting value
                // stays in place.
                if (task.Result.IsSuccessStatusCode)
                {
                    var veCashCardRequiredFields = JsonConvert.DeserializeObject<VeCashCardRequiredFields>(responseTask.Result);
                    var storedValueString = veCashCardRequiredFields?.FirstName + "," + veCashCardRequiredFields?.LastName + "," + veCashCardRequiredFields?.Email + "," + veCashCardRequiredFields?.PhoneNumber;

                    configurationService.SetValue(SettingNames.STOREDVALUE_REQUIRED_FIELDS, storedValueString);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "VeCashCard an unhandled exception has occurred while attempting to getting RequiredFields");
            }
        }

        /// <summary>
        /// Builds an authorized request for the cash-card API by appending the action path to the
        /// configured base URI and then an optional query string. Example: base "B", action
        /// "/sales" and no dictionary give "B/sales"; with a dictionary holding x = "1 2" the URI
        /// gains a query string with api-version=3.1 and x=1%202, each key and value escaped.
        /// Returns null if building the request throws inside the try.
        /// </summary>
        public HttpRequestMessage GetClientRequest(HttpMethod method, string action, Dictionary<string, string> queryString = null)
        {
            HttpRequestMessage request = null;
            Uri requestUri;

            StringBuilder queryStringBuilder = new StringBuilder();

            uri = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_URI);

            // api-version is added only when the caller passes a query dictionary; actions that
            // carry their own query text in the path get none from here.
            var kvps = new Dictionary<string, string> {
                        { "api-version", "3.1" }
                    };

            if (queryString != null)
            {
                // ToDictionary throws ArgumentException if the caller's dictionary also contains
                // api-version; this runs outside the try, so the exception reaches the caller.
                kvps = kvps
                    .Concat(queryString)
                    .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

                bool first = true;
                foreach (KeyValuePair<string, string> kvp in kvps)
                {
                    // The first pair is prefixed with ? and the rest with &, so the result starts
                    // a new query string and assumes the action holds none.
                    if (!first)
                    {
                        queryStringBuilder.Append("&");
                    }
                    else
                    {
                        queryStringBuilder.Append("?");
                    }
                    // Keys and values are both escaped, so spaces, & or = inside a value cannot
                    // split or add a pair.
                    queryStringBuilder.AppendFormat("{0}={1}", Uri.EscapeDataString(kvp.Key), Uri.EscapeDataString(kvp.Value));
                    first = false;
                }
            }


            // Plain concatenation with no separator, so the action must begin with a slash unless
            // the base ends with one. An invalid result throws UriFormatException here, outside
            // the try.
            requestUri = new Uri(uri + action + queryStringBuilder.ToString());

            try
            {
                var _ = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTTOKEN);

                // The client is created once per instance and reused; the ServicePointManager
                // settings below are applied only when that happens.
                if (this.client == null)
                {
                    // These ServicePointManager values are process-wide: every HTTP connection in
                    // the process uses TLS 1.2 and a DNS refresh of one minute, 60000 ms.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    ServicePointManager.DnsRefreshTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
                    // Decompression lets the API answer with gzip or deflate bodies, which
                    // ReadAsStringAsync then returns as plain text.
                    this.client = new HttpClient(new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                    });
                }

                if (!uri.EndsWith("/"))
                {
                    uri += "/";
                }

                request = new HttpRequestMessage(method, requestUri);
                // The token was read at construction, so changing the setting later does not
                // affect this instance.
                request.Headers.Add("Authorization", "Bearer " + webToken);

                // Caps reuse of a pooled connection to this host at one minute (60000 ms), so
                // later connections pick up DNS changes.
                ServicePointManager.FindServicePoint(requestUri).ConnectionLeaseTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
            }
            catch (Exception ex)
            {
                // The request stays null on this path; the callers in this class then fail on it
                // inside their own try blocks, where the error is logged.
                logger.Error(ex, "An unhandled exception occurred while creating a request " + uri + action);
            }

            return request;
        }

        public void BatchTransactions(List<TransactionData> transactions)
        {
        }

        /// <summary>
        /// Decides whether a scanned barcode can pay. A barcode starting with any configured
        /// cash-card prefix is accepted whatever its length and sets cash-card mode; otherwise it
        /// must be exactly 14 characters and begin with one of three built-in six-character
        /// prefixes. Example: a 14-character barcode whose first six characters match a built-in
        /// prefix returns true with isVECard false, while a 13-character one returns false with a
        /// length warning.
        /// </summary>
        public bool IsBarcodePayment(string barcode)
        {
            var goodPrefix = new List<string> { "212000", "173805", "292303" };
            bool payment = false;
            // Reset first so that a rejected barcode, or one accepted by the built-in prefixes,
            // leaves the instance out of cash-card mode.
            isVECard = false;

            // Re-read on each call so prefix changes in configuration apply without rebuilding the
            // object.
            veCardPrefix = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_PREFIX).Split(',').ToList();

            // A null or empty barcode skips every check and returns false without logging.
            if (!string.IsNullOrEmpty(barcode))
            {
                if (veCardPrefix != null && veCardPrefix.Any(barcode.StartsWith))
                {
                    logger.Info($"IsBarcodePayment = True {barcode} for VECashCard");
                    payment = true;
                    isVECard = true;
                }
                else if (barcode.Length != 14)
                {
                    logger.Warn($"GetStoredValueCardNumber Barcode detected {barcode} is not the correct length {barcode.Length}");
                }
                else if (!goodPrefix.Contains(barcode.Substring(0, 6)))
                {
                    logger.Warn($"GetStoredValueCardNumber Barcode detected {barcode.Substring(0, 6)} is not a known prefix (ex. {string.Join(", ", goodPrefix)})");
                }
                else
                {
                    logger.Info($"IsBarcodePayment = True {barcode} is within known good prefixes for payment {string.Join(",", goodPrefix)}");
                    payment = true;
                }
            }

            return payment;
        }
        public bool HasBarcodePayment()
        {
            return true;
        }

        /// <summary>
        /// Sets CardType on one swipe in place: InStore when the six characters after the first
        /// character of the masked track 2 equal an entry in creditPrefixes, CreditSale otherwise.
        /// Entries containing asterisks match only when the masked data holds those literal
        /// characters in that position.
        /// </summary>
        public void GetCardDataType(Service.Device.CardData cardData)
        {
            var creditPrefixes = new List<string> { "627722", "627700", "6277**", "639621", "639600", "6396**" };

            try
            {
                if (!string.IsNullOrEmpty(cardData.Track2Masked))
                {
                    // Substring(1) drops the first character, and Take(6) tolerates short tracks
                    // by yielding fewer characters, which then match nothing and classify as
                    // CreditSale.
                    if (creditPrefixes.Contains(new string(cardData.Track2Masked.Substring(1).Take(6).ToArray())))
                    {
                        cardData.CardType = Device.CardType.InStore;
                    }
                    else
                    {
                        cardData.CardType = Device.CardType.CreditSale;
                    }
                }
                else
                {
                    // An empty masked track leaves CardType untouched, so the swipe keeps whatever
                    // type it already had.
                    logger.Error("Heartland Attempt to get Card Type failed for Card Swipe - No valid payment information entered");
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred while deterimining Card Type");
            }
        }

        /// <summary>
        /// Records the attempt, then routes by TransactionType; for stored-value types it picks the
        /// remote cash-card path when the card number starts with a configured prefix and the
        /// in-memory simulation otherwise. Example: a StoredValueReload whose number begins with a
        /// configured prefix goes to StoredValueVeCardReLoad, any other number to StoredValueLoad.
        /// </summary>
        public void ProcessTransaction(TransactionData transaction)
        {
            // Uses TransactionData's own lookup rather than this class's GetStoredValueCardNumber;
            // the result stays in accountName for the prefix checks here and in the remote account
            // methods.
            accountName = transaction.GetStoredValueCardNumber();
            this.creditHandlerService.NewAttempt(transaction);

            veCardPrefix = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_PREFIX).Split(',').ToList();

            // Cleared before routing; only the branches that choose the remote path set it again.
            isVECard = false;

            switch (transaction.TransactionType)
            {
                case TransactionType.CreditSale:
                    // Every swipe is classified first because the test below reads CardType.
                    transaction.CardSwipes.ForEach(x =>
                    {
                        GetCardDataType(x);
                    });

                    // Any credit swipe wins: the sale is simulated as a card sale even if a
                    // cash-card barcode was also scanned.
                    if (transaction.CardSwipes.Where(x => x.CardType == Device.CardType.CreditSale).Any())
                    {
                        CreditSale(transaction);
                    }

                    else if (veCardPrefix != null && !string.IsNullOrEmpty(transaction.Barcode))
                    {
                        if (veCardPrefix.Any(accountName.StartsWith))
                        {
                            isVECard = true;
                            StoredValueVECardPurchase(transaction);
                        }
                        else
                        {
                            StoredValuePurchase(transaction);
                        }
                    }
                    else
                    {
                        StoredValuePurchase(transaction);
                    }
                    break;
                case TransactionType.StoredValueAccountDetails:
                    // Unlike the sale branch, no barcode is required here; only accountName is
                    // tested against the prefixes.
                    if (veCardPrefix != null && veCardPrefix.Any(accountName.StartsWith))
                    {
                        isVECard = true;
                        StoredValueVECardAccountDetails(transaction);
                    }
                    else
                    {
                        StoredValueAccountDetails(transaction);
                    }
                    break;
                case TransactionType.StoredValueReload:
                    if (veCardPrefix != null && veCardPrefix.Any(accountName.StartsWith))
                    {
                        isVECard = true;
                        StoredValueVeCardReLoad(transaction);
                    }
                    else
                    {
                        StoredValueLoad(transaction);
                    }
                    break;
                // Promotion codes and token requests are always simulated, whatever the card
                // number.
                case TransactionType.StoredValuePromotionCode:
                    StoredValueRedeemPromoCode(transaction);
                    break;
                case TransactionType.TokenRequest:
                    RegisterToken(transaction);
                    break;
                case TransactionType.CreditReversal:
                    CreditReversal(transaction);
                    break;
                // An unknown type is failed and saved rather than thrown, so the caller sees a
                // FAILURE status.
                default:
                    logger.Error("Demo - Transaction Type: " + transaction.TransactionType.ToString() + " - is unknown");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transaction);
                    break;
            }
        }

        /// <summary>
        /// Reversals are not supported here: the transaction gets an explanatory result text, is
        /// marked FAILURE and is saved.
        /// </summary>
        public void CreditReversal(TransactionData transaction)
        {
            logger.Error("Demo - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported");
            transaction.TransactionResult = "Demo - TransactionType: " + transaction.TransactionType.ToString() + " is unsupported";
            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            this.creditHandlerService.SaveToDB(transaction);
        }

        /// <summary>
        /// Simulated promotion: one fixed code, compared after ToUpper so case does not matter,
        /// adds 0.87 to the card's balance on every redemption. Example: a new card redeeming twice
        /// goes 0.00, 0.87, 1.74. Any other code fails without changing the balance; a null
        /// PromoCode throws out of this method, which has no try.
        /// </summary>
        private void StoredValueRedeemPromoCode(TransactionData transaction)
        {
            string cardNumber = GetStoredValueCardNumber(transaction);
            AccountInfo accountInfo;
            if (!db.TryGetValue(cardNumber, out accountInfo))
            {
                // An unknown card gets a zero-balance entry so the redemption has an account to
                // credit.
                accountInfo = new AccountInfo() { Balance = 0.00M };
                db.Add(cardNumber, accountInfo);
            }

            if (transaction.PromoCode.ToUpper() == "VEKIOSK")
            {
                accountInfo.Balance += 0.87M;
                transaction.StoredValueInfo = accountInfo;
                // Replaces any earlier attributes, so only the latest redemption amount is
                // reported.
                accountInfo.Attributes = new Dictionary<string, string>() { { "Redeemed_Credit", "0.87" } };
                // Simulated transaction ids are the current Unix time in whole seconds, the same
                // scheme the other simulated handlers use.
                transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
            }
            else
            {
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            }

            this.creditHandlerService.SaveToDB(transaction);
        }

        /// <summary>
        /// Simulated debit that succeeds only when the stored balance covers the grand total.
        /// Example: balance 5.00 and total 3.25 leave 1.75 and SUCCESS; a total of 6.00 against
        /// 5.00 is declined with InsufficientFunds and the balance untouched.
        /// </summary>
        private void StoredValuePurchase(TransactionData transaction)
        {
            string cardNumber = GetStoredValueCardNumber(transaction);
            AccountInfo accountInfo;
            decimal purchaseAmount = transaction.GetGrandTotal();
            if (db.TryGetValue(cardNumber, out accountInfo))
            {
                if (accountInfo.Balance >= purchaseAmount)
                {
                    accountInfo.Balance -= purchaseAmount;
                    transaction.StoredValueInfo = accountInfo;
                    transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    this.creditHandlerService.SaveSalesToDB(transaction);
                }
                else
                {
                    // Amounts use the "c" currency format, so the text follows the current
                    // culture.
                    transaction.TransactionResult = "Purchase Amount: " + purchaseAmount.ToString("c") + " exceeds Current Balance: " + accountInfo.Balance.ToString("c") + " - Transaction Declined, Insufficient Funds";
                    transaction.InsufficientFunds = true;
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                }
            }
            else
            {
                // A card seen for the first time is given a zero balance and declined without
                // comparing amounts; a later purchase on it goes through the balance check above.
                db.Add(cardNumber, new AccountInfo() { Balance = 0.0M });
                transaction.TransactionResult = "Purchase Amount: " + purchaseAmount.ToString("c") + " exceeds Current Balance: " + 0.0m.ToString("c") + " - Transaction Declined, Insufficient Funds";
                transaction.InsufficientFunds = true;
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
            }

            // Saved on every path, while SaveSalesToDB above runs only for approved purchases.
            this.creditHandlerService.SaveToDB(transaction);
        }

        /// <summary>
        /// Sends a SALE for the grand total to the /sales endpoint and maps the reply onto the
        /// transaction. On success it stores the returned id, account token, balance and contact
        /// preferences; on failure it flags insufficient funds or an unregistered card from the
        /// response text. Exceptions are only logged: the status stays as it was and nothing is
        /// saved.
        /// </summary>
        public void StoredValueVECardPurchase(TransactionData transaction)
        {
            try
            {
                var request = GetClientRequest(HttpMethod.Post, $"/sales");

                // TransactionId2 is filled once and kept across repeated calls, whereas the
                // payload id below is a fresh Guid on every call.
                if (string.IsNullOrEmpty(transaction.TransactionId2))
                {
                    transaction.TransactionId2 = Guid.NewGuid().ToString();
                }

                // transactionDate uses a custom format in which T and Z are literal characters;
                // the date is written as stored, with no conversion to UTC.
                var vECASHPayload = new PurchaseVECashDto
                {
                    id = Guid.NewGuid(),
                    accountToken = transaction.GetStoredValueCardNumber(),
                    equipmentId = configurationService.GetValue(SettingNames.NAME),
                    saleType = "SALE",
                    totalAmount = transaction.Sale.GrandTotal,
                    transactionDate = transaction.TransactionDate.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")
                };

                request.Content = new StringContent(JsonConvert.SerializeObject(vECASHPayload), Encoding.UTF8, "application/json");
                // The same payload is serialized again for the stored request text, so
                // TransactionRequest matches what was sent.
                transaction.TransactionRequest = JsonConvert.SerializeObject(vECASHPayload);

                // Cleared before the request so a flag left by an earlier call is not reported for
                // this one.
                is400Error = false;
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();

                // Appended, not assigned: the result keeps any earlier text, and the substring
                // checks below see that text too.
                transaction.TransactionResult += $"({(int)task.Result.StatusCode} {task.Result.ReasonPhrase}) {responseTask.Result}";

                if (task.Result.IsSuccessStatusCode)
                {

                    var responseObject = JsonConvert.DeserializeObject<PurchaseResponseVECASHDto>(responseTask.Result);
                    transaction.TransactionId = responseObject.id.ToString();
                    transaction.BadgeNum = responseObject.accountToken;
                    // The balance goes through Convert.ToDecimal; the contact fields require
                    // accountHolder in the reply, otherwise the dereference throws into the catch
                    // and nothing is saved.
                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        Balance = Convert.ToDecimal(responseObject.currentBalance),
                        Email = responseObject.accountHolder.Email,
                        PhoneNumber = responseObject.accountHolder.PhoneNumber,
                        isEmailChecked = responseObject.accountHolder.UseEmail,
                        isSMSChecked = responseObject.accountHolder.UsePhone
                    };

                    logger.Info($"StoredValuePurchase Success: New Available Balance: {responseObject.totalAmount}");
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    // An approved sale is written to the sales record and the transaction record,
                    // the same pair CreditSale writes.
                    this.creditHandlerService.SaveSalesToDB(transaction);
                    this.creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    is400Error = task.Result.StatusCode == HttpStatusCode.BadRequest || task.Result.StatusCode == HttpStatusCode.Unauthorized;
                    logger.Error("StoredVECASHCardPurchase Error: " + responseTask.Result);

                    // Matching uses fixed English phrases in the accumulated result text; a reply
                    // worded differently just fails the transaction without either flag.
                    if (transaction.TransactionResult.Contains("Insufficient funds"))
                    {
                        transaction.InsufficientFunds = true;
                    }
                    else if (transaction.TransactionResult.Contains("Invalid account token"))
                    {
                        transaction.IsNotRegistered = true;
                    }

                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "StoredValuePurchase Error - An unhandled exception has occurred while attempting a Loyalty Purchase");
            }
        }

        /// <summary>
        /// Simulated card sale that always succeeds.
        /// </summary>
        public void CreditSale(TransactionData transaction)
        {
            transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
            // Written to the sales record before the transaction record, the order the other
            // success paths also use.
            this.creditHandlerService.SaveSalesToDB(transaction);
            this.creditHandlerService.SaveToDB(transaction);
        }

        /// <summary>
        /// Simulated balance lookup: returns the stored account, creating a zero-balance entry for
        /// a new card number, and succeeds for any number GetStoredValueCardNumber can resolve.
        /// </summary>
        public void StoredValueAccountDetails(TransactionData transaction)
        {
            AccountInfo accountInfo;
            string cardNumber = GetStoredValueCardNumber(transaction);
            if (!db.TryGetValue(cardNumber, out accountInfo))
            {
                accountInfo = new AccountInfo() { Balance = 0.00M };
                db.Add(cardNumber, accountInfo);
            }

            transaction.StoredValueInfo = accountInfo;
            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

            this.creditHandlerService.SaveToDB(transaction);
        }

        /// <summary>
        /// Looks up the account holder for a card number and copies names, contact details, balance
        /// and an account id into StoredValueInfo. A 404 for a prefixed card is reported as FAILURE
        /// with a StoredValueInfo holding the barcode and the REGISTER type; other failures set
        /// is400Error for 400 or 401.
        /// </summary>
        public void StoredValueVECardAccountDetails(TransactionData transaction)
        {
            try
            {
                var request = GetClientRequest(HttpMethod.Get, $"/Accounts/{transaction.GetStoredValueCardNumber()}/AccountHolder");

                is400Error = false;
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();

                transaction.TransactionResult += $"({(int)task.Result.StatusCode} {task.Result.ReasonPhrase}) Length:{responseTask.Result.Length}";

                if (task.Result.IsSuccessStatusCode)
                {
                    var responseObject = JsonConvert.DeserializeObject<VECashAccountDetailsDto>(responseTask.Result);
                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        AccountHolderId = responseObject.Id.ToString(),
                        Barcode = transaction.Barcode,
                        Balance = (decimal)responseObject.CurrentBalance,
                        FirstName = responseObject.FirstName,
                        LastName = responseObject.LastName,
                        Email = responseObject.Email,
                        PhoneNumber = responseObject.PhoneNumber,
                        isSMSChecked = responseObject.UsePhone,
                        isEmailChecked = responseObject.UseEmail
                    };

                    // With several cards on one holder, the card whose token equals the scanned
                    // barcode is chosen; if none matches, First throws and the catch logs it
                    // without saving.
                    if (responseObject.Accounts.Length > 1)
                    {
                        transaction.StoredValueInfo.AccountId = responseObject.Accounts.Where(x => x.Token == transaction.Barcode).First().Id;
                    }
                    else
                    {
                        // With a single card its id is used; an empty Accounts array throws here
                        // and is only logged.
                        transaction.StoredValueInfo.AccountId = responseObject.Accounts[0].Id.ToString();
                    }

                    logger.Info($"UsConnect GetAccountInfo Success: AccountId: {transaction.GetStoredValueCardNumber()} Balance: {responseObject.CurrentBalance}");
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    this.creditHandlerService.SaveToDB(transaction);
                }
                else if (task.Result.StatusCode == HttpStatusCode.NotFound && veCardPrefix != null && veCardPrefix.Any(accountName.StartsWith))
                {
                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        AccountId = transaction.Barcode,
                        StoredValueTransactionType = StoredValueTransactionType.REGISTER
                    };
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    is400Error = task.Result.StatusCode == HttpStatusCode.BadRequest || task.Result.StatusCode == HttpStatusCode.Unauthorized;
                    logger.Error($"UsConnect GetAccountInfo Error: ({responseTask.Result} {(int)task.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "UsConnect an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Checks a holder's PIN by requesting the holder record with the PIN as a query value;
        /// only the status code is used and the body is not parsed. StoredValueInfo must already
        /// carry AccountHolderId, which StoredValueVECardAccountDetails and
        /// StoredValueVECardCreateAccount set.
        /// </summary>
        public void StoredValueVECardAccountInfoDetails(TransactionData transaction)
        {
            try
            {
                // The PIN goes through EscapeQueryValue, so characters such as + or & reach the
                // server intact, and a null PIN is sent as an empty value.
                var request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/{transaction.StoredValueInfo.AccountHolderId}?PIN={EscapeQueryValue(transaction.StoredValueInfo.PinNumber)}");

                is400Error = false;
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();

                transaction.TransactionResult += $"({(int)task.Result.StatusCode} {task.Result.ReasonPhrase}) Length:{responseTask.Result.Length}";

                if (task.Result.IsSuccessStatusCode)
                {
                    logger.Info("UsConnect GetAccountInfo Success: AccountId: " + transaction.GetStoredValueCardNumber());
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    // Success switches the method to Manual, the value the other keyed account
                    // paths also set.
                    transaction.TransactionMethod = TransactionMethod.Manual;
                    this.creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    is400Error = task.Result.StatusCode == HttpStatusCode.BadRequest || task.Result.StatusCode == HttpStatusCode.Unauthorized;
                    logger.Error($"UsConnect GetAccountInfo Error: ({responseTask.Result} {(int)task.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "UsConnect an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Simulated reload. The amount, cash or card-funded, is added to the balance right away.
        /// </summary>
        private void StoredValueLoad(TransactionData transaction)
        {
            // Besides resolving the number, this call classifies every swipe, which the
            // card-funded test below depends on.
            string cardNumber = GetStoredValueCardNumber(transaction);
            AccountInfo accountInfo;
            if (!db.TryGetValue(cardNumber, out accountInfo))
            {
                accountInfo = new AccountInfo() { Balance = 0.00M };
                db.Add(cardNumber, accountInfo);
            }

            // The balance grows before either branch runs, so it changes whether or not a branch
            // marks and saves the transaction. Example: balance 2.00 and a reload of 5.00 give
            // 7.00.
            accountInfo.Balance += transaction.ReloadAmount;

            // The bills are in: a cash reload succeeds at once.
            if (transaction.ReloadAmount > 0 && transaction.TransactionMethod == TransactionMethod.Cash)
            {
                transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                this.creditHandlerService.SaveReloadToDB(transaction);
                this.creditHandlerService.SaveToDB(transaction);
            }

            // Card-funded path, taken only when no dependent sale exists yet; the reload amount is
            // booked through a dependent sale built below.
            if (transaction.ReloadAmount > 0 && transaction.ReloadTransaction == null)
            {
                if (transaction.CardSwipes.Where(x => x.CardType == Device.CardType.CreditSale).Any())
                {
                    transaction.CardSwipes.ForEach(x =>
                    {
                        GetCardDataType(x);
                    });

                    // The dependent sale is built in memory with the reload as its only item and
                    // is not saved here; its payment type is Cash or Visa according to the outer
                    // transaction's method.
                    transaction.ReloadTransaction = new TransactionData()
                    {
                        CardSwipes = transaction.CardSwipes.Where(x => x.CardType == Device.CardType.CreditSale).ToList(),
                        Status = CreditHandlerTransactionStatus.SUBMITTED,
                        TransactionMethod = TransactionMethod.Swiped,
                        Sale = new Sale()
                        {
                            TransactionDate = DateTime.Now,
                            SaleItems = new List<SaleItem>() { new SaleItem() {
                            Price = transaction.ReloadAmount,
                            Quantity = 1,
                            ProductName = "Demo - Stored Value Reload",
                            ProductCode = "StoredValueReload"
                        } },
                            PaymentTypeId = transaction.TransactionMethod == TransactionMethod.Cash ? PaymentTypes.Cash : PaymentTypes.Visa,
                            GrandTotal = transaction.ReloadAmount
                        }
                    };
                    transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    transaction.ReloadTransactionId = transaction.ReloadTransaction.Id;
                    this.creditHandlerService.SaveReloadToDB(transaction);
                    this.creditHandlerService.SaveToDB(transaction);
                }
            }
        }

        /// <summary>
        /// Reloads a cash card through the API. For a card-funded reload it first builds and saves
        /// a dependent credit sale, then decides from the load method and that sale's status
        /// whether to send the LOAD. Example: 10.00 paid in cash sends load_type cash at once; a
        /// card reload with an approved dependent sale sends load_type card; one whose sale failed
        /// is marked FAILURE and saved without any request.
        /// </summary>
        public void StoredValueVeCardReLoad(TransactionData transaction)
        {
            try
            {
                if (transaction.ReloadAmount > 0)
                {
                    // A dependent sale the caller already attached is reused as it stands; one is
                    // built only when missing.
                    if (transaction.ReloadTransaction == null)
                    {
                        if (transaction.CardSwipes.Where(x => x.CardType == Device.CardType.CreditSale).Any())
                        {
                            transaction.CardSwipes.ForEach(x =>
                            {
                                GetCardDataType(x);
                            });
                            // The dependent sale gets its own row. It is marked SUCCESS and saved,
                            // so the load below is sent in the same call.
                            transaction.ReloadTransaction = new TransactionData()
                            {
                                CardSwipes = transaction.CardSwipes.Where(x => x.CardType == Device.CardType.CreditSale).ToList(),
                                Status = CreditHandlerTransactionStatus.SUBMITTED,
                                TransactionMethod = TransactionMethod.Swiped,
                                Sale = new Sale()
                                {
                                    TransactionDate = DateTime.Now,
                                    PaymentTypeId = PaymentTypes.Visa,
                                    GrandTotal = transaction.ReloadAmount,
                                    SaleItems = new List<SaleItem>() { new SaleItem() {
                                    Price = transaction.ReloadAmount,
                                    Quantity = 1,
                                    ProductName = "Heartland - Stored Value Reload",
                                    ProductCode = "StoredValueReload"
                                } }
                                },
                                TransactionType = TransactionType.CreditSale,
                                ReloadAmount = transaction.ReloadAmount,
                                Offline = transaction.Offline,
                            };

                            transaction.ReloadTransaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                            // SaveToDB returns the row id, which links the reload to its sale
                            // through ReloadTransactionId.
                            transaction.ReloadTransaction.Id = this.creditHandlerService.SaveToDB(transaction.ReloadTransaction);
                            transaction.ReloadTransactionId = transaction.ReloadTransaction.Id;
                            // The reload now carries the dependent sale's Sale, replacing any Sale
                            // it had.
                            transaction.Sale = transaction.ReloadTransaction.Sale;
                        }
                    }

                    bool finalCheck = false;

                    if (string.IsNullOrEmpty(transaction.TransactionId2))
                    {
                        transaction.TransactionId2 = Guid.NewGuid().ToString();
                    }

                    // accountToken comes from StoredValueInfo.Barcode, so StoredValueInfo must be
                    // set before this call; a null one throws into the catch and nothing is saved.
                    var vECASHReloadPayload = new ReloadCashCardDto
                    {
                        id = Guid.NewGuid(),
                        accountToken = transaction.StoredValueInfo.Barcode,
                        equipmentId = configurationService.GetValue(SettingNames.NAME),
                        saleType = "LOAD",
                        fundingUnit = "usd",
                        totalAmount = (double)transaction.ReloadAmount,
                        transactionDate = transaction.TransactionDate.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")    
                    };

                    // Cash loads bypass every dependent-sale check.
                    if (transaction.TransactionMethod == TransactionMethod.Cash)
                    {
                        vECASHReloadPayload.load_type = "cash";
                        finalCheck = true;
                    }
                    else if (transaction.ReloadTransaction?.Status != CreditHandlerTransactionStatus.FAILURE)
                    {
                        vECASHReloadPayload.load_type = "card";
                        if (transaction.ReloadTransaction?.Status == CreditHandlerTransactionStatus.SUCCESS)
                        {
                            finalCheck = true;
                            logger.Info($"Heartland Reload: ID:{transaction.Id} Dependent Credit Card Transaction has been approved ID:{transaction.ReloadTransactionId} Amount:{transaction.ReloadTransaction.ReloadAmount:c}");
                        }
                        else if (offlineCC)
                        {
                            transaction.ReloadTransaction.Offline = true;
                        }
                    }
                    else
                    {
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        transaction.TransactionResult += $"Heartland Reload Failure: Dependent CreditSale transaction ID:({transaction.ReloadTransaction.Id}) failure";
                        this.creditHandlerService.SaveToDB(transaction);
                    }

                    // Only cash loads and loads backed by an approved sale reach the API; every
                    // other path ends without a request.
                    if(finalCheck)
                    {
                        SendReload(transaction, vECASHReloadPayload);
                    }
                }
                else
                {
                    logger.Error("StoredValueLoad Error - No Reload Amount specified");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "StoredValueLoad Error - An unhandled exception has occurred while trying to reload a stored value card");
            }
        }

        /// <summary>
        /// Posts a prepared LOAD payload and applies the reply. On success the new balance, account
        /// id and token are written into the existing StoredValueInfo and the reload is saved to
        /// the reload and transaction records; on failure the declined code and message are logged
        /// and the transaction is failed.
        /// </summary>
        public void SendReload(TransactionData transaction, ReloadCashCardDto reloadCashCardDto)
        {
            try
            {
                var request = GetClientRequest(HttpMethod.Post, $"/sales");

                // The body is serialized before card_number is set, so the mask appears only in
                // the stored TransactionRequest, not in the payload sent to the API.
                request.Content = new StringContent(JsonConvert.SerializeObject(reloadCashCardDto), Encoding.UTF8, "application/json");
                reloadCashCardDto.card_number = transaction.Barcode?.Length > 0 ? "**** BARCODE ****" : "**** CARD_SWIPE ****";
                transaction.TransactionRequest = JsonConvert.SerializeObject(reloadCashCardDto);

                is400Error = false;
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();

                transaction.TransactionResult += $"({(int)task.Result.StatusCode} {task.Result.ReasonPhrase}) {responseTask.Result}";

                if (task.Result.IsSuccessStatusCode)
                {
                    // Parsing starts at the first '{', skipping any text before the JSON object; a
                    // body with no '{' makes IndexOf return -1, Substring throw and the catch log
                    // it without saving.
                    var response = responseTask.Result.Substring(responseTask.Result.IndexOf("{"));
                    var responseObject = JsonConvert.DeserializeObject<PurchaseResponseVECASHDto>(response);
                    logger.Info($"Heartland Reload Success: AccountId: {responseObject.id} New Available Balance: {responseObject.currentBalance} ");

                    // StoredValueInfo must already exist; these lines update it rather than
                    // replace it.
                    transaction.StoredValueInfo.AccountId = responseObject.id.ToString();
                    transaction.StoredValueInfo.Balance = (decimal)responseObject.currentBalance;
                    transaction.StoredValueInfo.Barcode = responseObject.accountToken;
                    // The API's id becomes the transaction id, as in StoredValueVECardPurchase.
                    transaction.TransactionId = responseObject.id.ToString();

                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveReloadToDB(transaction);
                    this.creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    is400Error = task.Result.StatusCode == HttpStatusCode.BadRequest || task.Result.StatusCode == HttpStatusCode.Unauthorized;
                    var response = responseTask.Result.Substring(responseTask.Result.IndexOf("{"));
                    var responseObject = JsonConvert.DeserializeObject<VeCash.DeclinedResponseDto>(response);
                    logger.Error($"Heartland Reload Failure: ({(int)task.Result.StatusCode} {task.Result.ReasonPhrase})  {responseObject.code}: {responseObject.message}");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Registers a new account holder with the scanned barcode as card token and the PIN as
        /// password, then copies the created holder and account back onto the transaction. A
        /// Forbidden reply for a prefixed card puts the API's detail text in ResultMessage and sets
        /// the type to EXISTINGACCOUNT.
        /// </summary>
        public void StoredValueVECardCreateAccount(TransactionData transactionData)
        {
            try
            {
                // The kiosk name is escaped into the query so spaces or symbols stay part of the
                // value.
                var request = GetClientRequest(HttpMethod.Post, $"/AccountHolders?equipmentId={EscapeQueryValue(kioskName)}");

                var accountRegisterPayload = new VECashAccountDetailsDto
                {
                    Token = transactionData.Barcode,
                    FirstName = transactionData.StoredValueInfo.FirstName,
                    LastName = transactionData.StoredValueInfo.LastName,
                    Email = transactionData.StoredValueInfo.Email,
                    PhoneNumber = transactionData.StoredValueInfo.PhoneNumber,
                    Password = transactionData.StoredValueInfo.PinNumber,
                    UseEmail = transactionData.StoredValueInfo.isEmailChecked,
                    UsePhone = transactionData.StoredValueInfo.isSMSChecked,
                };

                request.Content = new StringContent(JsonConvert.SerializeObject(accountRegisterPayload), Encoding.UTF8, "application/json");
                transactionData.TransactionRequest = JsonConvert.SerializeObject(accountRegisterPayload);

                is400Error = false;
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();
                transactionData.TransactionResult += $"({(int)task.Result.StatusCode} {task.Result.ReasonPhrase}) Length:{responseTask.Result.Length}";

                // Cleared only after the response arrives; an exception before this point leaves
                // the previous message in place.
                ResultMessage = string.Empty;

                if (task.Result.IsSuccessStatusCode)
                {
                    var responseObject = JsonConvert.DeserializeObject<VECashAccountDetailsDto>(responseTask.Result);
                    transactionData.StoredValueInfo = new AccountInfo()
                    {
                        AccountHolderId = responseObject.Id.ToString(),
                        Barcode = responseObject.Accounts[0].Token,
                        Balance = (decimal)responseObject.CurrentBalance,
                        FirstName = responseObject.FirstName,
                        LastName = responseObject.LastName,
                        Email = responseObject.Email,
                        PhoneNumber = responseObject.PhoneNumber,
                        isSMSChecked = responseObject.UsePhone,
                        isEmailChecked = responseObject.UseEmail
                    };
                    // Same selection rule as StoredValueVECardAccountDetails: with several cards,
                    // the one matching the scanned barcode supplies AccountId.
                    if (responseObject.Accounts.Length > 1)
                    {
                        transactionData.StoredValueInfo.AccountId = responseObject.Accounts.Where(x => x.Token == transactionData.Barcode).First().Id;
                    }
                    else
                    {
                        transactionData.StoredValueInfo.AccountId = responseObject.Accounts[0].Id.ToString();
                    }


                    // Token, like StoredValueInfo.Barcode above, takes the first account's token,
                    // while AccountId may come from a different entry when there are several.
                    transactionData.Token = responseObject.Accounts[0].Token;
                    transactionData.TransactionMethod = TransactionMethod.Manual;
                    transactionData.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.REGISTER;

                    logger.Info($"VECashCard GetAccountInfo Success: AccountId: {transactionData.GetStoredValueCardNumber()} Balance: {responseObject.Accounts[0].CurrentBalance}");
                    transactionData.Status = CreditHandlerTransactionStatus.SUCCESS;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
                else if (task.Result.StatusCode == HttpStatusCode.Forbidden && veCardPrefix != null && veCardPrefix.Any(accountName.StartsWith))
                {
                    // Expects a JSON object with a detail field; if it is missing the indexer
                    // yields null, ToString throws and the catch logs it without saving.
                    ResultMessage = JObject.Parse(responseTask.Result)["detail"].ToString();
                    transactionData.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.EXISTINGACCOUNT;
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
                else
                {
                    is400Error = task.Result.StatusCode == HttpStatusCode.BadRequest || task.Result.StatusCode == HttpStatusCode.Unauthorized;
                    logger.Error($"UsConnect GetAccountInfo Error: ({responseTask.Result} {(int)task.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transactionData.TransactionId);
            }
        }

        /// <summary>
        /// Sends the whole holder record with PUT, including the PIN as password and Active set to
        /// true. Only the status code is checked; StoredValueInfo keeps the values that were sent.
        /// </summary>
        public void StoredValueVECardUpdateInfo(TransactionData transactionData)
        {
            isVECard = true;
            try
            {
                // AccountHolderId must be set on StoredValueInfo; it forms the path and is also
                // sent as the body's Id.
                var request = GetClientRequest(HttpMethod.Put, $"/AccountHolders/{transactionData.StoredValueInfo.AccountHolderId}");

                var accountRegisterPayload = new VECashAccountDetailsDto
                {
                    Token = transactionData.StoredValueInfo.Barcode,
                    FirstName = transactionData.StoredValueInfo.FirstName,
                    LastName = transactionData.StoredValueInfo.LastName,
                    Email = transactionData.StoredValueInfo.Email,
                    PhoneNumber = transactionData.StoredValueInfo.PhoneNumber,
                    Password = transactionData.StoredValueInfo.PinNumber,
                    Id = transactionData.StoredValueInfo.AccountHolderId,
                    UseEmail = transactionData.StoredValueInfo.isEmailChecked,
                    UsePhone = transactionData.StoredValueInfo.isSMSChecked,
                    Active = true
                };

                request.Content = new StringContent(JsonConvert.SerializeObject(accountRegisterPayload), Encoding.UTF8, "application/json");
                transactionData.TransactionRequest = JsonConvert.SerializeObject(accountRegisterPayload);

                is400Error = false;
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();
                transactionData.TransactionResult += $"({(int)task.Result.StatusCode} {task.Result.ReasonPhrase}) Length:{responseTask.Result.Length}";

                ResultMessage = string.Empty;

                if (task.Result.IsSuccessStatusCode)
                {
                    logger.Info($"VECashCard Info Update Success: AccountId: {transactionData.GetStoredValueCardNumber()}");
                    transactionData.Status = CreditHandlerTransactionStatus.SUCCESS;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
                else
                {
                    is400Error = task.Result.StatusCode == HttpStatusCode.BadRequest || task.Result.StatusCode == HttpStatusCode.Unauthorized;
                    logger.Error($"UsConnect Info Update Error: ({responseTask.Result} {(int)task.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transactionData.TransactionId);
            }
        }

        /// <summary>
        /// Finds an account holder by a search string plus PIN. In add-card mode the string is the
        /// email, else the phone number, else SearchEntry, and a hit leads straight into
        /// StoredValueAddNewCardToAccount; otherwise SearchEntry is used and the found holder is
        /// saved as SUCCESS.
        /// </summary>
        public void StoredValueSearchAccount(TransactionData transaction)
        {
            isVECard = true;

            try
            {
                HttpRequestMessage request;

                // Example: in add-card mode with Email empty and PhoneNumber set, the phone number
                // is searched; with both empty, SearchEntry is.
                if (isAddingNewCard)
                {
                    if (!string.IsNullOrEmpty(transaction.StoredValueInfo.Email))
                    {
                        request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/search?searchString={EscapeQueryValue(transaction.StoredValueInfo.Email)}&PIN={EscapeQueryValue(transaction.StoredValueInfo.PinNumber)}");
                    }
                    else if (!string.IsNullOrEmpty(transaction.StoredValueInfo.PhoneNumber))
                    {
                        request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/search?searchString={EscapeQueryValue(transaction.StoredValueInfo.PhoneNumber)}&PIN={EscapeQueryValue(transaction.StoredValueInfo.PinNumber)}");
                    }
                    else
                    {
                        request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/search?searchString={EscapeQueryValue(transaction.StoredValueInfo.SearchEntry)}&PIN={EscapeQueryValue(transaction.StoredValueInfo.PinNumber)}");
                    }
                }
                else
                {
                    request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/search?searchString={EscapeQueryValue(transaction.StoredValueInfo.SearchEntry)}&PIN={EscapeQueryValue(transaction.StoredValueInfo.PinNumber)}");
                }

                is400Error = false;
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();

                transaction.TransactionResult += $"({(int)task.Result.StatusCode} {task.Result.ReasonPhrase}) Length:{responseTask.Result.Length}";

                if (task.Result.IsSuccessStatusCode)
                {
                    var responseObject = JsonConvert.DeserializeObject<VECashAccountDetailsDto>(responseTask.Result);

                    if (isAddingNewCard)
                    {
                        // The new info keeps the scanned barcode, the card to add, before
                        // transaction.Barcode is overwritten below; StoredValueAddNewCardToAccount
                        // reads it from StoredValueInfo.Barcode.
                        transaction.StoredValueInfo = new AccountInfo() //Set to new CashCard Info to register.
                        {
                            AccountId = responseObject.Accounts[0].Id,
                            Balance = (decimal)responseObject.CurrentBalance,
                            Barcode = transaction.Barcode,
                            FirstName = responseObject.FirstName,
                            LastName = responseObject.LastName,
                            PhoneNumber = responseObject.PhoneNumber,
                            Email = responseObject.Email,
                            isSMSChecked = responseObject.UsePhone,
                            isEmailChecked = responseObject.UseEmail,
                        };
                        transaction.StoredValueInfo.AccountHolderId = responseObject.Id.ToString();
                        // From here the transaction's Barcode is the holder's first existing card,
                        // not the card being added.
                        transaction.Barcode = responseObject.Accounts[0].Token;
                        transaction.TransactionMethod = TransactionMethod.Manual;
                        // On this path status and saving are left to
                        // StoredValueAddNewCardToAccount.
                        StoredValueAddNewCardToAccount(transaction);
                    }
                    else
                    {
                        // The earlier StoredValueTransactionType is carried over because the rest
                        // of StoredValueInfo is replaced.
                        transaction.StoredValueInfo = new AccountInfo()
                        {
                            AccountHolderId = responseObject.Id.ToString(),
                            Barcode = responseObject.Accounts[0].Token,
                            Balance = (decimal)responseObject.CurrentBalance,
                            FirstName = responseObject.FirstName,
                            LastName = responseObject.LastName,
                            PhoneNumber = responseObject.PhoneNumber,
                            Email = responseObject.Email,
                            isSMSChecked = responseObject.UsePhone,
                            isEmailChecked = responseObject.UseEmail,
                            StoredValueTransactionType = transaction.StoredValueInfo.StoredValueTransactionType
                        };
                        transaction.Barcode = responseObject.Accounts[0].Token;
                        transaction.TransactionMethod = TransactionMethod.Manual;

                        logger.Info($"VECashCard GetAccountInfo Success: AccountId: {transaction.GetStoredValueCardNumber()} Balance: {responseObject.Accounts[0].CurrentBalance}");
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        this.creditHandlerService.SaveToDB(transaction);
                    }
                }
                else if (task.Result.StatusCode == HttpStatusCode.Forbidden)
                {
                    // Forbidden puts the status code text, 403, into ResultMessage without
                    // logging, and is400Error stays false.
                    ResultMessage = ((int)task.Result.StatusCode).ToString();
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    is400Error = task.Result.StatusCode == HttpStatusCode.BadRequest || task.Result.StatusCode == HttpStatusCode.Unauthorized;
                    ResultMessage = ((int)task.Result.StatusCode).ToString();
                    logger.Error($"VECashCard GetAccountInfo Error: ({responseTask.Result} {(int)task.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transaction);
                }
                // Reset after any completed request so the next search is a plain lookup; an
                // exception skips this line and leaves add-card mode on.
                isAddingNewCard = false;
            }
            catch (Exception e)
            {
                logger.Error(e, "VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Attaches the card in StoredValueInfo.Barcode to the holder in
        /// StoredValueInfo.AccountHolderId and rebuilds StoredValueInfo from the reply.
        /// isNewCardAddedToAccount records whether the attach succeeded.
        /// </summary>
        public void StoredValueAddNewCardToAccount(TransactionData transactionData)
        {
            isVECard = true;

            try
            {
                // Both the card token and the kiosk name are escaped into the query string.
                var request = GetClientRequest(HttpMethod.Post, $"/AccountHolders/{transactionData.StoredValueInfo.AccountHolderId}/accounts?token={EscapeQueryValue(transactionData.StoredValueInfo.Barcode)}&equipmentId={EscapeQueryValue(kioskName)}");

                is400Error = false;
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();

                transactionData.TransactionResult += $"({(int)task.Result.StatusCode} {task.Result.ReasonPhrase}) Length:{responseTask.Result.Length}";
                ResultMessage = string.Empty;
                isNewCardAddedToAccount = false;

                if (task.Result.IsSuccessStatusCode)
                {
                    //New card added to the account
                    isNewCardAddedToAccount = true;
                    var responseObject = JsonConvert.DeserializeObject<VECashAccountDetailsDto>(responseTask.Result);
                    // Only the holder id, the first token and the balance are kept; names and
                    // contact details from the search are dropped.
                    transactionData.StoredValueInfo = new AccountInfo()
                    {
                        AccountHolderId = responseObject.Id.ToString(),
                        Barcode = responseObject.Accounts[0].Token,
                        Balance = (decimal)responseObject.CurrentBalance
                    };
                    // Barcode was just set from Accounts[0].Token, so this lookup finds that first
                    // account, whose id becomes AccountId.
                    transactionData.StoredValueInfo.AccountId = responseObject.Accounts.Where(x => x.Token == transactionData.StoredValueInfo.Barcode).FirstOrDefault().Id.ToString();
                    transactionData.Token = responseObject.Accounts[0].Token;

                    logger.Info($"VECashCard GetAccountInfo Success: AccountId: {transactionData.GetStoredValueCardNumber()} Balance: {responseObject.Accounts[0].CurrentBalance}");
                    transactionData.Status = CreditHandlerTransactionStatus.SUCCESS;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
                else if (task.Result.StatusCode == HttpStatusCode.Forbidden && veCardPrefix != null && veCardPrefix.Any(accountName.StartsWith))
                {
                    // Same detail-field handling as StoredValueVECardCreateAccount; this branch
                    // depends on accountName from the last ProcessTransaction.
                    ResultMessage = JObject.Parse(responseTask.Result)["detail"].ToString();
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
                else
                {
                    is400Error = task.Result.StatusCode == HttpStatusCode.BadRequest || task.Result.StatusCode == HttpStatusCode.Unauthorized;
                    logger.Error($"UsConnect GetAccountInfo Error: ({responseTask.Result} {(int)task.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transactionData.TransactionId);
            }
        }

        /// <summary>
        /// Asks the API to start a PIN reset for the holder matched by SearchEntry; the status code
        /// alone decides SUCCESS or FAILURE, and the body is used only for its length.
        /// </summary>
        public void StoredValuePinRecover(TransactionData transactionData)
        {
            isVECard = true;

            try
            {
                var request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/createReset?searchString={EscapeQueryValue(transactionData.StoredValueInfo.SearchEntry)}");

                is400Error = false;
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                task.Wait();

                var responseTask = task.Result.Content.ReadAsStringAsync();
                responseTask.Wait();
                transactionData.TransactionResult += $"({(int)task.Result.StatusCode} {task.Result.ReasonPhrase}) Length:{responseTask.Result.Length}";

                ResultMessage = string.Empty;
                if (task.Result.IsSuccessStatusCode)
                {
                    logger.Info($"VECashCard Reset Pin- success. Search entry: {transactionData.StoredValueInfo.SearchEntry}");
                    transactionData.Status = CreditHandlerTransactionStatus.SUCCESS;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
                else
                {
                    is400Error = task.Result.StatusCode == HttpStatusCode.BadRequest || task.Result.StatusCode == HttpStatusCode.Unauthorized;
                    logger.Error($"VECashCard Reset Pin- Error. Search entry: {transactionData.StoredValueInfo.SearchEntry}");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    this.creditHandlerService.SaveToDB(transactionData);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transactionData.TransactionId);
            }
        }

        /// <summary>
        /// Converts any value to text and percent-escapes it for a query string. Convert.ToString
        /// returns an empty string for null, so a missing value becomes an empty parameter.
        /// Example: "a+b c" becomes "a%2Bb%20c".
        /// </summary>
        private static string EscapeQueryValue(object value)
        {
            return Uri.EscapeDataString(Convert.ToString(value) ?? string.Empty);
        }

        /// <summary>
        /// Resolves the stored-value number by precedence: scanned barcode, then the first in-store
        /// swipe, then the token. With none of them it throws, and the simulated handlers that call
        /// it have no catch, so the exception leaves ProcessTransaction.
        /// </summary>
        public string GetStoredValueCardNumber(TransactionData transaction)
        {
            string barcode = string.Empty;

            // Classifies every swipe as a side effect, so the in-store test below and later
            // CardType checks in the caller see current types.
            transaction.CardSwipes.ForEach(x =>
            {
                GetCardDataType(x);
            });

            if (!string.IsNullOrEmpty(transaction.Barcode))
            {
                barcode = transaction.Barcode;
            }
            else if (transaction.CardSwipes.Where(x => x.CardType == Device.CardType.InStore).Any())
            {
                var card = transaction.CardSwipes.Where(x => x.CardType == Device.CardType.InStore).FirstOrDefault();
                // Takes the 16 characters after the first ';'. Example: with ';' at index 0,
                // characters 1 through 16 are returned; with no ';', IndexOf gives -1, so the
                // first 16 characters are taken. Fewer than 16 characters after the start throw
                // ArgumentOutOfRangeException.
                barcode = card.Track2Masked.Substring(card.Track2Masked.IndexOf(";") + 1, 16);
            }
            else if (!string.IsNullOrEmpty(transaction.Token))
            {
                barcode = transaction.Token;
            }
            else
            {
                throw new Exception("GetStoredValueCardNumber Error - Unable to determine a valid Stored Value account number from the given transaction");
            }

            return barcode;
        }

        /// <summary>
        /// Derives a token from the card without any remote call. Swiped input needs an in-store
        /// swipe whose masked track has at least 17 characters, room for one leading ';' plus the
        /// 16 taken by GetStoredValueCardNumber; manual input needs a 14-character barcode. Input
        /// that meets neither rule keeps its status but is still saved.
        /// </summary>
        private void RegisterToken(TransactionData transaction)
        {
            try
            {
                switch (transaction.TransactionMethod)
                {
                    case TransactionMethod.Swiped:
                        // Reads CardType before GetStoredValueCardNumber classifies the swipes, so
                        // it relies on types set by an earlier call.
                        var track2 = transaction.CardSwipes.Where(x => x.CardType == Service.Device.CardType.InStore).FirstOrDefault();
                        if (track2 != null && track2.Track2Masked.Length >= 17)
                        {
                            // GetStoredValueCardNumber prefers a barcode, so a swiped request that
                            // also carries a barcode gets the barcode as its token.
                            transaction.Token = this.GetStoredValueCardNumber(transaction);
                            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        }
                        break;
                    case TransactionMethod.Manual:
                        // A null Barcode throws here; the catch below marks FAILURE but does not
                        // save.
                        if (transaction.Barcode.Length == 14)
                        {
                            transaction.Token = transaction.Barcode;
                            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        }
                        break;
                    default:
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        break;
                }

                this.creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception e)
            {
                // Exceptions mark the transaction failed without persisting it, unlike the normal
                // path above.
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                logger.Error(e, "RegisterToken - An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Treats any non-empty token as unregistered and saves the outcome; no stored state
        /// changes.
        /// </summary>
        private void UnregisterToken(TransactionData transaction)
        {
            try
            {
                if (!string.IsNullOrEmpty(transaction.Token))
                {
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                }
                else
                {
                    logger.Error("UnregisterToken - No Token provided");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                }

                this.creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception e)
            {
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                logger.Error(e, "UnregisterToken - An unhandled exception has occurred");
            }
        }
        /// <summary>
        /// Answers from the mode left by other calls: false after RequiredFields or a cash-card
        /// path, true after a simulated route or a barcode not matched by a configured prefix.
        /// </summary>
        public bool HasPromotionCodes()
        {
            if(isVECard == true)
            { 
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fixed capability answers follow: no fingerprint, no offline card sales regardless of the
        /// offlineCC setting, NFC supported, not device-driven, account management supported.
        /// </summary>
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
