/*
 * Routes kiosk payment transactions between a stored value card web API and two injected
 * processors. The web API is called directly over HTTP. Heartland takes ordinary card sales,
 * reversals and tokens, and ELBENEX takes cards whose track matches a fixed prefix list.
 * ProcessTransaction is the entry point: it classifies swipes and the account number by prefix,
 * which sets the shared isVECard and isELBENEXCard flags, then dispatches by transaction type.
 * isVECard also decides which base address and Authorization header GetClientRequest puts on a
 * request, so each stored value method sets it to true first. Requests share one lazily created
 * HttpClient and are waited on synchronously, and each request method catches and logs its own
 * exceptions without changing or saving the status.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using DataModel;
using Service.Configuration.Enums;
using Service.CreditHandler.UsConnect;
using Service.CreditHandler.VeCash;
using Service.Device;

namespace Service.CreditHandler
{
    public class VeCashCard : ICreditHandlerClient
    {
        /// <summary>
        /// Receives every status save made here and, for reloads, the submission of the child
        /// credit sale; SaveToDB's return value is used as a new row's Id.
        /// </summary>
        private ICreditHandlerService creditHandlerService;
        private readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();
        private readonly Configuration.IConfigurationService configurationService;
        /// <summary>
        /// Heartland's isVECard field is set to true before each call this class makes to it, for
        /// sales, reversals and token registration.
        /// </summary>
        private Heartland heartland;
        /// <summary>
        /// Receives swipes whose track matches a fixed prefix, plain credit sales, and the balance
        /// lookup for unregistered ELBENEX cards.
        /// </summary>
        private ELBENEX elbeNex;
        public string StoredValueName { get; private set; }

        /// <summary>
        /// Created on the first request and reused for all later ones, in both Heartland and cash
        /// card modes; only the address and headers differ per request.
        /// </summary>
        private HttpClient client;

        /// <summary>
        /// Read once at construction with a default of false; during a card-funded reload it
        /// decides whether a child sale that has not yet succeeded is marked Offline.
        /// </summary>
        private bool offlineCC;

        /// <summary>
        /// Shared mode switch. GetClientRequest reads it to choose the base address and
        /// Authorization header, and HasAccountManagement returns it. Detection methods set it from
        /// the card, and every stored value method sets it to true before building a request.
        /// </summary>
        private bool isVECard;
        /// <summary>
        /// Selects which card number GetStoredValueVeCashCardNumber returns for this transaction
        /// and whether failures take the ELBENEX routes; IsVeCashCard and GetCardDataType rewrite
        /// it.
        /// </summary>
        private bool isELBENEXCard;

        private string kioskName;
        /// <summary>
        /// Holds the base address of the most recent request, used in the error log when building a
        /// request fails.
        /// </summary>
        private string uri;

        /// <summary>
        /// Reloaded from configuration on every check, so a changed prefix setting takes effect on
        /// the next barcode.
        /// </summary>
        private List<string> veCardPrefix;
        private List<string> StoredValuePrefixes;
        /// <summary>
        /// Card number captured at the start of ProcessTransaction; the query, reload and sale
        /// branches test its prefix.
        /// </summary>
        private string accountName;
        /// <summary>
        /// Set by the caller before StoredValueSearchAccount to search by email or phone and then
        /// attach the new card; that method clears it after any response.
        /// </summary>
        public bool isAddingNewCard;
        /// <summary>
        /// Raised when the web API answers 400 or 401, and cleared at the start of
        /// ProcessTransaction and by each request method, so it describes the latest call.
        /// </summary>
        public bool is400Error;
        /// <summary>
        /// Written only by StoredValueAddNewCardToAccount: false once a response arrives, true on
        /// success.
        /// </summary>
        public bool isNewCardAddedToAccount;
        /// <summary>
        /// When true, GetCardDataType sends every swipe down the ELBENEX path regardless of its
        /// track; it is cleared when an unregistered ELBENEX card falls back to the ELBENEX balance
        /// lookup.
        /// </summary>
        public bool isConvertingBarcode;
        /// <summary>
        /// Read from configuration once in the constructor and sent as the Bearer token on cash
        /// card requests; assigning the field changes all later requests.
        /// </summary>
        public string webToken;
        /// <summary>
        /// Holds text for the caller after account creation, search or card adding: the server's
        /// detail message on 403, or a status code as text from the search. Methods that clear it
        /// do so only after a response arrives.
        /// </summary>
        public string ResultMessage;


        /// <summary>
        /// The constructor performs a blocking HTTP call through RequiredFields, so building the
        /// object waits for the web API or its failure. Configuration values are read once here, so
        /// later setting changes are seen only where a method reads the setting itself.
        /// </summary>
        public VeCashCard(ICreditHandlerService creditHandlerService, Heartland heartland, ELBENEX elbeNex, Configuration.IConfigurationService configurationService)
        {
            this.heartland = heartland;
            this.elbeNex = elbeNex;
            this.configurationService = configurationService;
            this.creditHandlerService = creditHandlerService;
            StoredValueName = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_STOREDVALUENAME);
            kioskName = configurationService.GetValue(SettingNames.NAME);
            offlineCC = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, false);
            webToken = configurationService.GetValue(SettingNames.STOREDVALUECARD_WEBTOKEN);
            // Must follow the kioskName and webToken assignments, since the request path uses the
            // kiosk name and the header uses the token. It runs before StoredValuePrefixes is
            // assigned and leaves isVECard true, so a new instance starts in cash card mode.
            RequiredFields();
            // These literal prefixes are tried only after the configured prefixes fail. A match
            // here marks the card as both a cash card and a ELBENEX card. StartsWith compares them
            // character for character, so '*' is matched as a literal character.
            StoredValuePrefixes = new List<string>() { "639621", "639600", "6396**" };
        }
        public void BatchTransactions(List<TransactionData> transactions)
        {

        }

        /// <summary>
        /// Detects a cash card barcode for the caller. isVECard is cleared first, so a null or
        /// empty barcode returns false and leaves the object in Heartland mode; otherwise both the
        /// result and the flag come from IsVeCashCard.
        /// </summary>
        public bool IsBarcodePayment(string barcode)
        {
            bool result = false;
            isVECard = false;
            // The setting is split on commas with no trimming, so "AB, CD" yields "AB" and " CD",
            // the second needing a leading space to match. An empty entry, as from a trailing
            // comma, matches every non-empty barcode because StartsWith with an empty string is
            // true.
            veCardPrefix = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_PREFIX).Split(',').ToList();
            if (!string.IsNullOrEmpty(barcode))
            {
                if (IsVeCashCard(barcode))
                {
                    logger.Info($"IsBarcodePayment = True {barcode} is correct length for VECARD");
                    result = true;
                }
                else
                {
                    logger.Warn($"GetStoredValueCardNumber Barcode detected {barcode} is not VeCashcard");
                }
            }
            return result;
        }

        /// <summary>
        /// Classifies a barcode by prefix and stores the answer in isVECard, which is also
        /// returned. Configured prefixes are tried first, with or without case folding, then the
        /// fixed list. For a null or empty barcode nothing is tested, and the method returns
        /// whatever isVECard held from earlier calls.
        /// </summary>
        public bool IsVeCashCard(string barcode)
        {
            // This resets the ELBENEX flag on every check. It is set again only when a
            // StoredValuePrefixes entry matches, so it always describes the most recent barcode
            // tested.
            isELBENEXCard = false;
            // A missing setting means case-insensitive matching.
            bool isCaseSensitive = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_CASESENSITIVE, false);
            veCardPrefix = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_PREFIX).Split(',').ToList();
            if (!string.IsNullOrEmpty(barcode))
            {
                // Only the barcode is folded, not the prefixes. With prefix "ab", barcode "AB12"
                // matches through ToLower, and with prefix "AB" it matches through ToUpper. A
                // mixed-case prefix such as "Ab" matches neither folded form. StartsWith here uses
                // the current culture's comparison.
                if (!isCaseSensitive && veCardPrefix != null && (veCardPrefix.Any(barcode.ToLower().StartsWith) || veCardPrefix.Any(barcode.ToUpper().StartsWith)))
                {
                    isVECard = true;
                }
                else if (isCaseSensitive && veCardPrefix != null && veCardPrefix.Any(barcode.StartsWith))
                {
                    // Case-sensitive mode compares each prefix with the barcode exactly as given,
                    // so "ab" does not match "AB12".
                    isVECard = true;
                }
                else if (StoredValuePrefixes.Any(barcode.StartsWith))
                {
                    isVECard = true;
                    isELBENEXCard = true;
                }
                else
                {
                    isVECard = false;
                }
            }
            return isVECard;
        }

        public bool HasBarcodePayment() => false;

        /// <summary>
        /// Classifies one swipe and hands it to the matching processor. ProcessTransaction calls it
        /// for each swipe of sales and reversals, and the reload path does too. A null Track2Masked
        /// short-circuits the chain to a null array, which new string turns into an empty string,
        /// so the swipe goes to Heartland. An empty, non-null track throws from Substring(1). Only
        /// the ELBENEX branch sets isVECard; the Heartland branch leaves it unchanged.
        /// </summary>
        public void GetCardDataType(CardData cardData)
        {
            // The first character of the masked track is skipped and the next six are compared
            // whole against the prefix list. For example, ";6396211234..." gives "639621", which
            // matches. An entry containing '*' can never equal six real digits here. While
            // isConvertingBarcode is set, the ELBENEX path is taken without looking at the track at
            // all.
            if (isConvertingBarcode || StoredValuePrefixes.Contains(new string(cardData.Track2Masked?.Substring(1).Take(6).ToArray())))
            {
                isVECard = true;
                isELBENEXCard = true;
                elbeNex.GetCardDataType(cardData);
                return;
            }
            // Every swipe that is not a ELBENEX card goes to Heartland, and the ELBENEX flag is cleared.
            // With several swipes, the flag is left by the last swipe processed.
            isELBENEXCard = false;
            heartland.GetCardDataType(cardData);
        }

        /// <summary>
        /// Resets the 400 flag, fixes the account name, records an attempt, dispatches by
        /// TransactionType, and finally promotes a transaction still PROCESSING to SUBMITTED. A
        /// branch that neither finishes nor fails the transaction, such as a stored value sale
        /// whose account is not a cash card, ends in that final promotion if the status is still
        /// PROCESSING.
        /// </summary>
        public void ProcessTransaction(TransactionData transaction)
        {
            is400Error = false;
            // The account name is taken using the ELBENEX flag left by the previous detection. This
            // happens before the swipes are re-examined below, so it reflects earlier state.
            accountName = transaction.GetStoredValueVeCashCardNumber(isELBENEXCard);
            // Called before any dispatch, for every transaction type including unknown ones.
            creditHandlerService.NewAttempt(transaction);
            switch (transaction.TransactionType)
            {
                case TransactionType.CreditSale:
                    // Swipes are classified before IsStoredValue is tested, so each swipe reaches
                    // Heartland or ELBENEX even when the sale then goes to the stored value API.
                    transaction.CardSwipes.ForEach(x => GetCardDataType(x));
                    if (transaction.IsStoredValue())
                    {
                        // IsVeCashCard runs first and rewrites isELBENEXCard. The right-hand operand
                        // therefore sees the value that call just left, not the value from before
                        // it.
                        if (IsVeCashCard(accountName) || isELBENEXCard)
                        {
                            StoredValueVECardPurchase(transaction);
                        }
                    }
                    else
                    {
                        // A grand total of zero or below skips the card processor entirely and
                        // succeeds locally; for example 0.00 and -5.00 both take the else branch.
                        if (transaction.GetGrandTotal() > 0)
                        {
                            CreditSale(transaction);
                        }
                        else
                        {
                            // The transaction id is the current Unix time in seconds, as text, so
                            // two zero-amount sales in the same second get the same id.
                            transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
                            transaction.TransactionResult = $"SUCCESS - Zero amount transaction {transaction.TransactionId}";
                            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                            // A sales row is written only when there is no reload amount; a
                            // zero-total transaction that carries a reload saves just its
                            // transaction row.
                            if (transaction.ReloadAmount == 0)
                            {
                                creditHandlerService.SaveSalesToDB(transaction);
                            }
                            creditHandlerService.SaveToDB(transaction);
                        }
                    }
                    break;
                case TransactionType.StoredValueQuery:
                    // No swipes are classified on this path. The check uses accountName, and when
                    // that is null or empty, IsVeCashCard returns the isVECard value left by
                    // earlier calls; the balance lookup runs whenever that value is true.
                    if (IsVeCashCard(accountName) || isELBENEXCard)
                    {
                        StoredValueVECardAccountDetails(transaction);
                    }
                    break;
                case TransactionType.RegisterToken:
                    // Token registration always goes to Heartland with its cash card flag on,
                    // without any prefix check.
                    heartland.isVECard = true;
                    heartland.RegisterToken(transaction);
                    break;
                case TransactionType.UnregisterToken:
                    heartland.isVECard = true;
                    heartland.UnregisterToken(transaction);
                    break;
                case TransactionType.StoredValueAddTime:
                    // Same prefix check as the query case; a non-matching account leaves the
                    // reload undone and the status untouched for the final promotion.
                    if (IsVeCashCard(accountName) || isELBENEXCard)
                    {
                        StoredValueVeCardReLoad(transaction);
                    }
                    break;
                case TransactionType.CreditReversal:
                    // Swipes are classified here too, which hands each one to Heartland or ELBENEX
                    // before the reversal itself is chosen.
                    transaction.CardSwipes.ForEach(x => GetCardDataType(x));
                    if (transaction.IsStoredValue())
                    {
                        // Stored value reversals are refused: the transaction is failed and saved,
                        // and the final promotion does not apply because the status is no longer
                        // PROCESSING.
                        logger.Error($"CashCard - Stored value Transaction Type: {transaction.TransactionType} - is not supported for CashCard");
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                    }
                    else
                    {
                        heartland.isVECard = true;
                        heartland.CreditReversal(transaction);
                    }
                    break;
                default:
                    logger.Error($"VECashCard - Transaction Type: {transaction.TransactionType} - is unknown");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                    break;
            }
            // Runs after every branch. Only a status still PROCESSING changes, so results already
            // set to SUCCESS or FAILURE by the handlers or by Heartland stay as they are and are
            // not saved again here.
            if (transaction.Status == CreditHandlerTransactionStatus.PROCESSING)
            {
                transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Builds a request for either Heartland's endpoint or the cash card API, depending on
        /// isVECard at the moment of the call. The query string argument applies only in cash card
        /// mode; calls in this class pass none and put their query in the action text instead. The
        /// shared HttpClient is created here on first use.
        /// </summary>
        public HttpRequestMessage GetClientRequest(HttpMethod method, string action, Dictionary<string, string> queryString = null)
        {
            HttpRequestMessage request = null;
            Uri uriAddress;
            StringBuilder sbUri = new StringBuilder();
            if (!isVECard)
            {
                // In Heartland mode the queryString argument is ignored, and the address is the
                // configured base plus action.
                uri = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI);
                uriAddress = new Uri(uri + action);
            }
            else
            {
                uri = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_URI);
                var value = new Dictionary<string, string>(){
                    { "api-version", "3.1" }
                };
                // The api-version pair is appended only when a queryString is supplied; with null,
                // the address is the base plus action alone.
                if (queryString != null)
                {
                    // ToDictionary throws ArgumentException if queryString also contains an
                    // api-version key. This runs before the try block, so the exception reaches
                    // the caller.
                    value = value.Concat(queryString).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                    bool firstParam = true;
                    foreach (KeyValuePair<String, String> param in value)
                    {
                        if (!firstParam)
                            sbUri.Append("&");
                        else
                            sbUri.Append("?");

                        // Keys and values are escaped; for example {"name": "a b"} contributes
                        // "name=a%20b", giving a query such as "?api-version=3.1&name=a%20b".
                        sbUri.AppendFormat("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value));
                        firstParam = false;
                    }
                }
                // The Uri is built outside the try, so an invalid base address throws to the
                // calling method, whose own catch logs it.
                uriAddress = new Uri(uri + action + sbUri.ToString());
            }
            try
            {
                // Read on every call but used only in Heartland mode, where it is the whole
                // Authorization value.
                var bearerToken = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTTOKEN);

                // Created once per instance. The ServicePointManager settings below are static and
                // apply to the whole process, not only to this client.
                if (client == null)
                {
                    // TLS 1.2 becomes the only allowed protocol, and DNS results are cached for at
                    // most one minute.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    ServicePointManager.DnsRefreshTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;

                    // The handler decompresses gzip and deflate responses, so the body strings
                    // read later are already plain text.
                    client = new HttpClient(new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                    });
                }

                if (!uri.EndsWith("/"))
                    uri += "/";

                request = new HttpRequestMessage(method, uriAddress);

                if (!isVECard)
                {
                    // The configured token is sent unchanged, so it must already include its
                    // scheme.
                    request.Headers.Add("Authorization", bearerToken);
                    request.Headers.Add("Accept", "application/json");
                }
                else
                {
                    // Cash card requests always carry "Bearer " plus webToken and no explicit
                    // Accept header.
                    request.Headers.Add("Authorization", "Bearer " + webToken);
                }


                // Connections to this address are closed after one minute in the pool, so the
                // one-minute DNS refresh can take effect on the long-lived client.
                ServicePointManager.FindServicePoint(uriAddress).ConnectionLeaseTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
            }
            catch (Exception ex)
            {
                // After a failure here the method still returns: null if the message was never
                // created, or a request without headers. Callers use it inside their own try
                // blocks.
                logger.Error(ex, $"An unhandled exception occurred while creating a request {uri + action}");
            }
            return request;
        }

        /// <summary>
        /// Fetches which customer fields the kiosk must collect and stores them as one
        /// comma-separated setting. It forces cash card mode and blocks on both the send and the
        /// body read.
        /// </summary>
        public void RequiredFields()
        {
            isVECard = true;
            try
            {
                HttpRequestMessage request = null;
                request = GetClientRequest(HttpMethod.Get, $"/Equipment/{kioskName}/RequiredFields");
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();
                if (resultTask.Result.IsSuccessStatusCode)
                {
                    var requiredFields = JsonConvert.DeserializeObject<VeCashCardRequiredFields>(resultData.Result);
                    // The four values are joined in a fixed order. If the body is the JSON literal
                    // null, requiredFields is null and the stored setting becomes ",,,".
                    string combinedFields = $"{requiredFields?.FirstName}," +
                                            $"{requiredFields?.LastName}," +
                                            $"{requiredFields?.Email}," +
                                            $"{requiredFields?.PhoneNumber}";
                    // Written only on a success status; on any other status or an exception the
                    // earlier setting stays.
                    configurationService.SetValue(SettingNames.STOREDVALUE_REQUIRED_FIELDS, combinedFields);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "VeCashCard an unhandled exception has occurred while attempting to getting RequiredFields");
            }
        }

        /// <summary>
        /// Plain sales go straight to ELBENEX, with no classification and no flag changes.
        /// </summary>
        public void CreditSalePlain(TransactionData transaction) => elbeNex.CreditSalePlain(transaction);

        /// <summary>
        /// Card sales always go to Heartland with its cash card flag set, whatever the card prefix.
        /// </summary>
        public void CreditSale(TransactionData transaction)
        {
            heartland.isVECard = true;
            heartland.CreditSale(transaction);
        }
        /// <summary>
        /// Loads money onto a stored value account. For card funding it first creates and submits a
        /// child credit sale for the reload amount, then posts the load to the web API only once
        /// that child has succeeded. Cash funding posts at once. Called again with the child
        /// already linked, it reuses that child and checks its status afresh.
        /// </summary>
        public void StoredValueVeCardReLoad(TransactionData transaction)
        {
            isVECard = true;
            try
            {
                // Zero or negative amounts fail immediately, before any child sale or request.
                if (transaction.ReloadAmount > 0)
                {
                    if (transaction.ReloadTransaction == null)
                    {
                        // A child sale is built only when none is linked yet and at least one
                        // swipe is a credit card; a reload with no credit swipes and no child has
                        // nothing to wait for.
                        if (transaction.CardSwipes.Where(x => x.CardType == CardType.Credit).Any())
                        {
                            transaction.CardSwipes.ForEach(x => GetCardDataType(x));
                            // The child sale has its own row and carries only the credit
                            // swipes. Its single item is priced at the full reload amount, for
                            // example 20.00 × 1 = 20.00.
                            transaction.ReloadTransaction = new TransactionData()
                            {
                                CardSwipes = transaction.CardSwipes.Where(x => x.CardType == CardType.Credit).ToList(),
                                Status = CreditHandlerTransactionStatus.SUBMITTED,
                                TransactionMethod = TransactionMethod.CreditCard,
                                Sale = new Sale()
                                {
                                    TransactionDate = DateTime.Now,
                                    PaymentTypeId = PaymentTypes.StoredValue,
                                    GrandTotal = transaction.ReloadAmount,
                                    SaleItems = new List<SaleItem>()
                                {
                                    new SaleItem
                                    {
                                        Price = transaction.ReloadAmount,
                                        Quantity = 1,
                                        ProductName = "Heartland - Stored Value Reload",
                                        ProductCode = "StoredValueReload"
                                    }
                                }
                                },
                                TransactionType = TransactionType.CreditSale,
                                ReloadAmount = transaction.ReloadAmount,
                                Offline = transaction.Offline,
                            };
                            // Saved first so that SaveToDB returns the child's Id, which the
                            // parent then records as ReloadTransactionId before submission.
                            transaction.ReloadTransaction.Id = creditHandlerService.SaveToDB(transaction.ReloadTransaction);
                            transaction.ReloadTransactionId = transaction.ReloadTransaction.Id;
                            // The parent now refers to the child's Sale object, so both rows
                            // describe the same single reload item.
                            transaction.Sale = transaction.ReloadTransaction.Sale;
                            //submit CC Transaction
                            creditHandlerService.SubmitTransaction(transaction.ReloadTransaction);
                        }
                    }
                    // Outcomes: cash posts; a card with child SUCCESS posts; a card with a child
                    // still pending posts nothing, and with offlineCC the child is marked Offline;
                    // a card with child FAILURE fails the parent. The child status is read right
                    // after SubmitTransaction returns.
                    bool resultCanPost = false;
                    // An existing TransactionId2 is kept, so retries of the same transaction reuse
                    // it.
                    if (string.IsNullOrEmpty(transaction.TransactionId2))
                        transaction.TransactionId2 = Guid.NewGuid().ToString();
                    // accountToken comes from StoredValueInfo, so that must be set before this
                    // method runs. The date format copies T and Z literally and performs no
                    // conversion to UTC. The DTO id is a new GUID on every call, even on a retry.
                    var postReload = new ReloadCashCardDto
                    {
                        id = Guid.NewGuid(),
                        accountToken = transaction.StoredValueInfo.Barcode,
                        equipmentId = configurationService.GetValue(SettingNames.NAME),
                        saleType = "LOAD",
                        fundingUnit = "usd",
                        totalAmount = (double)transaction.ReloadAmount,
                        transactionDate = transaction.TransactionDate.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")
                    };
                    if (transaction.TransactionMethod == TransactionMethod.Cash)
                    {
                        postReload.load_type = "cash";
                        resultCanPost = true;
                    }
                    else
                    {
                        // A missing child counts as not failed, since null differs from FAILURE.
                        if (transaction.ReloadTransaction?.Status != CreditHandlerTransactionStatus.FAILURE)
                        {
                            postReload.load_type = "card";
                            if (transaction.ReloadTransaction?.Status == CreditHandlerTransactionStatus.SUCCESS)
                            {
                                resultCanPost = true;
                                logger.Info($"Heartland Reload: ID:{transaction.Id} Dependent Credit Card Transaction has been approved ID:{transaction.ReloadTransactionId} Amount:{transaction.ReloadTransaction.ReloadAmount:c}");
                            }
                            else if (offlineCC)
                            {
                                transaction.ReloadTransaction.Offline = true;
                            }
                        }
                        else
                        {
                            // The failure note is appended to the existing result text rather than
                            // replacing it.
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            transaction.TransactionResult += $"Heartland Reload Failure: Dependent CreditSale transaction ID:({transaction.ReloadTransaction.Id}) failure";
                            creditHandlerService.SaveToDB(transaction);
                        }
                    }
                    if (resultCanPost)
                    {
                        SendReload(transaction, postReload);
                    }
                }
                else
                {
                    logger.Error($"StoredValueLoad Error - No Reload Amount specified");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; a child already saved and submitted stays as it is.
                logger.Error(ex, $"StoredValueLoad Error - An unhandled exception has occurred while trying to reload a stored value card");
            }
        }

        /// <summary>
        /// Posts a load to the sales endpoint and records the outcome on the transaction. Success
        /// fills the account id, balance and transaction id; 400 and 401 raise is400Error; any
        /// other status is read as a decline with a code and message.
        /// </summary>
        public void SendReload(TransactionData transaction, ReloadCashCardDto reloadCashCardDto)
        {
            try
            {
                HttpRequestMessage request = null;
                request = GetClientRequest(HttpMethod.Post, $"/sales");
                is400Error = false;
                // The body is serialized before card_number is set below, so the request sent
                // carries card_number as it was received, while TransactionRequest stores the copy
                // with the mask text.
                request.Content = new StringContent(JsonConvert.SerializeObject(reloadCashCardDto),
                                                Encoding.UTF8,
                                                "application/json");
                // Any non-empty Barcode gives the barcode mask; null or empty gives the swipe
                // mask.
                reloadCashCardDto.card_number = transaction.Barcode?.Length > 0 ? "**** BARCODE ****" : "**** CARD_SWIPE ****";
                transaction.TransactionRequest = JsonConvert.SerializeObject(reloadCashCardDto);
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();
                // The full response body is appended after any text already there, for example
                // "(200 OK) {...}".
                transaction.TransactionResult += $"({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase}) {resultData.Result}";
                if (resultTask.Result.IsSuccessStatusCode)
                {
                    // Text before the first '{' is dropped before parsing. A body with no '{'
                    // makes IndexOf return -1, Substring throws, and the catch logs it without
                    // setting a status.
                    var jsonResult = resultData.Result.Substring(resultData.Result.IndexOf("{"));
                    var responseVECash = JsonConvert.DeserializeObject<PurchaseResponseVECASHDto>(jsonResult);
                    logger.Info($"Heartland Reload Success: AccountId: {responseVECash.id} New Available Balance: {responseVECash.currentBalance} ");
                    transaction.StoredValueInfo.AccountId = responseVECash.id.ToString();
                    transaction.StoredValueInfo.Balance = (decimal)responseVECash.currentBalance;
                    transaction.TransactionId = responseVECash.id.ToString();
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    // SaveReloadToDB runs before SaveToDB, and both run only on success.
                    creditHandlerService.SaveReloadToDB(transaction);
                    creditHandlerService.SaveToDB(transaction);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.BadRequest || resultTask.Result.StatusCode == HttpStatusCode.Unauthorized)
                {
                    is400Error = true;
                    logger.Error($"UsConnect GetAccountInfo Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    // Uses the same trimming as the success branch; the body must hold a JSON
                    // object with a code and a message.
                    var jsonResult = resultData.Result.Substring(resultData.Result.IndexOf("{"));
                    var responseVECash = JsonConvert.DeserializeObject<VeCash.DeclinedResponseDto>(jsonResult);
                    logger.Error($"Heartland Reload Failure: ({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase})  {responseVECash.code}: {responseVECash.message}");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// With several accounts, the one whose token equals the card's is chosen. First() throws
        /// if none matches. With a single account, that account is used.
        /// </summary>
        private static string AccountIdOfCard(VECashAccountDetailsDto holder, string cardToken)
        {
            if (holder.Accounts.Length > 1)
            {
                return holder.Accounts.Where(x => x.Token == cardToken).First().Id;
            }
            // With zero accounts Accounts[0] throws IndexOutOfRangeException; the caller's catch
            // logs it, and StoredValueInfo is left without an AccountId or new status.
            return holder.Accounts[0].Id.ToString();
        }

        /// <summary>
        /// Looks up the account holder for the card number and fills StoredValueInfo with the
        /// balance, contact details and matching account id. A 404 continues the flow rather than
        /// ending it: it marks the card for registration or, for ELBENEX cards, falls back to the
        /// ELBENEX lookup.
        /// </summary>
        public void StoredValueVECardAccountDetails(TransactionData transaction)
        {
            isVECard = true;
            try
            {
                HttpRequestMessage request = null;
                // The card number, as returned for the current ELBENEX flag, is placed in the path
                // without escaping.
                request = GetClientRequest(HttpMethod.Get, $"/Accounts/{transaction.GetStoredValueVeCashCardNumber(isELBENEXCard)}/AccountHolder");
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                // Cleared only once a response exists; if the send throws, the flag keeps its
                // earlier value.
                is400Error = false;
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();
                // Only the body length goes into the result text, not the body itself.
                transaction.TransactionResult += $"({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase}) Length:{resultData.Result.Length}";
                if (resultTask.Result.IsSuccessStatusCode)
                {
                    var responseVECash = JsonConvert.DeserializeObject<VECashAccountDetailsDto>(resultData.Result);
                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        AccountHolderId = responseVECash.Id.ToString(),
                        Barcode = transaction.GetStoredValueVeCashCardNumber(isELBENEXCard),
                        Balance = (decimal)responseVECash.CurrentBalance,
                        FirstName = responseVECash.FirstName,
                        LastName = responseVECash.LastName,
                        Email = responseVECash.Email,
                        PhoneNumber = responseVECash.PhoneNumber,
                        isSMSChecked = responseVECash.UsePhone,
                        isEmailChecked = responseVECash.UseEmail
                    };
                    transaction.StoredValueInfo.AccountId = AccountIdOfCard(responseVECash, transaction.StoredValueInfo.Barcode);
                    logger.Info($"UsConnect GetAccountInfo Success: AccountHolderId: {transaction.GetStoredValueVeCashCardNumber(isELBENEXCard)} Balance: {responseVECash.CurrentBalance}");
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transaction);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.NotFound)
                {
                    // An unknown ELBENEX card either falls back to a ELBENEX balance lookup or is
                    // flagged for registration, depending on CHECK_BALANCE_ELBENEX, which defaults to
                    // true.
                    if (isELBENEXCard)
                    {
                        if (configurationService.GetValue(SettingNames.CHECK_BALANCE_ELBENEX, true))
                        {
                            // The barcode becomes the Track2 text before the first '=', so
                            // "1234=5678" gives "1234", and a track without '=' is used whole. At
                            // least one swipe with a non-null Track2 is required.
                            transaction.Barcode = transaction.CardSwipes[0].Track2.Split('=')[0];
                            transaction.Message = "IsElbenexCardNotRegistered";
                            transaction.StoredValueInfo = new AccountInfo();
                            // The converting flag is cleared before the ELBENEX call, so later swipes
                            // are classified by their track again.
                            isConvertingBarcode = false;
                            elbeNex.GetAccountInfoPlain(transaction);
                        }
                        else
                        {
                            transaction.StoredValueInfo = new AccountInfo()
                            {
                                StoredValueTransactionType = StoredValueTransactionType.REGISTER
                            };
                            // Same barcode extraction as above; the REGISTER type tells the caller
                            // to offer registration.
                            transaction.Barcode = transaction.CardSwipes[0].Track2.Split('=')[0];
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            creditHandlerService.SaveToDB(transaction);
                        }
                    }
                    else
                    {
                        // For other cards the existing Barcode is reused as the AccountId to
                        // register.
                        transaction.StoredValueInfo = new AccountInfo()
                        {
                            AccountId = transaction.Barcode,
                            StoredValueTransactionType = StoredValueTransactionType.REGISTER
                        };
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.BadRequest || resultTask.Result.StatusCode == HttpStatusCode.Unauthorized)
                {
                    is400Error = true;
                    logger.Error($"VeCashCard GetAccountInfo Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    logger.Error($"VeCashCard GetAccountInfo Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"VeCashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: {transaction.TransactionId}");
            }
        }

        /// <summary>
        /// Checks an account holder id together with its PIN. Only the status code matters: success
        /// marks the transaction as stored value and SUCCESS, and the body is not parsed.
        /// </summary>
        public void StoredValueVECardAccountInfoDetails(TransactionData transaction)
        {
            isVECard = true;
            try
            {
                HttpRequestMessage request = null;
                // The id and PIN are inserted into the address as given, without escaping.
                request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/{transaction.StoredValueInfo.AccountHolderId}?PIN={transaction.StoredValueInfo.PinNumber}");
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                is400Error = false;
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();
                transaction.TransactionResult += $"({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase}) Length:{resultData.Result.Length}";
                if (resultTask.Result.IsSuccessStatusCode)
                {
                    logger.Info($"UsConnect GetAccountInfo Success: AccountId: {transaction.GetStoredValueVeCashCardNumber(isELBENEXCard)}");
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    transaction.TransactionMethod = TransactionMethod.StoredValue;
                    creditHandlerService.SaveToDB(transaction);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.BadRequest || resultTask.Result.StatusCode == HttpStatusCode.Unauthorized)
                {
                    is400Error = true;
                    logger.Error($"VeCashCard GetAccountInfo Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    logger.Error($"VeCashCard GetAccountInfo Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"UsConnect an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: {transaction.TransactionId}");
            }
        }


        /// <summary>
        /// Creates an account holder for the transaction's Barcode with the entered contact
        /// details, PIN and balance. Success fills StoredValueInfo from the response and marks it
        /// REGISTER. A 403 marks the holder as existing and stores the server's detail text in
        /// ResultMessage.
        /// </summary>
        public void StoredValueVECardCreateAccount(TransactionData transactionData)
        {
            isVECard = true;
            try
            {
                HttpRequestMessage request = null;
                request = GetClientRequest(HttpMethod.Post, $"/AccountHolders?equipmentId={kioskName}");
                is400Error = false;
                var person = new VECashAccountDetailsDto
                {
                    Token = transactionData.Barcode,
                    FirstName = transactionData.StoredValueInfo.FirstName,
                    LastName = transactionData.StoredValueInfo.LastName,
                    Email = transactionData.StoredValueInfo.Email,
                    PhoneNumber = transactionData.StoredValueInfo.PhoneNumber,
                    Password = transactionData.StoredValueInfo.PinNumber,
                    UseEmail = transactionData.StoredValueInfo.isEmailChecked,
                    UsePhone = transactionData.StoredValueInfo.isSMSChecked,
                    CurrentBalance = (double)transactionData.StoredValueInfo.Balance,
                };
                request.Content = new StringContent(JsonConvert.SerializeObject(person),
                                                Encoding.UTF8,
                                                "application/json");
                transactionData.TransactionRequest = JsonConvert.SerializeObject(person);

                logger.Debug($"VeCashCard_CreateAccount{person.Token} - **** -  {person.CurrentBalance}");
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();
                transactionData.TransactionResult += $"({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase}) Length:{resultData.Result.Length}";
                logger.Debug($"VeCashCard_CreateAccount{(int)resultTask.Result.StatusCode} - {resultTask.Result.ReasonPhrase} -  {resultData.Result.Length}");
                // Cleared only after a response, so an exception earlier leaves the previous
                // message in place.
                ResultMessage = string.Empty;
                if (resultTask.Result.IsSuccessStatusCode)
                {
                    var responseVECash = JsonConvert.DeserializeObject<VECashAccountDetailsDto>(resultData.Result);
                    transactionData.StoredValueInfo = new AccountInfo()
                    {
                        AccountHolderId = responseVECash.Id.ToString(),
                        Barcode = transactionData.Barcode,
                        Balance = (decimal)responseVECash.CurrentBalance,
                        FirstName = responseVECash.FirstName,
                        LastName = responseVECash.LastName,
                        Email = responseVECash.Email,
                        PhoneNumber = responseVECash.PhoneNumber,
                        isSMSChecked = responseVECash.UsePhone,
                        isEmailChecked = responseVECash.UseEmail
                    };
                    // When the holder has several accounts, the account id is the one whose token
                    // equals the submitted Barcode; Token below is always taken from the first
                    // account.
                    transactionData.StoredValueInfo.AccountId = AccountIdOfCard(responseVECash, transactionData.Barcode);

                    transactionData.Token = responseVECash.Accounts[0].Token;
                    transactionData.TransactionMethod = TransactionMethod.StoredValue;
                    transactionData.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.REGISTER;
                    logger.Info($"VECashCard GetAccountInfo Success: AccountId: {transactionData.GetStoredValueVeCashCardNumber(isELBENEXCard)} Balance: {responseVECash.Accounts[0].CurrentBalance}");
                    transactionData.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.Forbidden)
                {
                    // The 403 body must be a JSON object with a detail property; without it
                    // ToString throws and the catch logs it.
                    var jobject = JObject.Parse(resultData.Result);
                    ResultMessage = jobject["detail"].ToString();
                    // EXISTINGACCOUNT tells the caller an account already exists, in contrast to
                    // the REGISTER type set on success.
                    transactionData.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.EXISTINGACCOUNT;
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.BadRequest || resultTask.Result.StatusCode == HttpStatusCode.Unauthorized)
                {
                    is400Error = true;
                    logger.Error($"VeCashCard Create Account Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else
                {
                    logger.Error($"VeCashCard Create Account Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: {transactionData.TransactionId}");
            }
        }

        /// <summary>
        /// Sends the edited contact details for an existing holder. Only the status code is used,
        /// and the body is ignored on success.
        /// </summary>
        public void StoredValueVECardUpdateInfo(TransactionData transactionData)
        {
            isVECard = true;
            try
            {
                HttpRequestMessage request = null;
                request = GetClientRequest(HttpMethod.Put, $"/AccountHolders/{transactionData.StoredValueInfo.AccountHolderId}");
                is400Error = false;
                // The body always sets Active to true and sets no CurrentBalance.
                var person = new VECashAccountDetailsDto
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
                    Active = true,
                };
                request.Content = new StringContent(JsonConvert.SerializeObject(person),
                                                Encoding.UTF8,
                                                "application/json");
                transactionData.TransactionRequest = JsonConvert.SerializeObject(person);
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();
                transactionData.TransactionResult += $"({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase}) Length:{resultData.Result.Length}";
                // This method never writes a message, so ResultMessage is empty after any
                // response.
                ResultMessage = string.Empty;
                if (resultTask.Result.IsSuccessStatusCode)
                {
                    logger.Info($"VECashCard Info Update Success: AccountId: {transactionData.GetStoredValueVeCashCardNumber(isELBENEXCard)}");
                    transactionData.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.BadRequest || resultTask.Result.StatusCode == HttpStatusCode.Unauthorized)
                {
                    is400Error = true;
                    logger.Error($"VECashCard Info Update Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else
                {
                    logger.Error($"VECashCard Info Update Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: {transactionData.TransactionId}");
            }
        }

        /// <summary>
        /// Finds an account holder by a search string and PIN. In add-card mode a successful match
        /// goes on to attach the scanned card. Otherwise the holder's first account becomes the
        /// transaction's card.
        /// </summary>
        public void StoredValueSearchAccount(TransactionData transaction)
        {
            isVECard = true;
            try
            {
                is400Error = false;
                HttpRequestMessage request = null;
                // The search string is chosen in order: the email when adding a card and an email
                // is present, then the phone when adding a card, then SearchEntry in every other
                // case. Values are inserted without escaping.
                if (isAddingNewCard && !string.IsNullOrEmpty(transaction.StoredValueInfo.Email))
                {
                    request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/search?searchString={transaction.StoredValueInfo.Email}&PIN={transaction.StoredValueInfo.PinNumber}");
                }
                else if (isAddingNewCard && !string.IsNullOrEmpty(transaction.StoredValueInfo.PhoneNumber))
                {
                    request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/search?searchString={transaction.StoredValueInfo.PhoneNumber}&PIN={transaction.StoredValueInfo.PinNumber}");
                }
                else
                {
                    request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/search?searchString={transaction.StoredValueInfo.SearchEntry}&PIN={transaction.StoredValueInfo.PinNumber}");
                }
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();
                transaction.TransactionResult += $"({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase}) Length:{resultData.Result.Length}";
                if (resultTask.Result.IsSuccessStatusCode)
                {
                    var responseVECash = JsonConvert.DeserializeObject<VECashAccountDetailsDto>(resultData.Result);
                    if (isAddingNewCard)
                    {
                        // StoredValueInfo.Barcode keeps the scanned card before
                        // transaction.Barcode is replaced below. StoredValueAddNewCardToAccount
                        // reads that field, so the scanned card is the one attached.
                        transaction.StoredValueInfo = new AccountInfo()
                        {
                            AccountId = responseVECash.Accounts[0].Id,
                            Balance = (decimal)responseVECash.CurrentBalance,
                            Barcode = transaction.Barcode,
                            FirstName = responseVECash.FirstName,
                            LastName = responseVECash.LastName,
                            PhoneNumber = responseVECash.PhoneNumber,
                            Email = responseVECash.Email,
                            isSMSChecked = responseVECash.UsePhone,
                            isEmailChecked = responseVECash.UseEmail
                        };
                        transaction.StoredValueInfo.AccountHolderId = responseVECash.Id.ToString();
                        // From here on transaction.Barcode holds the holder's existing first card,
                        // not the scanned one.
                        transaction.Barcode = responseVECash.Accounts[0].Token;
                        transaction.TransactionMethod = TransactionMethod.StoredValue;
                        StoredValueAddNewCardToAccount(transaction);
                    }
                    else
                    {
                        // The previous StoredValueTransactionType is read before StoredValueInfo
                        // is replaced, so it carries over to the new object.
                        transaction.StoredValueInfo = new AccountInfo()
                        {
                            AccountHolderId = responseVECash.Id.ToString(),
                            AccountId = responseVECash.Accounts[0].Id,
                            Barcode = responseVECash.Accounts[0].Token,
                            Balance = (decimal)responseVECash.CurrentBalance,
                            FirstName = responseVECash.FirstName,
                            LastName = responseVECash.LastName,
                            PhoneNumber = responseVECash.PhoneNumber,
                            Email = responseVECash.Email,
                            isSMSChecked = responseVECash.UsePhone,
                            isEmailChecked = responseVECash.UseEmail,
                            StoredValueTransactionType = transaction.StoredValueInfo.StoredValueTransactionType
                        };
                        transaction.Barcode = responseVECash.Accounts[0].Token;
                        transaction.TransactionMethod = TransactionMethod.StoredValue;
                        logger.Info($"VECashCard GetAccountInfo Success: AccountId: {transaction.GetStoredValueVeCashCardNumber(isELBENEXCard)} Balance: {responseVECash.Accounts[0].CurrentBalance}");
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.Forbidden)
                {
                    // ResultMessage holds the status code as text, here "403".
                    ResultMessage = ((int)resultTask.Result.StatusCode).ToString();
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.BadRequest || resultTask.Result.StatusCode == HttpStatusCode.Unauthorized)
                {
                    is400Error = true;
                    logger.Error($"VECashCard GetAccountInfo Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    // Other non-success codes are stored the same way, for example "500"; the 400
                    // and 401 branch above leaves ResultMessage unchanged.
                    ResultMessage = ((int)resultTask.Result.StatusCode).ToString();
                    logger.Error($"VECashCard GetAccountInfo Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
                // Reset after every response but not when an exception is thrown, so a failed send
                // leaves add-card mode on for the next search.
                isAddingNewCard = false;
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: {transaction.TransactionId}");
            }
        }

        /// <summary>
        /// Attaches the card in StoredValueInfo.Barcode to the holder in
        /// StoredValueInfo.AccountHolderId. On success StoredValueInfo is rebuilt from the
        /// response's first account; on 403 the server's detail text goes to ResultMessage.
        /// </summary>
        public void StoredValueAddNewCardToAccount(TransactionData transactionData)
        {
            isVECard = true;
            try
            {
                HttpRequestMessage request = null;
                // The holder id and token travel in the address, and the POST has no body.
                request = GetClientRequest(HttpMethod.Post, $"/AccountHolders/{transactionData.StoredValueInfo.AccountHolderId}/accounts?token={transactionData.StoredValueInfo.Barcode}&equipmentId={kioskName}");
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                is400Error = false;
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();
                transactionData.TransactionResult += $"({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase}) Length:{resultData.Result.Length}";
                ResultMessage = string.Empty;
                isNewCardAddedToAccount = false;
                if (resultTask.Result.IsSuccessStatusCode)
                {

                    isNewCardAddedToAccount = true;
                    var responseVECash = JsonConvert.DeserializeObject<VECashAccountDetailsDto>(resultData.Result);
                    transactionData.StoredValueInfo = new AccountInfo()
                    {
                        AccountHolderId = responseVECash.Id.ToString(),
                        Barcode = responseVECash.Accounts[0].Token,
                        Balance = (decimal)responseVECash.CurrentBalance
                    };
                    // Barcode was just set from Accounts[0].Token, so the search stops at
                    // Accounts[0] and AccountId is that account's Id.
                    transactionData.StoredValueInfo.AccountId = responseVECash.Accounts.Where(x => x.Token == transactionData.StoredValueInfo.Barcode).FirstOrDefault().Id.ToString();
                    transactionData.Token = responseVECash.Accounts[0].Token;

                    logger.Info($"VECashCard GetAccountInfo Success: AccountId: {transactionData.GetStoredValueVeCashCardNumber(isELBENEXCard)} Balance: {responseVECash.Accounts[0].CurrentBalance}");
                    transactionData.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.Forbidden)
                {
                    // Same 403 handling as account creation, except that no transaction type is
                    // set.
                    var jobject = JObject.Parse(resultData.Result);
                    ResultMessage = jobject["detail"].ToString();
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.BadRequest || resultTask.Result.StatusCode == HttpStatusCode.Unauthorized)
                {
                    is400Error = true;
                    logger.Error($"VeCashCard Adding New Card Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else
                {
                    logger.Error($"VeCashCard Adding New Card Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: {transactionData.TransactionId}");
            }
        }

        /// <summary>
        /// Requests a PIN reset for the holder matched by SearchEntry. Only the status code is
        /// used. SearchEntry is inserted without escaping and is written to the log on success and
        /// on most failures.
        /// </summary>
        public void StoredValuePinRecover(TransactionData transactionData)
        {
            isVECard = true;
            try
            {
                HttpRequestMessage request = null;
                request = GetClientRequest(HttpMethod.Get, $"/AccountHolders/createReset?searchString={transactionData.StoredValueInfo.SearchEntry}");
                is400Error = false;
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();
                transactionData.TransactionResult += $"({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase}) Length:{resultData.Result.Length}";
                ResultMessage = string.Empty;
                if (resultTask.Result.IsSuccessStatusCode)
                {
                    logger.Info($"VECashCard Reset Pin- success. Search entry: " + transactionData.StoredValueInfo.SearchEntry);
                    transactionData.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else if (resultTask.Result.StatusCode == HttpStatusCode.BadRequest || resultTask.Result.StatusCode == HttpStatusCode.Unauthorized)
                {
                    is400Error = true;
                    logger.Error($"VeCashCard Reset Pin- Error: ({resultData.Result} {(int)resultTask.Result.StatusCode})");
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
                else
                {
                    logger.Error($"VECashCard Reset Pin- Error. Search entry: " + transactionData.StoredValueInfo.SearchEntry);
                    transactionData.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transactionData);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"VECashCard an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: {transactionData.TransactionId}");
            }
        }



        /// <summary>
        /// Charges the sale's grand total to the stored value account. On success the response's
        /// id, token, balance and contact details replace the transaction's fields, and both the
        /// sale and transaction rows are saved. On failure the response text decides which flag is
        /// raised.
        /// </summary>
        public void StoredValueVECardPurchase(TransactionData transaction)
        {
            isVECard = true;
            try
            {
                HttpRequestMessage request = null;
                request = GetClientRequest(HttpMethod.Post, $"/sales");
                if (string.IsNullOrEmpty(transaction.TransactionId2))
                    transaction.TransactionId2 = Guid.NewGuid().ToString();
                // The charged amount is Sale.GrandTotal, so Sale must be set; accountToken is the
                // card number chosen by the current ELBENEX flag.
                var purchase = new PurchaseVECashDto
                {
                    id = Guid.NewGuid(),
                    accountToken = transaction.GetStoredValueVeCashCardNumber(isELBENEXCard),
                    equipmentId = configurationService.GetValue(SettingNames.NAME),
                    saleType = "SALE",
                    totalAmount = transaction.Sale.GrandTotal,
                    transactionDate = transaction.TransactionDate.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                };
                request.Content = new StringContent(JsonConvert.SerializeObject(purchase),
                                                Encoding.UTF8,
                                                "application/json");
                transaction.TransactionRequest = JsonConvert.SerializeObject(purchase);
                Task<HttpResponseMessage> resultTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                resultTask.Wait();
                is400Error = false;
                Task<string> resultData = resultTask.Result.Content.ReadAsStringAsync();
                resultData.Wait();

                transaction.TransactionResult += $"({(int)resultTask.Result.StatusCode} {resultTask.Result.ReasonPhrase}) {resultData.Result}";
                if (resultTask.Result.IsSuccessStatusCode)
                {
                    // Unlike SendReload, the whole body is parsed with no trimming, and
                    // accountHolder must be present in it.
                    var responseVECash = JsonConvert.DeserializeObject<PurchaseResponseVECASHDto>(resultData.Result);
                    transaction.TransactionId = responseVECash.id.ToString();
                    transaction.BadgeNum = responseVECash.accountToken;
                    // StoredValueInfo is replaced, so fields not copied here, such as names and
                    // account ids, are lost.
                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        Balance = Convert.ToDecimal(responseVECash.currentBalance),
                        Email = responseVECash.accountHolder.Email,
                        PhoneNumber = responseVECash.accountHolder.PhoneNumber,
                        isEmailChecked = responseVECash.accountHolder.UseEmail,
                        isSMSChecked = responseVECash.accountHolder.UsePhone
                    };
                    logger.Info($"StoredValuePurchase Success: New Available Balance: {responseVECash.totalAmount}");
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    // SaveSalesToDB runs before SaveToDB, and both run only on success.
                    creditHandlerService.SaveSalesToDB(transaction);
                    creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    logger.Error("StoredVECASHCardPurchase Error: " + resultData.Result);
                    // The checks read the accumulated TransactionResult, which may hold text from
                    // earlier calls on the same transaction. They run in order, so a 400 whose
                    // body says "Insufficient funds" sets InsufficientFunds but not is400Error.
                    if (transaction.TransactionResult.Contains("Insufficient funds"))
                        transaction.InsufficientFunds = true;
                    else if (transaction.TransactionResult.Contains("Invalid account token"))
                        transaction.IsNotRegistered = true;
                    else if (resultTask.Result.StatusCode == HttpStatusCode.BadRequest || resultTask.Result.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        is400Error = true;
                        logger.Error($"VeCashCard Reset Pin- Error: ({resultTask.Result} {(int)resultTask.Result.StatusCode})");
                    }
                    // ELBENEX cards get a marker message on failure so the caller can route them
                    // separately.
                    if (isELBENEXCard)
                        transaction.Message = "This is a ELBENEXCard";
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "StoredValuePurchase Error - An unhandled exception has occurred while attempting a Loyalty Purchase");
            }
        }

        public void CreditReversal(TransactionData transaction)
        {
            heartland.isVECard = true;
            heartland.CreditReversal(transaction);
        }

        public bool HasPromotionCodes() => false;

        public bool HasFingerprint() => true;

        public bool HasOfflineCC() => true;
        public bool HasNFC() => true;
        public bool DeviceDriven() => false;

        /// <summary>
        /// Returns isVECard as left by the latest detection or request. It is true after
        /// construction or any stored value call, and false after IsBarcodePayment with an empty or
        /// non-matching barcode.
        /// </summary>
        public bool HasAccountManagement()
        {
            if (isVECard)
            {
                return true;
            }
            return false;
        }

    }
}
