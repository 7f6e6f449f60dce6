/*
 * Routes payment work: room charges go to OPERA through OHIP REST calls, and the card operations
 * in the forwarding region go unchanged to the wrapped Heartland handler. A checkout first calls
 * ReservationLookup, which stores the reservation id in StoredValueInfo and marks the account
 * RoomCharge. ProcessTransaction then sees that mark and calls PostRoomCharge instead of
 * Heartland. Both OHIP steps go through Send, which builds the HttpClient on first use and fetches
 * a new bearer token through GetToken before each request. Outcomes are written to TransactionData
 * fields rather than thrown, and PostRoomCharge saves the transaction whether the post succeeds or
 * fails.
 */
using NLog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Service.CreditHandler
{
    /// <summary>
    /// Room charge to an OPERA hotel reservation through OHIP: ReservationLookup finds the guest's
    /// in-house reservation by room number and last name, and the checkout submitted after it posts
    /// the grand total to that reservation as a billing charge. Card work goes to the Heartland it wraps.
    /// </summary>
    public class OperaHeartland : ICreditHandlerClient
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ICreditHandlerService creditHandlerService;
        private readonly IConfigurationService configurationService;
        private readonly Heartland heartland;
        /// <summary>
        /// Created lazily in Send and reused afterwards; GetToken uses it without a null check,
        /// which holds only because GetToken is called from Send after the client exists.
        /// </summary>
        private HttpClient client;

        /// <summary>
        /// Fixed to "Room Charge" by the constructor and never changed afterwards.
        /// </summary>
        public string StoredValueName { get; private set; }

        public OperaHeartland(ICreditHandlerService creditHandlerService, Heartland heartland, IConfigurationService configurationService)
        {
            this.creditHandlerService = creditHandlerService;
            this.heartland = heartland;
            this.configurationService = configurationService;
            this.StoredValueName = "Room Charge";
        }

        /// <summary>
        /// Found: the reservation id goes to StoredValueInfo.AccountId, the account is marked RoomCharge
        /// and Status becomes Pending, which makes the checkout submit the charge. Not found: Declined
        /// with the message "Reservation not found", which sends the guest back to the room charge form.
        /// </summary>
        public void ReservationLookup(TransactionData transaction)
        {
            // Any exception here, from settings, the network, a token failure or JSON parsing,
            // ends as Declined with the message left untouched.
            try
            {
                AccountInfo account = transaction.StoredValueInfo;
                string hotelId = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_HOTELID);
                logger.Info($"Opera ReservationLookup: room {account.SearchEntry}");

                // SearchEntry is used as the room number. Uri.EscapeDataString throws on null, so
                // a missing room or last name lands in the catch block as Declined.
                JObject result = Send(HttpMethod.Get, $"rsv/v1/hotels/{Uri.EscapeDataString(hotelId)}/reservations?searchType=InHouse&roomId={Uri.EscapeDataString(account.SearchEntry)}&surname={Uri.EscapeDataString(account.LastName)}", null, transaction);

                // Takes only the first reservationInfo entry, then the first id whose type is
                // "Reservation". For example, a list holding a Confirmation id and then a
                // Reservation id "123" yields "123". A missing level anywhere gives null through
                // the ?. chain.
                string reservationId = result?.SelectToken("reservations.reservationInfo")?.FirstOrDefault()?["reservationIdList"]?
                    .FirstOrDefault(x => (string)x["type"] == "Reservation")?["id"]?.ToString();

                if (!string.IsNullOrEmpty(reservationId))
                {
                    account.AccountId = reservationId;
                    account.StoredValueTransactionType = StoredValueTransactionType.RoomCharge;
                    logger.Info($"Opera ReservationLookup: reservation {reservationId} found");
                    transaction.Status = CreditHandlerTransactionStatus.Pending;
                }
                else
                {
                    logger.Info($"Opera ReservationLookup: no in-house reservation for room {account.SearchEntry}");
                    // When Send returned null (an HTTP error), the existing message is kept;
                    // "Reservation not found" is set only when the host answered successfully with
                    // no match.
                    transaction.Message = result != null ? "Reservation not found" : transaction.Message;
                    transaction.Status = CreditHandlerTransactionStatus.Declined;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Opera an unhandled exception has occurred while looking up a reservation");
                transaction.Status = CreditHandlerTransactionStatus.Declined;
            }
        }

        /// <summary>
        /// A null StoredValueInfo compares as not RoomCharge, so such transactions go to Heartland.
        /// </summary>
        public void ProcessTransaction(TransactionData transaction)
        {
            if (transaction.StoredValueInfo?.StoredValueTransactionType == StoredValueTransactionType.RoomCharge)
            {
                // Records the attempt before any OHIP call, so a post that then fails or throws
                // still has an attempt on record.
                creditHandlerService.NewAttempt(transaction);
                PostRoomCharge(transaction);
            }
            else
            {
                heartland.ProcessTransaction(transaction);
            }
        }

        /// <summary>
        /// Posts the grand total to the reservation found by ReservationLookup. On success the account
        /// leaves the RoomCharge state before Status becomes SUCCESS, so that the checkout completes
        /// instead of charging again.
        /// </summary>
        private void PostRoomCharge(TransactionData transaction)
        {
            try
            {
                string hotelId = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_HOTELID);
                string reservationId = transaction.StoredValueInfo.AccountId;
                // This timestamp becomes the charge's postingReference and, on success, the
                // TransactionId, so one value links the OPERA posting and the saved sale.
                transaction.TransactionId2 = transaction.GenerateTimestamp().ToString();

                // One charge line with quantity 1 and the grand total as its price; cashierId is
                // read with 0 passed as the fallback.
                var charge = new JObject
                {
                    ["criteria"] = new JObject
                    {
                        ["hotelId"] = hotelId,
                        ["reservationId"] = new JObject { ["id"] = reservationId, ["type"] = "Reservation" },
                        ["cashierId"] = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_CASHIERID, 0),
                        ["charges"] = new JArray(new JObject
                        {
                            ["transactionCode"] = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_TRANSACTIONCODE),
                            ["price"] = new JObject { ["amount"] = transaction.GetGrandTotal() },
                            ["postingQuantity"] = 1,
                            ["postingReference"] = transaction.TransactionId2,
                            ["postingRemark"] = configurationService.GetValue(SettingNames.NAME)
                        })
                    }
                };
                // The exact body text is kept on the transaction so that it is saved with the
                // outcome, and the same text is what gets sent.
                transaction.TransactionRequest = charge.ToString(Formatting.None);

                JObject result = Send(HttpMethod.Post, $"csh/v1/hotels/{Uri.EscapeDataString(hotelId)}/reservations/{Uri.EscapeDataString(reservationId)}/charges", transaction.TransactionRequest, transaction);

                // Null means a non-success HTTP status. A success reply with an empty body still
                // counts as posted, because Send returns an empty JObject for it.
                if (result != null)
                {
                    transaction.TransactionId = transaction.TransactionId2;
                    transaction.AuthorizationCode = reservationId;
                    transaction.StoredValueInfo.StoredValueTransactionType = StoredValueTransactionType.SHOPPING;
                    logger.Info($"Opera Room Charge: Transaction {transaction.Id} - Success: reservation {reservationId} {transaction.GetGrandTotal()}");
                    // The sale rows are saved before Status becomes SUCCESS, and SaveToDB below
                    // then records the final state.
                    creditHandlerService.SaveSalesToDB(transaction);
                    transaction.Status = CreditHandlerTransactionStatus.SUCCESS;
                }
                else
                {
                    logger.Info($"Opera Room Charge: Transaction {transaction.Id} - Error: reservation {reservationId}");
                    transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                }
                // Runs for both outcomes, so a failed post is stored too.
                creditHandlerService.SaveToDB(transaction);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Opera an unhandled exception has occurred while posting a room charge on Transaction:" + transaction.Id);
                transaction.Status = CreditHandlerTransactionStatus.FAILURE;
                creditHandlerService.SaveToDB(transaction);
            }
        }

        /// <summary>
        /// One OHIP call with a fresh token. The reply text is appended to TransactionResult; the parsed
        /// reply is returned on a success status, otherwise null.
        /// </summary>
        private JObject Send(HttpMethod method, string path, string body, TransactionData transaction)
        {
            string url = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_URL).TrimEnd('/') + "/";
            if (client == null)
            {
                // The 30-second timeout also covers the token request. A timeout surfaces through
                // .Result as an exception, which the callers catch.
                client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
            }

            var request = new HttpRequestMessage(method, new Uri(url + path));
            // A token is requested on every call and never cached, so each OHIP operation makes
            // two round trips.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", GetToken(url));
            request.Headers.Add("x-app-key", configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_APIKEY));
            request.Headers.Add("x-hotelid", configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_HOTELID));
            if (body != null)
            {
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            }

            HttpResponseMessage response = client.SendAsync(request).Result;
            string content = response.Content.ReadAsStringAsync().Result;
            // Appended rather than assigned, so replies from several calls, error bodies included,
            // build up in one field.
            transaction.TransactionResult += content;

            if (!response.IsSuccessStatusCode)
            {
                logger.Error($"Opera {method} {path} - HttpResponse Error ({(int)response.StatusCode}) {content}");
                return null;
            }
            // A body that is not a JSON object makes JObject.Parse throw even on a success status;
            // the caller's catch then handles it.
            return string.IsNullOrWhiteSpace(content) ? new JObject() : JObject.Parse(content);
        }

        private string GetToken(string url)
        {
            // Password-grant request: the client id and secret go as Basic credentials, and the
            // user name and password go in the form body.
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(url + "oauth/v1/tokens"));
            string clientCredentials = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_CLIENTID) + ":" + configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_CLIENTSECRET);
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(clientCredentials)));
            request.Headers.Add("x-app-key", configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_APIKEY));
            request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "username", configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_USERNAME) },
                { "password", configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_PASSWORD) },
                { "grant_type", "password" }
            });

            HttpResponseMessage response = client.SendAsync(request).Result;
            // A failed token request throws HttpRequestException here, so the calling lookup or
            // post ends in its catch block.
            response.EnsureSuccessStatusCode();
            return (string)JObject.Parse(response.Content.ReadAsStringAsync().Result)["access_token"];
        }

        #region Card work through Heartland

        /// <summary>
        /// This region only forwards to Heartland; the card behaviour is entirely Heartland's.
        /// </summary>
        public void GetCardDataType(CardData cardData)
        {
            heartland.GetCardDataType(cardData);
        }

        public void BatchTransactions(List<TransactionData> transactions)
        {
            heartland.BatchTransactions(transactions);
        }

        public void CreditSale(TransactionData transaction)
        {
            heartland.CreditSale(transaction);
        }

        public void CreditReversal(TransactionData transaction)
        {
            heartland.CreditReversal(transaction);
        }

        public bool HasNFC()
        {
            return heartland.HasNFC();
        }

        public bool HasOfflineCC()
        {
            return heartland.HasOfflineCC();
        }

        #endregion Card work through Heartland

        /// <summary>
        /// From here on, each capability query returns a constant false, so the matching features
        /// stay off for this handler.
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
            return false;
        }

        public bool DeviceDriven()
        {
            return false;
        }

        public bool HasAccountManagement()
        {
            return false;
        }
    }
}
