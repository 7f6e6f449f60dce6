using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler.HeartlandPortico;
using Service.CreditHandler.UsConnect;
using Service.CreditHandler.VeCash;
using Service.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using DataModel;
using Newtonsoft.Json;

namespace Service.CreditHandler
{
    public class Heartland : ICreditHandlerClient
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Sent as device_serial_number in purchase and reload requests and as device_serial_number
        /// in reversals, so each kiosk is identified by its configured NAME setting.
        /// </summary>
        private string kioskName;
        /// <summary>
        /// Read once in the constructor with a default of false; StoredValueLoad uses it to mark a
        /// pending dependent credit sale as Offline instead of leaving it for a later online
        /// approval.
        /// </summary>
        private bool offlineCC = false;
        /// <summary>
        /// Shared state that steers GetClientRequest between the two REST backends.
        /// IsBarcodePayment sets it, ProcessTransaction clears it before non-prefix stored-value
        /// calls, and HasAccountManagement reads it, so its value depends on the order in which
        /// these calls run on the same instance.
        /// </summary>
        public bool isVECard;
        /// <summary>
        /// Consumed and reset by CreditSale on an approval; nothing in this class sets it to true,
        /// so it has to be set on the instance from outside before CreditSale runs.
        /// </summary>
        public  bool isELBENEX;
        /// <summary>
        /// Overwritten by every GetClientRequest call with the base URI of the chosen backend; it
        /// is also the value written into that method's error log.
        /// </summary>
        private string uri;
        /// <summary>
        /// Bearer token for prefix-card requests, read only once in the constructor, so a changed
        /// setting needs a new instance to take effect.
        /// </summary>
        private string webToken;
        /// <summary>
        /// Rebuilt from the comma-separated CREDITHANDLER_CASHCARD_PREFIX setting each time
        /// IsBarcodePayment or ProcessTransaction runs.
        /// </summary>
        private List<string> veCardPrefix;
        /// <summary>
        /// Compared with the first six characters of a stored-value number to choose the
        /// account_info request form, and also listed among the BINs in GetCardDataType.
        /// </summary>
        static string QUADPREFIX = "585710";

        CancellationTokenSource cts = new CancellationTokenSource();
        /// <summary>
        /// Created on the first GetClientRequest call and reused afterwards; every REST handler
        /// calls GetClientRequest before client.SendAsync, and that order is what guarantees the
        /// client exists.
        /// </summary>
        HttpClient client;
        public string StoredValueName { get; private set; }

        private IConfigurationService configurationService { get; set; }
        private ICreditHandlerService creditHandlerService { get; set; }
        /// <summary>
        /// Only a few settings are cached here; the SOAP and REST URIs, the operator token and the
        /// gateway header values are read on each call, so those changes apply without rebuilding
        /// the handler.
        /// </summary>
        public Heartland(IConfigurationService configurationService, ICreditHandlerService creditHandlerService)
        {
            StoredValueName = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_STOREDVALUENAME);
            kioskName = configurationService.GetValue(Configuration.Enums.SettingNames.NAME);
            offlineCC = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, false);
            webToken = configurationService.GetValue(Configuration.Enums.SettingNames.STOREDVALUECARD_WEBTOKEN);

            this.configurationService = configurationService;
            this.creditHandlerService = creditHandlerService;
        }

        /// <summary>
        /// Builds a new SOAP client on each call, because SendMessage calls this once per request.
        /// It returns null when the URI setting is empty or construction throws, and SendMessage
        /// then returns null as well.
        /// </summary>
        public PosGatewayInterfaceClient GetClient()
        {
            PosGatewayInterfaceClient client = null;

            try
            {
                string uri = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_URI);
                if (!string.IsNullOrEmpty(uri))
                {
                    // ServicePointManager.SecurityProtocol is process-wide, so this assignment
                    // also affects every other HTTP connection in the process.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    HttpsTransportBindingElement transport = new HttpsTransportBindingElement();
                    // Both limits are raised to int.MaxValue so that large gateway responses are
                    // not rejected by the default WCF size limits.
                    transport.MaxBufferSize = int.MaxValue;
                    transport.MaxReceivedMessageSize = int.MaxValue;

                    TextMessageEncodingBindingElement encoding = new TextMessageEncodingBindingElement();
                    // SOAP 1.2 envelopes with AddressingVersion.None, so no WS-Addressing headers
                    // are added; the binding below lists the encoding first and the transport
                    // last, as WCF requires the transport element at the bottom of the stack.
                    encoding.MessageVersion = MessageVersion.CreateVersion(EnvelopeVersion.Soap12, AddressingVersion.None);


                    CustomBinding binding = new CustomBinding(encoding, transport);

                    EndpointAddress endpointAddress = new EndpointAddress(uri);

                    client = new PosGatewayInterfaceClient(binding, endpointAddress);
                }
                else
                {
                    logger.Error("Heartland missing credentials necessary to connect to service");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while Creating Heartland client");
            }
            return client;
        }

        /// <summary>
        /// Builds the request for one REST call by joining a base URI and an action path; isVECard
        /// decides the base setting, the query string and the Authorization header. It returns null
        /// if header setup throws, and callers then pass null to SendAsync, which throws into their
        /// own catch.
        /// </summary>
        public HttpRequestMessage GetClientRequest(HttpMethod method, string action, Dictionary<string, string> queryString = null)
        {
            HttpRequestMessage requestMessage = null;
            Uri translatedUri;
            StringBuilder sb = new StringBuilder();

            // api-version only reaches the URL on the prefix-card path, and only when the caller
            // passes a non-null queryString.
            Dictionary<string, string> queryStringValue = new Dictionary<string, string>()
            {
                { "api-version", "3.1" },
            };

            if (!isVECard)
            {
                uri = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI);
                // The action is appended to the base URI as plain text, so "migrate/account/" plus
                // a card number gives base + "migrate/account/" + number; any queryString is
                // ignored on this path.
                translatedUri = new Uri(uri + action);
            }
            else
            {
                uri = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_CASHCARD_URI);

                if (queryString != null)
                {
                    // Caller keys are added after api-version; a caller key that is also named
                    // api-version makes ToDictionary throw, and because this runs before the try
                    // below, that exception reaches the caller.
                    queryStringValue = queryStringValue.Concat(queryString).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                    //Append the query string
                    var counter = true;//keep track of first element
                    // The first pair gets "?" and the rest "&". For example, {"page":"2"} yields
                    // "?api-version=3.1&page=2", with keys and values escaped by
                    // Uri.EscapeDataString.
                    foreach (var e in queryStringValue)
                    {
                        if (!counter)
                            sb.Append("&");
                        else
                            sb.Append("?");

                        sb.AppendFormat("{0}={1}", Uri.EscapeDataString(e.Key), Uri.EscapeDataString(e.Value));

                        counter = false;
                    }
                    sb.ToString();
                }

                // With a null queryString, sb stays empty and the URI is just base + action.
                translatedUri = new Uri(uri + action + sb.ToString());
            }

            try
            {
                // The operator token is read on each request, so a rotated token applies to the
                // next call.
                string operatorToken = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTTOKEN);

                // The TLS, DNS-refresh and decompression settings are applied only when the shared
                // HttpClient is first created.
                if (client == null)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    ServicePointManager.DnsRefreshTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds; // 1min (refreshes DNS entry for moving to backup and back)
                    // GZip and Deflate responses are decompressed automatically, so
                    // ReadAsStringAsync in the callers gets plain JSON text.
                    client = new HttpClient(new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                    });
                }

                if (!uri.EndsWith("/"))
                {
                    uri += "/";
                }
                requestMessage = new HttpRequestMessage(method, translatedUri);

                if (!isVECard)
                {
                    // The configured token is sent as the raw Authorization value with no scheme
                    // prefix, unlike the Bearer form on the other path.
                    requestMessage.Headers.Add("Authorization", operatorToken);
                    requestMessage.Headers.Add("Accept", "application/json");
                }
                else
                {
                    requestMessage.Headers.Add("Authorization", "Bearer " + webToken);
                }
                // Refreshes servicepoint 1min
                ServicePointManager.FindServicePoint(translatedUri).ConnectionLeaseTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception occurred while creating a request " + uri + action);
            }

            return requestMessage;
        }

        /// <summary>
        /// Looks up a stored-value account with GET migrate/account/{card number}. On a 2xx it
        /// fills StoredValueInfo with the balance and the active, points and current balances as
        /// string attributes, and saves SUCCESS; otherwise it saves FAILURE.
        /// </summary>
        public void StoredValueAccountDetails(TransactionData transaction)
        {
            try
            {
                string StoredValueCardBarcode = transaction.GetStoredValueCardNumber();

                // Substring(0, 6) throws for a card number shorter than six characters, and the
                // catch below then only logs.
                if (StoredValueCardBarcode.Substring(0, 6) == QUADPREFIX)
                {
                    StoredValueCardBarcode = "quadbb~" + StoredValueCardBarcode.Substring(0, 15);
                }

                HttpRequestMessage requestMessage = GetClientRequest(HttpMethod.Get, "migrate/account/" + transaction.GetStoredValueCardNumber());

                // Wait blocks the calling thread; an HTTP failure surfaces as an
                // AggregateException that the outer catch logs.
                Task<HttpResponseMessage> postMessageTask = client.SendAsync(requestMessage, HttpCompletionOption.ResponseContentRead);
                postMessageTask.Wait();

                Task<string> resultTask = postMessageTask.Result.Content.ReadAsStringAsync();
                resultTask.Wait();

                // Only the status and the body length are appended here, for example "(200 OK)
                // Length:345", so account details are not written into TransactionResult.
                transaction.TransactionResult += string.Format("({0} {1}) Length:{2}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, resultTask.Result.Length);

                if (postMessageTask.Result.IsSuccessStatusCode)
                {
                    // Parsing starts at the first "{" to drop any text before the JSON object. A
                    // body without "{" gives IndexOf -1, Substring throws, and the catch logs
                    // without changing Status.
                    AccountDetailsDto accountDetailsDto = JsonConvert.DeserializeObject<AccountDetailsDto>(resultTask.Result.Substring(resultTask.Result.IndexOf("{")));

                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        AccountId = accountDetailsDto.account_Id,
                        Balance = accountDetailsDto.available_balance,
                        Attributes = new Dictionary<string, string>()
                        {
                            { "Active", accountDetailsDto.active.ToString() },
                            { "Points_Balance", accountDetailsDto.points_balance.ToString() },
                            { "Current_Balance", accountDetailsDto.current_balance.ToString() },
                        }
                    };

                    logger.Info(string.Format("UsConnect GetAccountInfo Success: AccountId: {0} Balance: {1} Active: {2} Points Balance: {3}", accountDetailsDto.account_Id, accountDetailsDto.available_balance, accountDetailsDto.active.ToString(), accountDetailsDto.points_balance));

                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    UsConnect.DeclinedResponseDto declinedResponseDto = JsonConvert.DeserializeObject<UsConnect.DeclinedResponseDto>(resultTask.Result.Substring(resultTask.Result.IndexOf("{")));

                    logger.Error(string.Format("UsConnect GetAccountInfo Error: ({0} {1}) {2}: {3}", postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, declinedResponseDto.code, declinedResponseDto.message));

                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                // The catch only logs, so on an exception Status keeps its previous value and
                // nothing is saved here.
                logger.Error(ex, "UsConnect an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Prefix-card variant of the account lookup, using GET Accounts/{card}/AccountHolder on
        /// the base chosen by isVECard. A success body is parsed whole, without the "{" trimming
        /// used elsewhere, and mapped to AccountId and Balance only.
        /// </summary>
        public void StoredValueVECardAccountDetails(TransactionData transaction)
        {
            try
            {
                HttpRequestMessage requestMessage = GetClientRequest(HttpMethod.Get, "Accounts/" + transaction.GetStoredValueCardNumber() + "/AccountHolder", null);

                Task<HttpResponseMessage> postMessageTask = client.SendAsync(requestMessage, HttpCompletionOption.ResponseContentRead);
                postMessageTask.Wait();

                Task<string> resultTask = postMessageTask.Result.Content.ReadAsStringAsync();
                resultTask.Wait();

                transaction.TransactionResult += string.Format("({0} {1}) Length:{2}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, resultTask.Result.Length);

                if (postMessageTask.Result.IsSuccessStatusCode)
                {
                    VECashAccountDetailsDto accountDetailsDto = JsonConvert.DeserializeObject<VECashAccountDetailsDto>(resultTask.Result);

                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        AccountId = accountDetailsDto.Id.ToString(),
                        Balance = (decimal)accountDetailsDto.CurrentBalance,
                    };

                    logger.Info(string.Format("UsConnect GetAccountInfo Success: AccountId: {0} Balance: {1}", transaction.GetStoredValueCardNumber(), accountDetailsDto.CurrentBalance));

                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    VeCash.DeclinedResponseDto declinedResponseDto = JsonConvert.DeserializeObject<VeCash.DeclinedResponseDto>(resultTask.Result.Substring(resultTask.Result.IndexOf("{")));

                    logger.Error(string.Format("UsConnect GetAccountInfo Error: ({0} {1}) {2}: {3}", postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, declinedResponseDto.code, declinedResponseDto.message));

                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "UsConnect an unhandled exception has occurred while attempting to GetAccountInfo on Transaction: " + transaction.TransactionId);
            }
        }

        /// <summary>
        /// A connectivity probe that returns {"Pass":"Pass"} whenever the request and body read
        /// finish, whatever the HTTP status code, and does not save the transaction.
        /// </summary>
        public Dictionary<string, string> StoredValueAccountDetailsNetwork(TransactionData transaction)
        {
            Dictionary<string, string> Status = new Dictionary<string, string>();

            try
            {
                HttpRequestMessage requestMessage = GetClientRequest(HttpMethod.Get, "migrate/account/" + transaction.GetStoredValueCardNumber());

                Task<HttpResponseMessage> postMessageTask = client.SendAsync(requestMessage, HttpCompletionOption.ResponseContentRead);
                postMessageTask.Wait();

                Task<string> resultTask = postMessageTask.Result.Content.ReadAsStringAsync();
                resultTask.Wait();

                transaction.TransactionResult += string.Format("({0} {1}) Length:{2}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, resultTask.Result.Length);

                Status.Add("Pass", "Pass");
                return Status;
            }
            catch (Exception ex)
            {
                // Reports the message two levels down when it exists; for example, an
                // AggregateException wrapping an HttpRequestException wrapping a WebException
                // reports the WebException message, and otherwise the outer message.
                Status.Add("False", ex.InnerException?.InnerException?.Message ?? ex.Message);
                return Status;
            }
        }

        /// <summary>
        /// Posts a stored-value purchase to migrate/purchase with one ItemDto per sale item. On a
        /// 2xx it stores the backend transaction id and new balances and saves both sales rows and
        /// the transaction; on a decline it saves FAILURE and flags insufficient funds.
        /// </summary>
        public void StoredValuePurchase(TransactionData transaction)
        {
            try
            {
                HttpRequestMessage message = GetClientRequest(HttpMethod.Post, "migrate/purchase");

                // Price includes deposit and fee, and tax is that price times each of the four
                // rates, rounded to cents away from zero. For example, Price 2.00, Deposit 0.10
                // and TaxRate1 0.07 give price 2.10 and tax 0.147, which rounds to 0.15; if all
                // rates are zero, tax is 0.
                ItemDto[] items = transaction.Sale.SaleItems.Select(x => new ItemDto()
                {
                    barcode = x.ScannedBarcode,
                    price = x.Price + x.Deposit - x.Discount + x.Fee,
                    deposit = x.Deposit,
                    description = x.ProductName,
                    tax = x.TaxRate1 + x.TaxRate2 + x.TaxRate3 + x.TaxRate4 > 0 ? Math.Round(((x.Price + x.Deposit - x.Discount + x.Fee) * x.TaxRate1) + ((x.Price + x.Deposit - x.Discount + x.Fee) * x.TaxRate2) + ((x.Price + x.Deposit - x.Discount + x.Fee) * x.TaxRate3) + ((x.Price + x.Deposit - x.Discount + x.Fee) * x.TaxRate4), 2, MidpointRounding.AwayFromZero) : 0,
                    quantity = x.Quantity
                }).ToArray();

                // An existing TransactionId2 is kept, so a repeated call on the same transaction
                // sends the same external_reference_id; a new GUID is made only when it is empty.
                if (string.IsNullOrEmpty(transaction.TransactionId2))
                    transaction.TransactionId2 = Guid.NewGuid().ToString();

                var CardNumber = transaction.GetStoredValueCardNumber();
                var request = new PurchaseDto()
                {
                    device_serial_number = kioskName,
                    external_reference_id = transaction.TransactionId2,
                    items = items,
                };

                //QUADLOCK Special Condition
                if (CardNumber.Substring(0, 6) == QUADPREFIX)
                {
                    request.account_info = "quadbb~" + CardNumber.Substring(0, 15);
                }
                else
                {
                    request.card_number = CardNumber;
                }

                // The body is serialized before card_number is masked, so the backend receives the
                // real value while TransactionRequest, which is persisted, holds only "****
                // BARCODE ****" or "**** CARD_SWIPE ****".
                message.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json"); ;
                request.card_number = transaction.Barcode?.Length > 0 ? "**** BARCODE ****" : "**** CARD_SWIPE ****";
                transaction.TransactionRequest = Newtonsoft.Json.JsonConvert.SerializeObject(request);

                Task<HttpResponseMessage> postMessageTask = client.SendAsync(message, HttpCompletionOption.ResponseContentRead);
                postMessageTask.Wait();

                Task<string> resultTask = postMessageTask.Result.Content.ReadAsStringAsync();
                resultTask.Wait();

                // Unlike the account lookups, the full response body is appended to
                // TransactionResult, which the decline branch later searches.
                transaction.TransactionResult += string.Format("({0} {1}) {2}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, resultTask.Result);

                if (postMessageTask.Result.IsSuccessStatusCode)
                {
                    PurchaseResponseDto purchaseResponseDto = JsonConvert.DeserializeObject<PurchaseResponseDto>(resultTask.Result.Substring(resultTask.Result.IndexOf("{")));
                    // TransactionId is replaced by the backend transaction_id, while
                    // TransactionId2 keeps the external reference that was sent.
                    transaction.TransactionId = purchaseResponseDto.transaction_id.ToString();
                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        AccountId = purchaseResponseDto.account_id,
                        Balance = purchaseResponseDto.new_available_balance,
                        Attributes = new Dictionary<string, string>()
                        {
                            { "Points_Balance", purchaseResponseDto.new_points_balance.ToString() }
                        }
                    };

                    logger.Info(string.Format("StoredValuePurchase Success: AccountId: {0} New Available Balance: {1}  New Points Balance: {2}", purchaseResponseDto.account_id, purchaseResponseDto.new_available_balance, purchaseResponseDto.new_points_balance));

                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                    // Sales rows are written before the transaction row, and only on approval.
                    creditHandlerService.SaveSalesToDB(transaction);
                    creditHandlerService.SaveToDB(transaction);

                    
                }
                else
                {
                    UsConnect.DeclinedResponseDto declinedResponseDto = JsonConvert.DeserializeObject<UsConnect.DeclinedResponseDto>(resultTask.Result.Substring(resultTask.Result.IndexOf("{")));

                    logger.Error(string.Format("StoredValuePurchase Error: ({0} {1}) {2}: {3}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, declinedResponseDto.code, declinedResponseDto.message));

                    // The search covers the whole accumulated TransactionResult, including the raw
                    // body appended above, so a decline body containing "Insufficient Funds" sets
                    // the flag.
                    if (transaction.TransactionResult.Contains("Insufficient Funds"))
                        transaction.InsufficientFunds = true;

                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);

                   
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so Status is left as it was and ProcessTransaction's
                // final PROCESSING check decides whether it becomes SUBMITTED.
                logger.Error(ex, "StoredValuePurchase Error - An unhandled exception has occurred while attempting a Loyalty Purchase");
            }
        }

        /// <summary>
        /// Prefix-card purchase posted to "/sales" on the base chosen by isVECard. The body carries
        /// the card as accountToken, the kiosk NAME as equipmentId and Sale.GrandTotal as
        /// totalAmount; on approval it records the returned id, token and balance and saves sales
        /// and transaction rows.
        /// </summary>
        public void StoredValueVECardPurchase(TransactionData transaction)
        {
            try
            {
                HttpRequestMessage message = GetClientRequest(HttpMethod.Post, "/sales");

                ItemDto[] items = transaction.Sale.SaleItems.Select(x => new ItemDto()
                {
                    barcode = x.ScannedBarcode,
                    price = x.Price - x.Discount + x.Fee,
                    deposit = x.Deposit,
                    description = x.ProductName,
                    tax = x.TaxRate1 + x.TaxRate2 + x.TaxRate3 + x.TaxRate4 > 0 ? Math.Round(((x.Price - x.Discount + x.Fee) * x.TaxRate1) + ((x.Price - x.Discount + x.Fee) * x.TaxRate2) + ((x.Price - x.Discount + x.Fee) * x.TaxRate3) + ((x.Price - x.Discount + x.Fee) * x.TaxRate4), 2, MidpointRounding.AwayFromZero) : 0,
                    quantity = x.Quantity
                }).ToArray();

                if (string.IsNullOrEmpty(transaction.TransactionId2))
                    transaction.TransactionId2 = Guid.NewGuid().ToString();

                // id is a fresh GUID on every call, so each attempt goes out with a different id
                // even when TransactionId2 is reused.
                PurchaseVECashDto request = new PurchaseVECashDto()
                {
                    id = Guid.NewGuid(),
                    accountToken = transaction.GetStoredValueCardNumber(),
                    equipmentId = configurationService.GetValue(SettingNames.NAME),
                    saleType = "SALE",
                    totalAmount = transaction.Sale.GrandTotal,
                    transactionDate = transaction.TransactionDate.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                };

                message.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json"); ;
                transaction.TransactionRequest = Newtonsoft.Json.JsonConvert.SerializeObject(request);

                Task<HttpResponseMessage> postMessageTask = client.SendAsync(message, HttpCompletionOption.ResponseContentRead);
                postMessageTask.Wait();

                Task<string> resultTask = postMessageTask.Result.Content.ReadAsStringAsync();
                resultTask.Wait();

                transaction.TransactionResult += string.Format("({0} {1}) {2}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, resultTask.Result);

                if (postMessageTask.Result.IsSuccessStatusCode)
                {
                    PurchaseResponseVECASHDto purchaseResponseDto = JsonConvert.DeserializeObject<PurchaseResponseVECASHDto>(resultTask.Result);
                    transaction.TransactionId = purchaseResponseDto.id.ToString();
                    // The accountToken returned by the backend is kept in BadgeNum.
                    transaction.BadgeNum = purchaseResponseDto.accountToken;
                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        Balance = Convert.ToDecimal(purchaseResponseDto.currentBalance),
                    };

                    logger.Info(string.Format("StoredValuePurchase Success: New Available Balance: {0}", purchaseResponseDto.totalAmount));

                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                    creditHandlerService.SaveSalesToDB(transaction);
                    creditHandlerService.SaveToDB(transaction);

                }
                else
                {
                    // A decline logs the raw body instead of parsing a DTO, so a non-JSON decline
                    // body does not throw here.
                    logger.Error("StoredVECASHCardPurchase Error: " + resultTask.Result);

                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "StoredValuePurchase Error - An unhandled exception has occurred while attempting a Loyalty Purchase");
            }
        }

        /// <summary>
        /// Loads value onto a stored-value card. Cash loads are sent at once. A card-funded load
        /// first creates and submits a dependent credit sale for the same amount, and the load is
        /// sent only when that dependent sale is already SUCCESS; a failed dependent sale fails the
        /// load.
        /// </summary>
        public void StoredValueLoad(TransactionData transaction)
        {
            try
            {
                // A zero or negative ReloadAmount fails the transaction without any network call.
                if (transaction.ReloadAmount > 0)
                {
                    if (transaction.ReloadTransaction == null)
                    {
                        // The dependent sale is created only once: a later call on the same
                        // transaction finds ReloadTransaction set and goes straight to the status
                        // checks below.
                        if (transaction.CardSwipes.Where(x => x.CardType == CardType.CreditCard).Any())
                        {
                            // Swipes are classified by BIN so that only credit-card swipes are
                            // copied into the dependent sale.
                            transaction.CardSwipes.ForEach(x => GetCardDataType(x));

                            // The dependent sale is a SUBMITTED credit-card SALE with one item
                            // priced at ReloadAmount and the parent's Offline flag; for a
                            // ReloadAmount of 20.00, GrandTotal and the single item price are both
                            // 20.00.
                            transaction.ReloadTransaction = new TransactionData()
                            {
                                CardSwipes = transaction.CardSwipes.Where(x => x.CardType == CardType.CreditCard).ToList(),
                                Status = CreditHandlerTransactionStatus.SUBMITTED,
                                TransactionMethod = TransactionMethod.CARDSWIPE,
                                Sale = new Sale()
                                {
                                    TransactionDate = DateTime.Now,
                                    PaymentTypeId = PaymentTypes.CREDITCARD,
                                    GrandTotal = transaction.ReloadAmount,
                                    SaleItems = new List<SaleItem>()
                                    {
                                        new SaleItem()
                                        {
                                            Price = transaction.ReloadAmount,
                                            Quantity = 1,
                                            ProductName = "Heartland - Stored Value Reload",
                                            ProductCode = "StoredValueReload",
                                        }
                                    }
                                },
                                TransactionType = TransactionType.SALE,
                                ReloadAmount = transaction.ReloadAmount,
                                Offline = transaction.Offline,
                            };

                            // The id returned by SaveToDB links parent and child through
                            // ReloadTransactionId, so the child must be saved before
                            // SubmitTransaction.
                            transaction.ReloadTransaction.Id = creditHandlerService.SaveToDB(transaction.ReloadTransaction);

                            transaction.ReloadTransactionId = transaction.ReloadTransaction.Id;
                            // The parent's Sale is replaced by the child's single reload item.
                            transaction.Sale = transaction.ReloadTransaction.Sale;

                            // The child's Status is read right after this call, so the load is
                            // sent in this pass only if the child is already SUCCESS by the time
                            // SubmitTransaction returns.
                            creditHandlerService.SubmitTransaction(transaction.ReloadTransaction);
                        }

                    }

                    var sendReload = false;

                    // As with purchases, an existing TransactionId2 is reused as
                    // external_reference_id.
                    if (string.IsNullOrEmpty(transaction.TransactionId2))
                        transaction.TransactionId2 = Guid.NewGuid().ToString();

                    var request = new ReloadDto()
                    {
                        card_number = transaction.GetStoredValueCardNumber(),
                        external_reference_id = transaction.TransactionId2,
                        amount = transaction.ReloadAmount,
                        device_serial_number = kioskName,
                    };

                    if (transaction.TransactionMethod == TransactionMethod.CASH)
                    {
                        request.load_type = "cash";
                        sendReload = true;
                    }
                    else
                    {
                        // With the null-conditional, a missing dependent sale is not treated as
                        // FAILURE and takes the card branch.
                        if (transaction.ReloadTransaction?.Status != CreditHandlerTransactionStatus.FAILURE)
                        {
                            request.load_type = "card";

                            if (transaction.ReloadTransaction?.Status == CreditHandlerTransactionStatus.SUCCESS)
                            {
                                sendReload = true;
                                logger.Info(string.Format("Heartland Reload: ID:{0} Dependent Credit Card Transaction has been approved ID:{1} Amount:{2:c}", transaction.Id, transaction.ReloadTransactionId, transaction.ReloadTransaction.ReloadAmount));
                            }
                            else if (offlineCC)
                            {
                                transaction.ReloadTransaction.Offline = true;
                            }
                        }
                        else
                        {
                            // The parent fails and records the child's id in TransactionResult; no
                            // load request is sent.
                            transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                            transaction.TransactionResult += string.Format("Heartland Reload Failure: Dependent CreditSale transaction ID:({0}) failure", transaction.ReloadTransaction.Id);
                            creditHandlerService.SaveToDB(transaction);
                        }
                    }

                    if (sendReload)
                    {
                        SendReload(transaction, request);
                    }
                }
                else
                {
                    logger.Error("StoredValueLoad Error - No Reload Amount specified");

                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "StoredValueLoad Error - An unhandled exception has occurred while trying to reload a stored value card");
            }
        }

        /// <summary>
        /// Posts a load to migrate/load. On a 2xx it stores the new balance and transaction_id and
        /// saves reload and transaction rows; otherwise it parses the decline and saves FAILURE.
        /// </summary>
        public void SendReload(TransactionData transaction, ReloadDto reload)
        {
            try
            {
                HttpRequestMessage message = GetClientRequest(HttpMethod.Post, "migrate/load");

                message.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(reload), Encoding.UTF8, "application/json"); ;
                // As in purchases, masking happens after the body is built, so only the persisted
                // TransactionRequest hides the card number.
                reload.card_number = transaction.Barcode?.Length > 0 ? "**** BARCODE ****" : "**** CARD_SWIPE ****";
                transaction.TransactionRequest = Newtonsoft.Json.JsonConvert.SerializeObject(reload);

                Task<HttpResponseMessage> postMessageTask = client.SendAsync(message, HttpCompletionOption.ResponseContentRead);
                postMessageTask.Wait();

                Task<string> resultTask = postMessageTask.Result.Content.ReadAsStringAsync();
                resultTask.Wait();

                transaction.TransactionResult += string.Format("({0} {1}) {2}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, resultTask.Result);

                if (postMessageTask.Result.IsSuccessStatusCode)
                {
                    // The load response is read with the same DTO as purchases, and only
                    // account_id, new_available_balance and transaction_id are kept.
                    PurchaseResponseDto purchaseResponseDto = JsonConvert.DeserializeObject<PurchaseResponseDto>(resultTask.Result.Substring(resultTask.Result.IndexOf("{")));

                    logger.Info(string.Format("Heartland Reload Success: AccountId: {0} New Available Balance: {1}  New Points Balance: {2}", purchaseResponseDto.account_id, purchaseResponseDto.new_available_balance, purchaseResponseDto.new_points_balance));

                    transaction.StoredValueInfo = new AccountInfo()
                    {
                        AccountId = purchaseResponseDto.account_id,
                        Balance = purchaseResponseDto.new_available_balance
                    };

                    transaction.TransactionId = purchaseResponseDto.transaction_id.ToString();
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                    creditHandlerService.SaveReloadToDB(transaction);
                    creditHandlerService.SaveToDB(transaction);

                }
                else
                {
                    UsConnect.DeclinedResponseDto declinedResponseDto = JsonConvert.DeserializeObject<UsConnect.DeclinedResponseDto>(resultTask.Result.Substring(resultTask.Result.IndexOf("{")));

                    logger.Error(string.Format("Heartland Reload Failure: ({0} {1})  {2}: {3}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, declinedResponseDto.code, declinedResponseDto.message));

                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;

                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                // The catch only logs, so a failed send leaves Status unchanged for the caller to
                // handle.
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Redeems a promo code against the card with POST migrate/redeem/promotion. An empty
        /// PromoCode does nothing: no request, no status change and no save.
        /// </summary>
        public void StoredValueRedeemPromoCode(TransactionData transaction)
        {
            try
            {
                if (!string.IsNullOrEmpty(transaction.PromoCode))
                {
                    HttpRequestMessage message = GetClientRequest(HttpMethod.Post, "migrate/redeem/promotion");

                    // Exactly one identifier is set: with a barcode present, oan carries the
                    // barcode and card is null; without one, card carries the stored-value number
                    // and oan is null.
                    RedeemPromoCodeDto request = new RedeemPromoCodeDto()
                    {
                        promo_code = transaction.PromoCode,
                        card =  string.IsNullOrEmpty(transaction.Barcode) ? transaction.GetStoredValueCardNumber() : null,
                        oan = !string.IsNullOrEmpty(transaction.Barcode) ? transaction.Barcode : null
                    };

                    // NullValueHandling.Ignore drops the null identifier, so the body contains
                    // only card or only oan.
                    message.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(request, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    }), Encoding.UTF8, "application/json");

                    // Both fields are overwritten with masks and then serialized without Ignore,
                    // so the stored request always shows both masked fields whichever one was
                    // sent.
                    request.card = "**** CARD_SWIPE ****";
                    request.oan = "**** BARCODE ****";
                    transaction.TransactionRequest = Newtonsoft.Json.JsonConvert.SerializeObject(request);

                    Task<HttpResponseMessage> postMessageTask = client.SendAsync(message, HttpCompletionOption.ResponseContentRead);
                    postMessageTask.Wait();

                    Task<string> resultTask = postMessageTask.Result.Content.ReadAsStringAsync();
                    resultTask.Wait();

                    transaction.TransactionResult += string.Format("({0} {1}) {2}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, resultTask.Result);

                    if (postMessageTask.Result.IsSuccessStatusCode)
                    {
                        // The success body is parsed whole, without trimming to the first "{".
                        RedeemPromoCodeResponseDto redeemPromoCodeResponseDto = JsonConvert.DeserializeObject<RedeemPromoCodeResponseDto>(resultTask.Result);

                        logger.Info(string.Format("Heartland Reload Success: Redeemed Code: {0} Redeemed Credit: {1} New Balance: {2}", redeemPromoCodeResponseDto.redeemed_code, redeemPromoCodeResponseDto.redeemed_credit, redeemPromoCodeResponseDto.new_balance));

                        transaction.StoredValueInfo = new AccountInfo()
                        {
                            Balance = redeemPromoCodeResponseDto.new_balance,
                            Attributes = new Dictionary<string, string>()
                            {
                                { "Redeemed_Credit", redeemPromoCodeResponseDto.redeemed_credit.ToString() }
                            }
                        };

                        transaction.TransactionId = redeemPromoCodeResponseDto.transaction_id.ToString();
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                        creditHandlerService.SaveToDB(transaction);
                    }
                    else
                    {
                        UsConnect.DeclinedResponseDto declinedResponse = JsonConvert.DeserializeObject<UsConnect.DeclinedResponseDto>(resultTask.Result.Substring(resultTask.Result.IndexOf("{")));

                        logger.Error(string.Format("StoredValueRedeemPromoCode Error: ({0} {1})  {2}: {3}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, declinedResponse.code, declinedResponse.message));

                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike purchase and load, an exception here marks the transaction FAILURE, notes
                // it in TransactionResult and saves it.
                logger.Error(ex, "StoredValueRedeemPromoCode Error - An unhandled exception has occurred while trying to redeem a promo code");

                transaction.TransactionResult += "Error - An unhandled exception has occurred while trying to redeem a promo code";
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Reverses an earlier stored-value purchase with POST migrate/reversal, referencing its
        /// TransactionId. An empty TransactionId skips the call entirely, and exceptions save
        /// FAILURE.
        /// </summary>
        public void StoredValueReversal(TransactionData transaction)
        {
            try
            {
                if (!string.IsNullOrEmpty(transaction.TransactionId))
                {
                    HttpRequestMessage message = GetClientRequest(HttpMethod.Post, "migrate/reversal");

                    // A new external reference is made on every call, so each reversal attempt
                    // carries a different external_reference_id.
                    transaction.TransactionId2 = Guid.NewGuid().ToString();

                    ReversalDto request = new ReversalDto()
                    {
                        external_reference_id = transaction.TransactionId2,
                        original_external_reference_id = transaction.TransactionId,
                        original_transaction_type = "purchase",
                        device_serial_number = kioskName,
                    };

                    // There is no card data in this body, so the same string is both sent and
                    // stored as TransactionRequest.
                    transaction.TransactionRequest = Newtonsoft.Json.JsonConvert.SerializeObject(request, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });

                    message.Content = new StringContent(transaction.TransactionRequest, Encoding.UTF8, "application/json");

                    Task<HttpResponseMessage> postMessageTask = client.SendAsync(message, HttpCompletionOption.ResponseContentRead);
                    postMessageTask.Wait();

                    Task<string> resultTask = postMessageTask.Result.Content.ReadAsStringAsync();
                    resultTask.Wait();

                    transaction.TransactionResult += string.Format("({0} {1}) {2}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, resultTask.Result);

                    if (postMessageTask.Result.IsSuccessStatusCode)
                    {
                        ReversalResponseDto reversalResponseDto = JsonConvert.DeserializeObject<ReversalResponseDto>(resultTask.Result);

                        logger.Info(string.Format("Reversal Success: TXID: {0} Transaction Amount: {1} New Balance: {2}", reversalResponseDto.transaction_id, reversalResponseDto.net_transaction_amount, reversalResponseDto.new_available_balance));

                        // On success TransactionId becomes the reversal's own transaction_id,
                        // which replaces the reference to the reversed purchase.
                        transaction.TransactionId = reversalResponseDto.transaction_id.ToString();
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                        creditHandlerService.SaveToDB(transaction);

                    }
                    else
                    {
                        UsConnect.DeclinedResponseDto declinedResponseDto = JsonConvert.DeserializeObject<UsConnect.DeclinedResponseDto>(resultTask.Result.Substring(resultTask.Result.IndexOf("{")));

                        logger.Error(string.Format("StoredValueReversal Error: ({0} {1})  {2}: {3}", (int)postMessageTask.Result.StatusCode, postMessageTask.Result.ReasonPhrase, declinedResponseDto.code, declinedResponseDto.message));

                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        creditHandlerService.SaveToDB(transaction);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "StoredValueReversal Error - An unhandled exception has occurred");

                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Makes no network call: when StoredValueInfo exists, the stored-value number becomes the
        /// token and the transaction is saved as SUCCESS. Without StoredValueInfo nothing happens
        /// here, and ProcessTransaction's final check may move a PROCESSING status to SUBMITTED.
        /// </summary>
        public void RegisterToken(TransactionData transaction)
        {
            try
            {
                if (transaction.StoredValueInfo != null)
                {
                    logger.Info(string.Format("USConnect Register Token: {0} Success", transaction.Id));

                    transaction.Token = transaction.GetStoredValueCardNumber();

                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "USConnect an unhandled exception has occurred while trying to RegisterToken on Transaction:" + transaction.TransactionId);

                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Also makes no network call and clears nothing; it only saves SUCCESS when both
        /// StoredValueInfo and Token are present.
        /// </summary>
        public void UnregisterToken(TransactionData transaction)
        {
            try
            {
                if (transaction.StoredValueInfo != null && transaction.Token != null)
                {
                    logger.Info(string.Format("USConnect Unregister Token: {0} Success", transaction.Id));

                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    creditHandlerService.SaveToDB(transaction);
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex, "USConnect an unhandled exception has occurred while trying to Unregister token on Transaction:" + transaction.TransactionId);

                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Wraps one gateway transaction in a PosRequest whose header values come from
        /// configuration, with numeric settings defaulting to 0. It returns the response from a new
        /// client, or null when no client could be built.
        /// </summary>
        private PosResponse SendMessage(PosRequestVer10Transaction transaction, long clientTxnId = 0)
        {
            PosGatewayInterfaceClient client = null;
            PosRequest request = null;

            try
            {
                client = GetClient();

                request = new PosRequest();
                request.Ver10 = new PosRequestVer10();
                request.Ver10.Header = new PosRequestVer10Header();
                request.Ver10.Header.DeveloperID = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_DEVELOPERID);
                request.Ver10.Header.VersionNbr = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_VERSIONNBR);
                request.Ver10.Header.DeviceId = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_DEVICEID, 0);
                request.Ver10.Header.LicenseId = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_LICENSEID, 0);
                request.Ver10.Header.Password = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_PASSWORD);
                request.Ver10.Header.UserName = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_USERNAME);
                request.Ver10.Header.SiteId = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_HEARTLAND_SITEID, 0);

                // A clientTxnId of 0 means none, and the header field is left unset; CreditAuth
                // and CreditSale pass their timestamp-based TransactionId2.
                if (clientTxnId != 0)
                    request.Ver10.Header.ClientTxnId = clientTxnId.ToString();

                request.Ver10.Transaction = transaction;

                request.ToXml();

            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }

            // A null client makes this return null, and callers that then read pResponse.Ver10
            // throw into their own catch blocks.
            return client?.DoTransaction(request);
        }

        /// <summary>
        /// Verifies a card account without charging it. The first swipe classified as a credit card
        /// is sent as track 2 data with encryption details; the gateway response code sets SUCCESS
        /// or FAILURE, and the gateway transaction id is saved. Nothing happens if there is no
        /// credit swipe.
        /// </summary>
        public void CreditAccountVerify(TransactionData transaction)
        {
            try
            {
                logger.Info(String.Format("Credit Account Verify: Transaction: {0} Attempt: {1}", transaction.Id, transaction.NumberOfAttempts));

                transaction.CardSwipes.ForEach(x => GetCardDataType(x));

                var cardData = transaction.CardSwipes.Where(x => x.CardType == CardType.CreditCard).FirstOrDefault();

                if (cardData != null)
                {
                    PosRequestVer10Transaction pTransaction = new PosRequestVer10Transaction();
                    pTransaction.ItemElementName = ItemChoiceType1.CreditAccountVerify;
                    PosCreditAccountVerifyReqType creditAccountVerify = new PosCreditAccountVerifyReqType();
                    creditAccountVerify.Block1 = new CreditAccountVerifyBlock1Type();
                    creditAccountVerify.Block1.CardData = new CardDataType();
                    creditAccountVerify.Block1.CardData.EncryptionData = SetEncryptionData(cardData);
                    creditAccountVerify.Block1.CardData.Item = new CardDataTypeTrackData()
                    {
                        Value = cardData.Track2,
                        method = cardData.Contactless ? CardDataTypeTrackDataMethod.proximity : CardDataTypeTrackDataMethod.swipe,
                        methodSpecified = true,
                    };

                    pTransaction.Item = creditAccountVerify;

                    // Only the transaction element is serialized here, so the credentials that
                    // SendMessage adds to the header never appear in TransactionRequest.
                    transaction.TransactionRequest = pTransaction.ToXml();

                    PosResponse pResponse = SendMessage(pTransaction);

                    transaction.TransactionResult += pResponse.ToXml();

                    // Any nonzero GatewayRspCode counts as failure, and GatewayTxnId is stored in
                    // both outcomes.
                    if (pResponse.Ver10.Header.GatewayRspCode != 0)
                    {
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        logger.Info(String.Format("Credit Account Verify: Transaction - Error: {0} {1}-{2}", transaction.Id, pResponse.Ver10.Header.GatewayRspCode, pResponse.Ver10.Header.GatewayRspMsg));
                    }
                    else
                    {
                        transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    }

                    transaction.TransactionId = pResponse.Ver10.Header.GatewayTxnId.ToString();

                    creditHandlerService.SaveToDB(transaction);
                    logger.Info(String.Format("Heartland CreditAccountVerify ResponseMessage: {0}-{1}", pResponse.Ver10.Header.GatewayRspCode, pResponse.Ver10.Header.GatewayRspMsg));
                }
            }
            catch(Exception ex)
            {
                logger.Error(ex, String.Format("Heartland Error: an unhandled exception has occurred while trying to CreditAccountVerify on Transaction:{0}", transaction.Id));
            }
        }

        /// <summary>
        /// Builds the encryption block from the configured version, always for track 2. Version
        /// "02" carries the card's KeyTransmissionBlock and "03" its KeySerialNumber, each only if
        /// present; any other version sends neither.
        /// </summary>
        private EncryptionDataType SetEncryptionData(Service.Device.CardData cardData)
        {
            EncryptionDataType encryptionData = new EncryptionDataType();

            encryptionData.Version = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_ENCRYPTIONVERSIONTYPE);
            encryptionData.EncryptedTrackNumber = "2";

            if (encryptionData.Version == "02" && !string.IsNullOrEmpty(cardData.KeyTransmissionBlock))
            {
                encryptionData.KTB = cardData.KeyTransmissionBlock;
            }
            else if (encryptionData.Version == "03" && !string.IsNullOrEmpty(cardData.KeySerialNumber))
            {
                encryptionData.KSN = cardData.KeySerialNumber;
            }

            return encryptionData;
        }

        /// <summary>
        /// Authorizes the grand total without capturing it. A zero GatewayRspCode leaves the
        /// transaction OPENAUTH for BatchTransactions to add to a batch later; sales rows are saved
        /// at auth time whatever the outcome.
        /// </summary>
        public void CreditAuth(TransactionData transaction)
        {
            try
            {
                logger.Info(String.Format("Credit Auth: Transaction: {0} Attempt: {1}", transaction.Id, transaction.NumberOfAttempts));

                transaction.CardSwipes.ForEach(x => GetCardDataType(x));

                var cardData = transaction.CardSwipes.Where(x => x.CardType == CardType.CreditCard).FirstOrDefault();

                if (cardData != null)
                {
                    PosRequestVer10Transaction pTransaction = new PosRequestVer10Transaction();
                    pTransaction.ItemElementName = ItemChoiceType1.CreditAuth;
                    PosCreditAuthReqType creditSale = new PosCreditAuthReqType();
                    creditSale.Block1 = new CreditAuthReqBlock1Type();
                    creditSale.Block1.CardData = new CardDataType();
                    creditSale.Block1.CardData.EncryptionData = SetEncryptionData(cardData);
                    creditSale.Block1.CardData.Item = new CardDataTypeTrackData()
                    {
                        Value = cardData.Track2,
                        method = cardData.Contactless ? CardDataTypeTrackDataMethod.proximity : CardDataTypeTrackDataMethod.swipe,
                        methodSpecified = true,
                    };

                    creditSale.Block1.Amt = transaction.GetGrandTotal();

                    pTransaction.Item = creditSale;

                    transaction.TransactionRequest = pTransaction.ToXml();
                    // TransactionId2 becomes a timestamp whose string form must parse as a long,
                    // because it is passed on as the gateway ClientTxnId.
                    transaction.TransactionId2 = transaction.GenerateTimestamp().ToString();

                    PosResponse pResponse = SendMessage(pTransaction, long.Parse(transaction.TransactionId2));

                    transaction.TransactionResult += pResponse.ToXml();

                    if (pResponse.Ver10.Header.GatewayRspCode != 0)
                    {
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        logger.Info(String.Format("Heartland CreditAuth: Transaction - Error: {0} {1}-{2}", transaction.Id, pResponse.Ver10.Header.GatewayRspCode, pResponse.Ver10.Header.GatewayRspMsg));
                    }
                    else
                    {
                        transaction.Status = CreditHandlerTransactionStatus.OPENAUTH;
                        // The cast assumes an approved auth returns an AuthRspStatusType item; any
                        // other type throws into the catch below.
                        var rspResponse = (AuthRspStatusType)pResponse.Ver10.Transaction.Item;
                        logger.Info(String.Format("Heartland CreditAuth - Success: {0} Transaction Response: {1} {2} {3} GatewayTxnId: {4}", transaction.Id, rspResponse.RspText, rspResponse.CardType, rspResponse.AuthCode, pResponse.Ver10.Header.GatewayTxnId));
                    }

                    transaction.TransactionId = pResponse.Ver10.Header.GatewayTxnId.ToString();

                    creditHandlerService.SaveSalesToDB(transaction);
                    creditHandlerService.SaveToDB(transaction);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, String.Format("Heartland Error: an unhandled exception has occurred while trying to CreditAuth on Transaction:{0}", transaction.Id));
                // On an exception the transaction is still saved, with whatever request, result
                // and status were set before the failure.
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// Adds every OPENAUTH transaction to the gateway batch. ToList takes a snapshot first, so
        /// BatchTransaction changing a status does not alter the set being iterated, and each
        /// BatchTransaction catches its own exceptions, so one failure does not stop the rest.
        /// </summary>
        public void BatchTransactions(List<TransactionData> transactions)
        {
            try
            {
                transactions.Where(x => x.Status == CreditHandlerTransactionStatus.OPENAUTH).ToList().ForEach(x => BatchTransaction(x));
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Heartland - BatchTransactions - An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Sends CreditAddToBatch for the gateway transaction id held in TransactionId and saves
        /// SUCCESS or FAILURE from the response code.
        /// </summary>
        public void BatchTransaction(TransactionData transaction)
        {
            try
            {
                logger.Error("Heartland AddToBatch attempting to add Sale TransactionId: " + transaction.Sale?.TransactionId + " to a new/existing batch");

                PosRequestVer10Transaction pTransaction = new PosRequestVer10Transaction();
                pTransaction.ItemElementName = ItemChoiceType1.CreditAddToBatch;
                PosCreditAddToBatchReqType batch = new PosCreditAddToBatchReqType();
                long gatewayTxnId = 0;
                //check transactionId is NULL
                if (Int64.TryParse(transaction.TransactionId, out gatewayTxnId))
                {
                    batch.GatewayTxnId = gatewayTxnId;
                }
                else
                {
                    logger.Error("Heartland AddToBatch Error: Unable to parse GatewayTxnId from Transaction: "+ transaction?.TransactionId);
                }

                pTransaction.Item = batch;
                transaction.TransactionRequest = pTransaction.ToXml();
                PosResponse pResponse = SendMessage(pTransaction);
                transaction.TransactionResult += pResponse.ToXml();

                if (pResponse.Ver10.Header.GatewayRspCode != 0)
                {
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    logger.Info(String.Format("Heartland AddToBatch: Transaction - Error: {0} {1}-{2}", transaction.TransactionId, pResponse.Ver10.Header.GatewayRspCode, pResponse.Ver10.Header.GatewayRspMsg));
                }
                else
                {
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    logger.Info(String.Format("Heartland AddToBatch Success: {0} {1}-{2} BatchId: {3}", transaction.TransactionId, pResponse.Ver10.Header.GatewayRspCode, pResponse.Ver10.Header.GatewayRspMsg, pResponse.Ver10.Header.BatchId));
                }

                creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Heartland an unhandled exception has occurred while trying to GetCardInfo on Transaction:" + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Reverses a credit transaction by its gateway id and grand total. It succeeds only when
        /// the header code is 0 and the item's RspCode is "00"; the outcome message goes to
        /// ReverseTransaction and the transaction is saved.
        /// </summary>
        public void CreditReversal(TransactionData transaction)
        {
            try
            {
                logger.Info("Heartland CreditReversal attempting to reverse TransactionId: " + transaction.TransactionId + " to a new/existing batch");

                PosRequestVer10Transaction pTransaction = new PosRequestVer10Transaction();
                pTransaction.ItemElementName = ItemChoiceType1.CreditReversal;
                PosCreditReversalReqType reverse = new PosCreditReversalReqType();
                long gatewayTxnId = 0;
                //check transactionId is NULL
                if (Int64.TryParse(transaction.TransactionId, out gatewayTxnId))
                {
                    reverse.Block1 = new CreditReversalReqBlock1Type();
                    reverse.Block1.GatewayTxnId = gatewayTxnId;
                    reverse.Block1.GatewayTxnIdSpecified = true;
                }
                else
                {
                    logger.Error("Heartland CreditReversal Error: Unable to parse GatewayTxnId from Sale TransactionId: " + transaction.Sale?.TransactionId);
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    // This early return leaves FAILURE set on the object but skips
                    // ReverseTransaction and SaveToDB.
                    return;
                }

                reverse.Block1.Amt = transaction.GetGrandTotal();
                pTransaction.Item = reverse;
                transaction.TransactionRequest = pTransaction.ToXml();
                PosResponse pResponse = SendMessage(pTransaction);
                transaction.TransactionResult += pResponse.ToXml();

                var logMsg = string.Empty;
                // Every condition must hold, so a missing Item or a nonzero header code gives
                // FAILURE; an Item that is not an AuthRspStatusType makes the cast throw into the
                // catch.
                if (pResponse?.Ver10?.Header?.GatewayRspCode == 0 && pResponse?.Ver10?.Transaction?.Item != null && ((AuthRspStatusType)pResponse?.Ver10?.Transaction?.Item).RspCode == "00")//00 Success Status code for reversal 
                {
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                    logMsg = string.Format("Heartland CreditReversal: Transaction - Success: {0} GatewayTxnId: {1}", transaction.TransactionId, pResponse.Ver10.Header.GatewayTxnId);
                    logger.Info(logMsg);
                }
                else 
                {
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    logMsg = string.Format("Heartland CreditReversal: Transaction - Error: {0} {1}-{2}", transaction.TransactionId, pResponse.Ver10.Header.GatewayRspCode, pResponse.Ver10.Header.GatewayRspMsg);
                    
                    logger.Error(logMsg);
                }
                
                // The same text that was logged is passed to ReverseTransaction, whether the
                // reversal succeeded or failed.
                creditHandlerService.ReverseTransaction(logMsg);
                creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Heartland an unhandled exception has occurred while trying submit a Credit Reversal on Transaction:" + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Closes the open gateway batch and saves a new BATCHCLOSE record of the exchange. It
        /// returns true for code 0 and for code 5, which the log message treats as no open batch,
        /// and false for any other code or an exception.
        /// </summary>
        public bool BatchClose()
        {
            bool isClosed = false;

            try
            {
                PosRequestVer10Transaction pTransaction = new PosRequestVer10Transaction();
                pTransaction.ItemElementName = ItemChoiceType1.BatchClose;
                pTransaction.Item = "BatchClose";

                PosResponse pResponse = SendMessage(pTransaction);

                // save record

                TransactionData trans = new TransactionData();
                trans.TransactionRequest = pTransaction.ToXml();
                trans.TransactionResult = pResponse.ToXml();
                trans.TransactionMethod = TransactionMethod.CARDSWIPE;
                trans.TransactionType = TransactionType.BATCHCLOSE;

                trans.TransactionResult += pResponse.ToXml();

                if (pResponse.Ver10.Header.GatewayRspCode == 0)
                {
                    // The batch totals are read only for logging; the cast assumes the success
                    // item is a PosBatchCloseRspType.
                    PosBatchCloseRspType batchCloseResponse = (PosBatchCloseRspType)pResponse.Ver10.Transaction.Item;
                    trans.Status = CreditHandlerTransactionStatus.SUCCESS;
                    trans.TransactionId = pResponse.Ver10.Header.GatewayTxnId.ToString();

                    logger.Info(String.Format("Heartland BatchClose: Success: GatewayTxnId: {0} BatchId: {1} - {2} TotalAmt: {3}", pResponse.Ver10.Header?.GatewayTxnId, batchCloseResponse.BatchId, batchCloseResponse.BatchSeqNbr, batchCloseResponse.TotalAmt));

                    isClosed = true;
                    
                }
                else if (pResponse.Ver10.Header.GatewayRspCode == 5)
                {
                    trans.Status = CreditHandlerTransactionStatus.SUCCESS;
                    trans.TransactionId = pResponse.Ver10.Header.GatewayTxnId.ToString();
                    logger.Info(String.Format("Heartland BatchClose: No Open Batches to close: GatewayTxnId: {0}", pResponse.Ver10.Header.GatewayTxnId));

                    isClosed = true;

                }
                else
                {
                    trans.Status = CreditHandlerTransactionStatus.FAILURE;
                    logger.Error(String.Format("Heartland BatchClose: Error: {0}-{1} GatewayTxnId: {2} BatchId: {3}", pResponse.Ver10.Header.GatewayRspCode, pResponse.Ver10.Header.GatewayRspMsg, pResponse.Ver10.Header.GatewayTxnId, pResponse.Ver10.Header.BatchId));
                    
                }

                creditHandlerService.SaveToDB(trans);
                
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Heartland an unhandled exception has occurred while trying to BatchClose");
            }

            return isClosed;
        }

        /// <summary>
        /// Charges the grand total on the first credit-card swipe, adding EMV tag data and fallback
        /// conditions when present. Swipes are not classified here, so CardType must already be
        /// set, as ProcessTransaction and StoredValueLoad do before this runs.
        /// </summary>
        public void CreditSale(TransactionData transaction)
        {
            try
            {
                logger.Info(String.Format("Credit Sale: Transaction: {0} Attempt: {1}", transaction.TransactionId, transaction.NumberOfAttempts));

                var cardData = transaction.CardSwipes.Where(x => x.CardType == CardType.CreditCard).FirstOrDefault();

                if (cardData != null)
                {
                    PosRequestVer10Transaction pTransaction = new PosRequestVer10Transaction();
                    pTransaction.ItemElementName = ItemChoiceType1.CreditSale;
                    PosCreditSaleReqType creditSale = new PosCreditSaleReqType();
                    creditSale.Block1 = new CreditSaleReqBlock1Type();
                    creditSale.Block1.CardData = new CardDataType();
                    creditSale.Block1.CardData.EncryptionData = SetEncryptionData(cardData);

                    // Chip reads carry their EMV tags as chip-sourced tag data; a swipe with no
                    // tags sends none.
                    if(!string.IsNullOrEmpty(cardData.EmvTags))
                    {
                        creditSale.Block1.TagData = new TagDataType();
                        creditSale.Block1.TagData.TagValues = new TagDataTypeTagValues();
                        creditSale.Block1.TagData.TagValues.source = TagDataTypeTagValuesSource.chip;
                        creditSale.Block1.TagData.TagValues.Value = cardData.EmvTags;
                            
                    }

                    // Any fallback state adds EMVData: FallbackExhausted maps to
                    // CHIP_FAILED_PREV_FAILED and every other non-NoFallback state to
                    // CHIP_FAILED_PREV_SUCCESS.
                    if (cardData.Fallback != FallBackStatus.NoFallback)
                    {
                        creditSale.Block1.EMVData = new EMVDataType();
                        creditSale.Block1.EMVData.EMVChipCondition = emvChipConditionType.CHIP_FAILED_PREV_SUCCESS;

                        if (cardData.Fallback == FallBackStatus.FallbackExhausted)
                        {
                            creditSale.Block1.EMVData.EMVChipCondition = emvChipConditionType.CHIP_FAILED_PREV_FAILED; 
                        }

                        creditSale.Block1.EMVData.EMVChipConditionSpecified = true;
                    }
                    creditSale.Block1.CardData.Item = new CardDataTypeTrackData()
                    {
                        Value = cardData.Track2,
                        method = cardData.Contactless ? CardDataTypeTrackDataMethod.proximity : CardDataTypeTrackDataMethod.swipe,
                        methodSpecified = true,
                    };

                    creditSale.Block1.Amt = transaction.GetGrandTotal();

                    pTransaction.Item = creditSale;

                    transaction.TransactionRequest = pTransaction.ToXml();
                    // As in CreditAuth, the timestamp string must parse as a long to become the
                    // gateway ClientTxnId.
                    transaction.TransactionId2 = transaction.GenerateTimestamp().ToString();

                    PosResponse pResponse = SendMessage(pTransaction, long.Parse(transaction.TransactionId2));
                    

                    transaction.TransactionResult += pResponse.ToXml();

                    // The gateway id is recorded before the outcome is checked, so declined sales
                    // keep it too; a missing header leaves TransactionId null.
                    transaction.TransactionId = pResponse?.Ver10?.Header?.GatewayTxnId.ToString();

                    if (pResponse?.Ver10?.Header?.GatewayRspCode == 0 && pResponse?.Ver10?.Transaction?.Item != null && ((AuthRspStatusType)pResponse?.Ver10?.Transaction?.Item).RspCode == "00")
                    {
                        // When isELBENEX is set, an approval only records a successful dependent
                        // charge and resets the flag. No sales rows or auth code are written, and
                        // Status is not set to SUCCESS.
                        if(isELBENEX == true)
                        {
                            transaction.ReloadTransaction = new TransactionData();
                            transaction.ReloadTransaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                            isELBENEX = false;
                        }
                        else
                        {
                            // The stored code joins the auth code and card type, for example
                            // AuthCode "123456" and CardType "X" give "123456 (X)".
                            var rspResponse = (AuthRspStatusType)pResponse.Ver10.Transaction.Item;

                            transaction.AuthorizationCode = rspResponse.AuthCode + " (" + rspResponse.CardType + ")";
                            logger.Info("Credit Sale: Transaction - Success: " + transaction.TransactionId + " Transaction Response: " + rspResponse.RspText + " " + rspResponse.CardType + " " + rspResponse.AuthCode);

                            // Sales rows are written only for ordinary sales; a sale funding a
                            // reload (nonzero ReloadAmount) leaves them to the reload path.
                            if (transaction.ReloadAmount == 0)
                            {
                                //EN-8516 Do not create sales records for test item
                                if (!transaction.Sale.SaleItems.Where(x => x.ProductName.Contains("TestItem")).Any())
                                {
                                    creditHandlerService.SaveSalesToDB(transaction);
                                }
                            }

                            // This save still holds the earlier status, because SUCCESS is
                            // assigned afterwards; the save after the if/else is the one that
                            // persists SUCCESS.
                            creditHandlerService.SaveToDB(transaction);

                            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                        }
                    }
                    else
                    {
                        transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                        logger.Info(String.Format("Credit Sale: Transaction - Error: {0} {1} Gateway Response {2}-{3}", transaction.Id, transaction.TransactionId, pResponse?.Ver10?.Header?.GatewayRspCode, pResponse?.Ver10?.Header?.GatewayRspMsg));
                    }

                    // Runs after every outcome with a credit swipe, including the isELBENEX path,
                    // where Status is left unchanged.
                    creditHandlerService.SaveToDB(transaction);
                }
                else
                {
                    // Without any swipe classified as a credit card, the sale fails and is saved
                    // with no gateway call.
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                    logger.Info(String.Format("Credit Sale: Transaction - Error: {0} No valid cardswipes", transaction.Id));
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Heartland Error: an unhandled exception has occurred while attempting a CreditSale on Transaction:" + transaction.TransactionId);
            }
        }

        /// <summary>
        /// Has no try block, so a null response from SendMessage throws a NullReferenceException to
        /// the caller.
        /// </summary>
        public void TestCredentials()
        {

            PosRequestVer10Transaction pTransaction = new PosRequestVer10Transaction();
            pTransaction.Item = "TestCredentials";
            pTransaction.ItemElementName = ItemChoiceType1.TestCredentials;

            PosResponse pResponse = SendMessage(pTransaction);
            logger.Info(String.Format("Heartland TestCredentials ResponseMessage: {0}-{1}", pResponse.Ver10.Header.GatewayRspCode, pResponse.Ver10.Header.GatewayRspMsg));
        }

        /// <summary>
        /// Returns {"Pass":"Pass"} whenever SendMessage does not throw; the response is not
        /// inspected, and SendMessage catches its own errors while building the request.
        /// </summary>
        public Dictionary<string, string> TestHeartlandCredentials()
        {
            Dictionary<string, string> statuses = new Dictionary<string, string>();

            try
            {
                PosRequestVer10Transaction pTransaction = new PosRequestVer10Transaction();
                pTransaction.Item = "TestCredentials";
                pTransaction.ItemElementName = ItemChoiceType1.TestCredentials;

                PosResponse pResponse = SendMessage(pTransaction);

                statuses.Add("Pass", "Pass");
                return statuses;
            }
            catch (Exception ex)
            {
                statuses.Add("False", ex.Message);
                return statuses;
            }
        }

        /// <summary>
        /// It will check if the barcode starts with a VECARD prefix
        /// or has the correct length (14)
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool IsBarcodePayment(string barcode)
        {
            bool barcodeIsNow = false;
            // Cleared on every call, so a barcode that matches no prefix also switches the next
            // REST request back to the other backend.
            isVECard = false;

            var veCardPreFix = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_CASHCARD_PREFIX);
            // The setting is split on commas, so "111,222" gives the prefixes "111" and "222".
            veCardPrefix = veCardPreFix.Split(',').ToList();
            
            if (!string.IsNullOrEmpty(barcode))
            {
                // A prefix match wins before the length check; for example, with prefix "222", a
                // barcode "2229" of any length is a prefix-card payment.
                if (veCardPrefix != null && veCardPrefix.Any(barcode.StartsWith))
                {
                    logger.Info("IsBarcodePayment = True " + barcode + " is correct length for VECARD");
                    barcodeIsNow = true;
                    isVECard = true;
                }
                else if(barcode.Length != 14)
                {
                    logger.Warn(string.Format("GetStoredValueCardNumber Barcode detected {0} is not the correct length {1}" ,barcode, barcode.Length));
                }
                else
                {
                    logger.Info("IsBarcodePayment = True " + barcode + " is correct length for USConnect");
                    barcodeIsNow = true;
                }
            }

            return barcodeIsNow;
        }

        public bool HasBarcodePayment()
        {
            return true;
        }

        /// <summary>
        /// Sets CardType on the swipe by comparing the six characters after the first character of
        /// Track2Masked with the BIN list. An empty Track2Masked is logged and leaves CardType
        /// unchanged.
        /// </summary>
        public void GetCardDataType(Service.Device.CardData cardData)
        {
            var bins = new List<string>()
            {
                { "627722" },     // both CashCard BINs
                { "627700" },
                { "6277**" },
                { QUADPREFIX},    //QuadLock Bin
            };

            try
            {
                if (!string.IsNullOrEmpty(cardData.Track2Masked))
                {
                    // Example: ";627722..." drops the first character and takes "627722", which is
                    // listed, so the swipe becomes a stored-value card. A masked track of only a
                    // few characters yields a shorter string that matches nothing and is treated
                    // as a credit card.
                    if (bins.Contains(new string(cardData.Track2Masked.Substring(1).Take(6).ToArray())))
                    {
                        cardData.CardType = CardType.StoredValueCard;
                    }
                    else
                    {
                        cardData.CardType = CardType.CreditCard;
                    }
                }
                else
                {
                    logger.Error("Heartland Attempt to get Card Type failed for Card Swipe - No valid payment information entered");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while deterimining Card Type");
            }
        }

        /// <summary>
        /// Dispatch point for every transaction type. It registers the attempt before running any
        /// handler, picks the backend by type and card, and afterwards saves SUBMITTED if the
        /// handler left Status at PROCESSING.
        /// </summary>
        public void ProcessTransaction(TransactionData transaction)
        {
            // The stored-value number is what the prefix checks below compare, even on the credit
            // paths.
            var paymentType = transaction.GetStoredValueCardNumber();

            var veCardPreFix = configurationService.GetValue(Configuration.Enums.SettingNames.CREDITHANDLER_CASHCARD_PREFIX);
            veCardPrefix = veCardPreFix.Split(',').ToList();

            creditHandlerService.NewAttempt(transaction);

            switch (transaction.TransactionType)
            {
                case TransactionType.SALE:
                    // Swipes are classified before IsStoredValue and CreditSale run, because
                    // CreditSale depends on CardType being set.
                    transaction.CardSwipes.ForEach(x => GetCardDataType(x));

                    if (transaction.IsStoredValue())
                    {
                        // A prefix match routes to the prefix-card purchase; that branch leaves
                        // isVECard as it is, so GetClientRequest picks its base URI from the value
                        // IsBarcodePayment set earlier.
                        if (veCardPrefix != null && veCardPrefix.Any(paymentType.StartsWith))
                        {
                            StoredValueVECardPurchase(transaction);
                        }
                        else
                        {
                            // Cleared so that GetClientRequest targets the migrate endpoints with
                            // the operator token.
                            isVECard = false;
                            StoredValuePurchase(transaction);
                        }
                    }
                    else
                    {
                        // A positive total goes to the gateway; a zero or negative total is
                        // approved locally with no gateway call.
                        if (transaction.GetGrandTotal() > 0)
                        {
                            CreditSale(transaction);
                        }
                        else
                        {
                            // The local id is the current Unix time in seconds, for example
                            // 1700000000, and it is echoed into TransactionResult.
                            transaction.TransactionId = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();

                            transaction.TransactionResult = "SUCCESS - Zero amount transaction " + transaction.TransactionId;
                            transaction.Status = CreditHandlerTransactionStatus.SUCCESS;

                            if (transaction.ReloadAmount == 0)
                            {
                                creditHandlerService.SaveSalesToDB(transaction);
                            }

                            creditHandlerService.SaveToDB(transaction);

                        }
                    }

                    break;
                case TransactionType.VERIFY:
                    // Account lookups use the same prefix rule as purchases to choose between the
                    // two backends.
                    if (veCardPrefix != null && veCardPrefix.Any(paymentType.StartsWith))
                    {
                        StoredValueVECardAccountDetails(transaction);
                    }
                    else
                    {
                        isVECard = false;
                        StoredValueAccountDetails(transaction);
                    }
                    

                    break;
                case TransactionType.RELOAD:
                    StoredValueLoad(transaction);
                    break;
                case TransactionType.PROMOTECODE:
                    StoredValueRedeemPromoCode(transaction);
                    break;
                case TransactionType.REGISTERTOKEN:
                    RegisterToken(transaction);
                    break;
                case TransactionType.UNREGISTERTOKEN:
                    UnregisterToken(transaction);
                    break;
                case TransactionType.REVERSAL:
                    // Reversals classify swipes first so that IsStoredValue can choose between the
                    // REST reversal and the gateway CreditReversal.
                    transaction.CardSwipes.ForEach(x => GetCardDataType(x));

                    if (transaction.IsStoredValue())
                    {
                        StoredValueReversal(transaction);
                    }
                    else
                    {
                        // credit  reversal
                        CreditReversal(transaction);
                    }

                    break;
                // Unknown types fail immediately and are saved, so the PROCESSING check below does
                // not apply to them.
                default:
                    logger.Error("Heartland - Transaction Type: " + transaction.TransactionType.ToString() + " - is unknown");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                    creditHandlerService.SaveToDB(transaction);
                    break;
            }

            // Handlers that return without setting a final status, such as the ones that only log
            // an exception, leave PROCESSING, and this resets such a transaction to SUBMITTED and
            // saves it.
            if (transaction.Status == CreditHandlerTransactionStatus.PROCESSING)
            {
                transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        public bool HasPromotionCodes()
        {
            return true;
        }

        public bool HasFingerprint()
        {
            return true;
        }

        public bool HasOfflineCC()
        {
            return true;
        }

        public bool HasNFC()
        {
            return true;
        }

        public bool DeviceDriven()
        {
            return false;
        }

        /// <summary>
        /// Depends on the shared isVECard flag, so the answer follows whichever card
        /// IsBarcodePayment or ProcessTransaction handled last on this instance.
        /// </summary>
        public bool HasAccountManagement()
        {
            if(isVECard == true)
            {
                return false;
            }

            return true;
        }
    }
}
