/*
 * Wraps a REST middleware in blocking methods that each build a request, usually attach an
 * x-api-key header, send it, and turn the reply into DTOs or a bool. Each endpoint method first
 * calls GetClientRequest, which creates the shared HttpClient on first use, sets process-wide
 * ServicePointManager options and adds the api-version query pair. Most methods then send on the
 * caller's HttpClient or fall back to the shared one, waiting on each task. The ServerErrors map
 * is state shared by all methods: a 500 reply stores the local time under that method's key, and
 * for the next 12 hours that method returns its default without contacting the server. Most
 * methods raise Unauthorized on a 401, and exceptions thrown inside the request block are logged
 * and swallowed, so callers see only default values when something fails.
 */
using DataModel;
using Lantaria;
using Newtonsoft.Json;
using NLog;
using Service.Configuration;
using Service.Device;
using Service.Middleware.Model;
using Service.TemperatureMonitor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using static Service.Middleware.Model.AlertDTO;

namespace Service.Middleware
{
    /// <summary>
    /// One instance holds a single base address and api key for its lifetime; the equipment is
    /// named per call rather than stored, so one client can serve many equipment names, and every
    /// call shares one pause map.
    /// </summary>
    public class MiddlewareClient
    {
        /// <summary>
        /// Log levels follow one scheme: pause set or cleared at Debug, non-success HTTP replies at
        /// Error, swallowed exceptions at Warn.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These public, non-readonly instance fields are the keys into ServerErrors, one per
        /// endpoint method, used both for the pause check and for the pause write. They are not the
        /// URL paths, which are written inline in each method. Reassigning one at runtime changes
        /// the key that method reads and writes, so a pause stored under the old value is no longer
        /// seen.
        /// </summary>
        public string GET_ADVERTISEMENTS = "GetAdvertisements";
        public string GET_DISPLAYOGRAMS = "GetDisplayograms";
        public string GET_HEARTBEAT = "Heartbeat";
        public string GET_FILE = "GetFile";
        public string GET_PING = "Ping";
        public string GET_NETWORK_USAGE = "GetNetworkUsage";
        public string GET_PRODUCTS = "GetProducts";
        public string GET_PLANOGRAMS = "GetPlanograms";
        public string GET_PRODUCT_IMAGE = "GetProductImage";
        public string GET_PRODUCT_IMAGES = "GetProductImages";
        public string GET_PROMOTIONS = "GetPromotions";
        public string GET_WEATHER = "GetWeather";
        public string POST_SALES = "PostSales";
        public string POST_RELOADS = "PostReloads";
        public string POST_CASH_COLLECTION = "PostCashCollection";
        public string POST_PROVISION = "PostProvision";
        public string POST_METADATA = "MetadataUpdate";
        public string POST_MESSAGES = "PostMessages";
        public string POST_EVENTS = "PostEvents";

        /// <summary>
        /// Maps an action key to the local time of the last 500 reply from that endpoint. A key
        /// whose stamp plus 12 hours is not yet past blocks the method. Writes use the indexer, so
        /// a repeated 500 overwrites the stamp instead of throwing on a duplicate key. An expired
        /// entry is removed only by that method's next call. Being public, outside code can clear
        /// or seed a pause. The class does no locking around it.
        /// </summary>
        public Dictionary<string, DateTime> ServerErrors;

        /// <summary>
        /// Holds the base address, which the constructor makes end in a slash so GetClientRequest
        /// can append relative action paths by plain concatenation.
        /// </summary>
        private string uri;
        /// <summary>
        /// Sent as the x-api-key header by most endpoint methods; GetApiKey treats null or empty as
        /// having no key.
        /// </summary>
        private string apiKey;
        /// <summary>
        /// Null until the first GetClientRequest call creates it, then reused for every later
        /// request that gets no caller-supplied HttpClient. Each method calls GetClientRequest
        /// before it falls back to this field, which is what makes the fallback non-null.
        /// </summary>
        private System.Net.Http.HttpClient client;
        /// <summary>
        /// Handlers run on the calling thread inside the method's try block, so a handler exception
        /// is caught and logged as a warning. A 401 stores no pause, so the next call contacts the
        /// server again at once.
        /// </summary>
        public event EventHandler Unauthorized;
        /// <summary>
        /// Example of the slash rule: a base ending in "/mw" becomes "/mw/", so action "api/ping/x"
        /// is appended as "/mw/api/ping/x"; a base that already ends in "/" is left as it is.
        /// </summary>
        public MiddlewareClient(string uri, string apiKey)
        {
            this.uri = uri;
            // A null uri throws NullReferenceException here, so the constructor needs a non-null
            // base address.
            if (!uri.EndsWith("/"))
            {
                this.uri += "/";
            }
            this.apiKey = apiKey;
            // Starts with no pauses, so a new instance contacts every endpoint regardless of the
            // state of earlier instances.
            ServerErrors = new Dictionary<string, DateTime>();
        }

        [Conditional("DEBUG")]
        public void DebugIgnoreSslCert()
        {
            // Handle Cert issues ‼ ‼ ‼ THIS IS ONLY FOR TESTING ‼ ‼ ‼
            // https://stackoverflow.com/questions/11619062/how-to-work-around-the-sec-e-untrusted-root-certificate-problem-with-httpwebreq
            ServicePointManager.ServerCertificateValidationCallback +=
                (se, cert, chain, sslerror) =>
                {
                    return true;
                };
        }

        /// <summary>
        /// Returns an unsent request with an absolute URI whose query starts with api-version=3.1
        /// and goes on with any caller pairs; headers and content are left to the caller. Side
        /// effects: the first call creates the shared client, and every call resets the connection
        /// lease timeout on the target host's service point.
        /// </summary>
        public HttpRequestMessage GetClientRequest(HttpMethod method, string action, Dictionary<string, string> queryString = null)
        {
            // The ServicePointManager settings below are process-wide statics, so they apply to
            // other connections in the process too, and they are set only once, together with
            // creating the client.
            if (client == null)
            {
                // Assigning rather than OR-ing leaves TLS 1.2 as the only protocol enabled for
                // connections opened afterwards.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // DnsRefreshTimeout takes milliseconds: one minute is 60000, so a cached DNS
                // lookup is reused for at most a minute.
                ServicePointManager.DnsRefreshTimeout = (int)TimeSpan.FromMinutes(1D).TotalMilliseconds;
                // With this handler, gzip or deflate bodies are decompressed before
                // ReadAsStringAsync sees them, so callers get plain text.
                client = new System.Net.Http.HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate });
            }
            // api-version is added on every request; caller pairs are placed after it.
            Dictionary<string, string> qString = new Dictionary<string, string>() { { "api-version", "3.1" } };
            if (queryString != null)
                qString = qString.Concat(queryString).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            // The query text comes from the ToQueryString extension. If the joined string is not a
            // valid absolute URI, the Uri constructor throws UriFormatException, which is also
            // logged by the caller's catch.
            var uri = new Uri(this.uri + action + qString.ToQueryString());
            HttpRequestMessage outgoingRequest = new HttpRequestMessage(method, uri);
            // ConnectionLeaseTimeout is in milliseconds too: 60000 closes a connection to this
            // host once it has been open a minute, so new connections pick up the DNS refresh set
            // above.
            ServicePointManager.FindServicePoint(uri).ConnectionLeaseTimeout = (int)TimeSpan.FromMinutes(1D).TotalMilliseconds;
            return outgoingRequest;
        }

        /// <summary>
        /// Gives back false with an empty string when the key is null or empty. Callers that need
        /// the key then skip the request and return their default without logging anything, so a
        /// missing key shows up only as empty results.
        /// </summary>
        public bool GetApiKey(out string apiKey)
        {
            bool result = false;
            apiKey = string.Empty;
            if (!string.IsNullOrEmpty(this.apiKey))
            {
                apiKey = this.apiKey;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Downloads the list of products from the middleware service and returns them deserialized.
        /// </summary>
        public List<ProductDTO> GetProducts(HttpClient httpClient, string equipmentName = null)
        {
            // Stays null when paused, when there is no api key, on a non-2xx reply or after an
            // exception, so null means no data rather than no products; a JSON empty array gives
            // an empty list.
            List<ProductDTO> productsdto = null;

            // With no stored pause, FirstOrDefault on KeyValuePair yields a default pair whose Key
            // is null, which the next line tests instead of TryGetValue; the same lookup opens
            // every endpoint method.
            var errorStatus = ServerErrors.Where(x => x.Key == GET_PRODUCTS).FirstOrDefault();
            // Example: a 500 at 08:00 stores 08:00, so the limit is 20:00; a call at 19:59 is
            // skipped because 20:00 is not before 19:59, while a call at 20:01 goes ahead. Both
            // sides use local DateTime.Now, so a change of the local clock moves the window.
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                // Getting here with a key means the pause has run out; it is removed before the
                // request so that a fresh 500 below writes a new stamp and a success leaves no
                // entry.
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming PRODUCT PULL");
                }
                try
                {
                    string action;
                    // A null or empty equipmentName asks for the general product list, without an
                    // equipment path segment.
                    if (string.IsNullOrEmpty(equipmentName))
                    {
                        action = $"api/products";
                    }
                    else
                    {
                        action = $"api/products/{equipmentName}";
                    }
                    var request = GetClientRequest(HttpMethod.Get, action);

                    string apiKey;
                    if (GetApiKey(out apiKey))
                    {
                        // Adding the header to the request rather than to a client's defaults
                        // makes it go out whichever HttpClient sends the request.
                        request.Headers.Add("x-api-key", apiKey);
                        // The field is non-null here because GetClientRequest above has already
                        // created it.
                        if (httpClient == null) httpClient = client;
                        // ResponseContentRead buffers the whole body before the task completes;
                        // Wait blocks this thread and rethrows a failure wrapped in
                        // AggregateException, which the catch below logs.
                        var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                        responseTask.Wait();
                        HttpResponseMessage response = responseTask.Result;
                        if (response.IsSuccessStatusCode)
                        {
                            var readTextTask = response.Content.ReadAsStringAsync();
                            readTextTask.Wait();
                            string responseText = readTextTask.Result;

                            // Malformed JSON throws here and reaches the catch with productsdto
                            // still null; a JSON null body also leaves it null.
                            productsdto = JsonConvert.DeserializeObject<List<ProductDTO>>(responseText);
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Only the event is raised; nothing is logged and no pause is stored
                            // for a 401.
                            Unauthorized?.Invoke(this, EventArgs.Empty);
                        }
                        else if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            // Only a 500 starts a 12-hour pause; other failures such as 404 or 503
                            // fall to the last branch, are logged, and are tried again on the next
                            // call.
                            ServerErrors[GET_PRODUCTS] = DateTime.Now;

                            logger.Debug($"Pausing product pull until{DateTime.Now}");
                            logger.Error($"GetProducts Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                        else
                        {
                            logger.Error($"GetProducts Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Timeouts, network errors and JSON errors are all swallowed here and leave
                    // the pause map untouched, so the next call tries the server again.
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return productsdto;
        }

        public List<PlanogramSlotDTO> GetPlanograms(HttpClient httpClient, string equipmentName = null)
        {
            // Defaults to an empty list rather than null, so callers can iterate the result after
            // a skip or failure; a JSON null body still replaces it with null.
            List<PlanogramSlotDTO> planograms = new List<PlanogramSlotDTO>();

            var errorStatus = ServerErrors.Where(x => x.Key == GET_PLANOGRAMS).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming PLANOGRAMS PULL");
                }

                try
                {
                    // Unlike GetProducts, there is no general form: without an equipment name no
                    // request is built and the empty list is returned.
                    if (!string.IsNullOrEmpty(equipmentName))
                    {
                        // The equipment name is placed in the path as given; GetClientRequest adds
                        // only the api-version query.
                        var request = GetClientRequest(HttpMethod.Get, $"api/planogram/{equipmentName}");

                        string apiKey;
                        if (GetApiKey(out apiKey))
                        {

                            request.Headers.Add("x-api-key", apiKey);
                            if (httpClient == null) httpClient = client;
                            var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                            responseTask.Wait();
                            HttpResponseMessage response = responseTask.Result;
                            if (response.IsSuccessStatusCode)
                            {
                                var readTextTask = response.Content.ReadAsStringAsync();
                                readTextTask.Wait();
                                string responseText = readTextTask.Result;

                                // A deserialization error goes to the catch and the empty list is
                                // returned.
                                planograms = JsonConvert.DeserializeObject<List<PlanogramSlotDTO>>(responseText);
                            }
                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Unauthorized?.Invoke(this, EventArgs.Empty);
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                logger.Debug($"Pausing PLANOGRAMS pull until{DateTime.Now}");

                                // The stamp is written after the debug line, so the logged time
                                // and the stored time can differ by the logging delay.
                                ServerErrors[GET_PLANOGRAMS] = DateTime.Now;
                                logger.Error($"GetPlanograms Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                            else
                            {
                                logger.Error($"GetPlanograms Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure after the pause check ends up here and the method still returns
                    // the empty default list.
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return planograms;
        }

        public List<DisplayogramDTO> GetDisplayograms(HttpClient httpClient, string equipmentName = null)
        {
            // Same flow as GetPlanograms against the displayograms path, with its own pause key,
            // so a 500 from one does not pause the other.
            List<DisplayogramDTO> displayograms = new List<DisplayogramDTO>();

            var errorStatus = ServerErrors.Where(x => x.Key == GET_DISPLAYOGRAMS).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming DISPLAYOGRAMS PULL");
                }
                try
                {
                    // An empty equipment name returns the empty list with no request and no log
                    // entry.
                    if (!string.IsNullOrEmpty(equipmentName))
                    {
                        var request = GetClientRequest(HttpMethod.Get, $"api/displayograms/{equipmentName}");

                        string apiKey;
                        if (GetApiKey(out apiKey))
                        {

                            request.Headers.Add("x-api-key", apiKey);
                            if (httpClient == null) httpClient = client;
                            var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                            responseTask.Wait();
                            HttpResponseMessage response = responseTask.Result;
                            if (response.IsSuccessStatusCode)
                            {
                                var readTextTask = response.Content.ReadAsStringAsync();
                                readTextTask.Wait();
                                string responseText = readTextTask.Result;

                                // An empty JSON array and a failure both give an empty list, so
                                // callers cannot tell them apart from the result.
                                displayograms = JsonConvert.DeserializeObject<List<DisplayogramDTO>>(responseText);
                            }
                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Unauthorized?.Invoke(this, EventArgs.Empty);
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                logger.Debug($"Pausing DISPLAYOGRAMS pull until{DateTime.Now}");

                                // Pauses only this method under GET_DISPLAYOGRAMS.
                                ServerErrors[GET_DISPLAYOGRAMS] = DateTime.Now;
                                logger.Error($"GetPlanograms Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                            else
                            {
                                logger.Error($"GetPlanograms Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return displayograms;
        }

        /// <summary>
        /// Fetches one image record for a product and image type on an equipment; returns null when
        /// paused, without a key, on a non-2xx reply or on an exception.
        /// </summary>
        public ProductImageDTO GetProductImage(HttpClient httpClient, string equipmentName, string productCode, string imageType)
        {
            ProductImageDTO productImage = null;

            var errorStatus = ServerErrors.Where(x => x.Key == GET_PRODUCT_IMAGE).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming PRODUCT IMAGE PULL");
                }
                try
                {
                    // productCode and imageType go into the query after api-version, while
                    // equipmentName goes into the path unchecked, so a null name leaves the path
                    // ending in a slash.
                    Dictionary<string, string> qString = new Dictionary<string, string>();
                    qString.Add("productCode", productCode);
                    qString.Add("imageType", imageType);
                    var request = GetClientRequest(HttpMethod.Get, $"api/productimage/{equipmentName}", qString);

                    string apiKey;
                    if (GetApiKey(out apiKey))
                    {
                        request.Headers.Add("x-api-key", apiKey);
                        if (httpClient == null) httpClient = client;
                        var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                        responseTask.Wait();
                        HttpResponseMessage response = responseTask.Result;
                        if (response.IsSuccessStatusCode)
                        {
                            var readTextTask = response.Content.ReadAsStringAsync();
                            readTextTask.Wait();
                            string responseText = readTextTask.Result;

                            // The whole image record is read as one JSON string, so the body is
                            // held in memory twice: once as text and once as the DTO.
                            productImage = JsonConvert.DeserializeObject<ProductImageDTO>(responseText);
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Unauthorized?.Invoke(this, EventArgs.Empty);
                        }
                        else if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            logger.Debug($"Pausing PRODUCT IMAGE pull until{DateTime.Now}");

                            // One 500 for any product pauses image lookups for every product and
                            // equipment for 12 hours, because the key does not include the
                            // arguments.
                            ServerErrors[GET_PRODUCT_IMAGE] = DateTime.Now;
                            logger.Error($"GetProductImage Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                        else
                        {
                            logger.Error($"GetProductImage Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return productImage;
        }

        public List<ProductImageDTO> GetProductImages(HttpClient httpClient, string equipmentName = null)
        {
            // Defaults to an empty list; the equipmentName default of null is used unchecked,
            // giving a path that ends in "api/productImages/".
            List<ProductImageDTO> productImages = new List<ProductImageDTO>();

            var errorStatus = ServerErrors.Where(x => x.Key == GET_PRODUCT_IMAGES).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming PRODUCT IMAGES PULL");
                }
                try
                {
                    var request = GetClientRequest(HttpMethod.Get, $"api/productImages/{equipmentName}");

                    string apiKey;
                    if (GetApiKey(out apiKey))
                    {
                        request.Headers.Add("x-api-key", apiKey);
                        // The caller's HttpClient is used when given, else the shared one created
                        // by GetClientRequest.
                        if (httpClient == null) httpClient = client;
                        var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                        responseTask.Wait();
                        HttpResponseMessage response = responseTask.Result;
                        if (response.IsSuccessStatusCode)
                        {
                            var readTextTask = response.Content.ReadAsStringAsync();
                            readTextTask.Wait();
                            string responseText = readTextTask.Result;

                            // The whole list is buffered and deserialized at once, so a large
                            // reply is held fully in memory.
                            productImages = JsonConvert.DeserializeObject<List<ProductImageDTO>>(responseText);
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Unauthorized?.Invoke(this, EventArgs.Empty);
                        }
                        else if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            logger.Debug($"Pausing PRODUCT IMAGES pull until{DateTime.Now}");

                            // Pauses only the image list; GetProductImage keeps its own key.
                            ServerErrors[GET_PRODUCT_IMAGES] = DateTime.Now;
                            logger.Error($"GetProductImages Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                        else
                        {
                            logger.Error($"GetProductImages Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }

            return productImages;
        }
        /// <summary>
        /// Takes no HttpClient and sends on the shared client. It has no 401 branch, so a 401 is
        /// logged as an ordinary error and Unauthorized is not raised.
        /// </summary>
        public List<PromotionDTO> GetPromotions( string equipmentName = null)
        {
            List<PromotionDTO> promotionsdto = new List<PromotionDTO>();

            var errorStatus = ServerErrors.Where(x => x.Key == GET_PROMOTIONS).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming PROMOTIONS PULL");
                }
                try
                {
                    // A null equipmentName leaves the path ending in "api/Promotions/".
                    var request = GetClientRequest(HttpMethod.Get, $"api/Promotions/{equipmentName}");

                    string apiKey;
                    if (GetApiKey(out apiKey))
                    {
                        request.Headers.Add("x-api-key", apiKey);
                        // The field was set by the GetClientRequest call just above, so it is
                        // non-null here.
                        var responseTask = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                        responseTask.Wait();
                        HttpResponseMessage response = responseTask.Result;
                        if (response.IsSuccessStatusCode)
                        {
                            var readTextTask = response.Content.ReadAsStringAsync();
                            readTextTask.Wait();
                            string responseText = readTextTask.Result;

                            // Returns the empty default list when paused, without a key or after
                            // any failure.
                            promotionsdto = JsonConvert.DeserializeObject<List<PromotionDTO>>(responseText);
                        }
                        else if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            logger.Debug($"Pausing PROMOTIONS pull until{DateTime.Now}");

                            // A 500 pauses promotions for 12 hours like the other methods.
                            ServerErrors[GET_PROMOTIONS] = DateTime.Now;
                            logger.Error($"GetPromotions Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                        else
                        {
                            logger.Error($"GetPromotions Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return promotionsdto;
        }

        /// <summary>
        /// Sends no x-api-key header, so it works even when no key is configured. Returns true only
        /// when a 2xx body reads PONG; every other path returns false.
        /// </summary>
        public bool Ping(HttpClient httpClient, string equipmentName)
        {

            var errorStatus = ServerErrors.Where(x => x.Key == GET_PING).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming PING");
                }
                try
                {
                    // A null equipmentName gives a path ending in "api/ping/".
                    var request = GetClientRequest(HttpMethod.Get, $"api/ping/{equipmentName}");
                    if (httpClient == null) httpClient = client;
                    var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                    responseTask.Wait();
                    var response = responseTask.Result;
                    // EnsureSuccessStatusCode throws HttpRequestException for any non-2xx reply,
                    // so those replies go to the catch and are logged as warnings.
                    response.EnsureSuccessStatusCode();
                    var readTextTask = response.Content.ReadAsStringAsync();
                    readTextTask.Wait();
                    // CurrentCultureIgnoreCase lets "pong" or "Pong" match, but a body with
                    // surrounding quotes or whitespace does not, and the method returns false.
                    if (readTextTask.Result.Equals("PONG", StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                    else if (response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        logger.Debug($"Pausing PING pull until{DateTime.Now}");

                        ServerErrors[GET_PING] = DateTime.Now;
                        logger.Error($"Ping Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return false;
        }

        public bool PostSales(HttpClient httpClient, string equipmentName, List<SaleDTO> sales)
        {
            // True only when a 2xx reply's body is the text true; every skip, failure or other
            // body leaves false, so false does not tell the caller which case happened.
            bool result = false;
            var errorStatus = ServerErrors.Where(x => x.Key == POST_SALES).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming POSTING SALES");
                }
                try
                {
                    // With no equipment name no request is made and false is returned.
                    if (!string.IsNullOrEmpty(equipmentName))
                    {
                        var request = GetClientRequest(HttpMethod.Post, $"api/sales/{equipmentName}");

                        string apiKey;
                        if (GetApiKey(out apiKey))
                        {
                            request.Headers.Add("x-api-key", apiKey);
                            // The whole list is sent in one request; a null list serializes to the
                            // JSON literal null and is still posted.
                            string postData = JsonConvert.SerializeObject(sales);
                            // StringContent with this media type sets the Content-Type to
                            // application/json with a UTF-8 charset.
                            request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                            if (httpClient == null) httpClient = client;
                            var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                            responseTask.Wait();
                            HttpResponseMessage response = responseTask.Result;
                            if (response.IsSuccessStatusCode)
                            {
                                var readTextTask = response.Content.ReadAsStringAsync();
                                readTextTask.Wait();
                                string responseText = readTextTask.Result;
                                // A 2xx reply with the body false or empty returns false and logs
                                // nothing, unlike the error branches below.
                                if (responseText.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    result = true;
                                }
                            }
                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Unauthorized?.Invoke(this, EventArgs.Empty);
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                logger.Debug($"Pausing POSTING SALES until{DateTime.Now}");

                                // While this pause runs, every PostSales call returns false
                                // without sending, so the caller keeps its sales until the 12
                                // hours have passed.
                                ServerErrors[POST_SALES] = DateTime.Now;
                                logger.Error($"PostSales Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                            else
                            {
                                logger.Error($"PostSales Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }

            return result;
        }

        public bool PostReloads(HttpClient httpClient, string equipmentName, List<ReloadDTO> reloads)
        {
            // Set to true only when a 2xx reply's body reads true, ignoring case; paused, keyless
            // or failed calls return false.
            bool acsCommunicated = false;
            var errorStatus = ServerErrors.Where(x => x.Key == POST_RELOADS).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming POSTING RELOADS");
                }
                try
                {
                    // An empty equipment name returns false without sending.
                    if (!string.IsNullOrEmpty(equipmentName))
                    {
                        var request = GetClientRequest(HttpMethod.Post, $"api/reloads/{equipmentName}");

                        string apiKey;
                        if (GetApiKey(out apiKey))
                        {
                            request.Headers.Add("x-api-key", apiKey);
                            // Posts the whole reload list as one JSON array in the body.
                            string postData = JsonConvert.SerializeObject(reloads);
                            request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                            if (httpClient == null) httpClient = client;
                            var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                            responseTask.Wait();
                            HttpResponseMessage response = responseTask.Result;
                            if (response.IsSuccessStatusCode)
                            {
                                var readTextTask = response.Content.ReadAsStringAsync();
                                readTextTask.Wait();
                                string responseText = readTextTask.Result;
                                // The same body check as PostSales: any text other than true, such
                                // as false, leaves the result false with nothing logged.
                                if (responseText.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    acsCommunicated = true;
                                }
                            }
                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Unauthorized?.Invoke(this, EventArgs.Empty);
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                logger.Debug($"Pausing POSTING RELOADS until{DateTime.Now}");

                                // Pauses only reload posting; sales and cash collection keep their
                                // own keys.
                                ServerErrors[POST_RELOADS] = DateTime.Now;
                                logger.Error($"PostReloads Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                            else
                            {
                                logger.Error($"PostReloads Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return acsCommunicated;
        }

        public bool PostCashCollection(HttpClient httpClient, string equipmentName, CollectionDTO collections)
        {
            // The result follows the same rule as PostReloads: true only for a 2xx reply whose
            // body reads true.
            bool acsCommunicated = false;
            var errorStatus = ServerErrors.Where(x => x.Key == POST_CASH_COLLECTION).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming POSTING CASH COLLECTION");
                }

                try
                {
                    if (!string.IsNullOrEmpty(equipmentName))
                    {
                        var request = GetClientRequest(HttpMethod.Post, $"api/cash/{equipmentName}");

                        string apiKey;
                        if (GetApiKey(out apiKey))
                        {
                            request.Headers.Add("x-api-key", apiKey);
                            // Unlike sales and reloads, a single collection object is serialized,
                            // not a list.
                            string postData = JsonConvert.SerializeObject(collections);
                            request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                            if (httpClient == null) httpClient = client;
                            var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                            responseTask.Wait();
                            HttpResponseMessage response = responseTask.Result;
                            if (response.IsSuccessStatusCode)
                            {
                                var readTextTask = response.Content.ReadAsStringAsync();
                                readTextTask.Wait();
                                string responseText = readTextTask.Result;
                                // A body of "True" also passes, since the comparison ignores case.
                                if (responseText.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    acsCommunicated = true;
                                }
                            }
                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Unauthorized?.Invoke(this, EventArgs.Empty);
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                logger.Debug($"Pausing POSTING CASH COLLECTION until{DateTime.Now}");

                                // A 500 blocks further cash collection posts for 12 hours; the
                                // caller gets false in the meantime.
                                ServerErrors[POST_CASH_COLLECTION] = DateTime.Now;
                                logger.Error($"PostCashCollection Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                            else
                            {
                                logger.Error($"PostCashCollection Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return acsCommunicated;
        }

        /// <summary>
        /// Any 2xx reply counts as success, including an empty body, and its text is handed back in
        /// responseCommand for the caller to act on; the text is not parsed here.
        /// </summary>
        public bool Heartbeat(HttpClient httpClient, string equipmentName,out string responseCommand, string subComponentIpAddress = "")
        {
            bool acsCommunicated = false;
            // Assigned first so every exit path, including the paused and failing ones, leaves
            // responseCommand as an empty string, which also meets C#'s rule for out parameters.
            responseCommand = string.Empty;
            var errorStatus = ServerErrors.Where(x => x.Key == GET_HEARTBEAT).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming GETTING HEARTBEAT");
                }
                try
                {
                    if (!string.IsNullOrEmpty(equipmentName))
                    {
                        var request = GetClientRequest(HttpMethod.Get, $"api/Heartbeat/{equipmentName}");

                        string apiKey;
                        if (GetApiKey(out apiKey))
                        {
                            request.Headers.Add("x-api-key", apiKey);
                            // The subcomponentIpAddress header is added only when a value is
                            // given, so the default empty string sends no such header.
                            if(!string.IsNullOrEmpty(subComponentIpAddress))
                                request.Headers.Add("subcomponentIpAddress", subComponentIpAddress);

                            if (httpClient == null) httpClient = client;
                            
                            var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                            responseTask.Wait();
                            HttpResponseMessage response = responseTask.Result;
                            if (response.IsSuccessStatusCode)
                            {
                                var readTextTask = response.Content.ReadAsStringAsync();
                                readTextTask.Wait();
                                // The body is passed on as raw text; whitespace or quotes in it
                                // reach the caller unchanged.
                                responseCommand = readTextTask.Result;
                                acsCommunicated = true;
                            }
                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Unauthorized?.Invoke(this, EventArgs.Empty);
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                logger.Debug($"Pausing GETTING HEARTBEAT until{DateTime.Now}");

                                // Pauses both overloads, since they share this method and its key.
                                ServerErrors[GET_HEARTBEAT] = DateTime.Now;
                                logger.Error($"Heartbeat Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                            else
                            {
                                logger.Error($"Heartbeat Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }

            return acsCommunicated;
        }

        /// <summary>
        /// Drops the command text and keeps only the success flag; subComponentIpAddress has no
        /// default here, so callers must pass one, possibly empty.
        /// </summary>
        public bool Heartbeat(HttpClient httpClient, string equipmentName, string subComponentIpAddress)
        {
            string heartBeatResponse = "";

            return Heartbeat(httpClient, equipmentName, out heartBeatResponse, subComponentIpAddress);
        }

        /// <summary>
        /// Calls the PostProvision endpoint of the middleware and returns the provisioning response.
        /// </summary>
        public ProvisionResponseDTO PostProvision(HttpClient httpClient, ProvisionRequestDTO provisionRequest)
        {
            // Returns null when paused, on a non-2xx reply, on an empty body or after an
            // exception. The request carries no x-api-key header, so provisioning works without a
            // configured key.
            ProvisionResponseDTO provision = null;

            var errorStatus = ServerErrors.Where(x => x.Key == POST_PROVISION).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming POSTING PROVISION");
                }

                try
                {
                    // The provision path has no equipment segment; the equipment goes inside the
                    // request body instead.
                    var request = GetClientRequest(HttpMethod.Post, $"api/Provision");
                    // A null provisionRequest serializes to the JSON literal null and is still
                    // posted.
                    string postData = JsonConvert.SerializeObject(provisionRequest);
                    request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                    if (httpClient == null) httpClient = client;
                    var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                    responseTask.Wait();
                    HttpResponseMessage response = responseTask.Result;
                    // There is no 401 branch here, so an unauthorized reply is only logged and
                    // Unauthorized is not raised.
                    if (response.IsSuccessStatusCode)
                    {
                        var readTextTask = response.Content.ReadAsStringAsync();
                        readTextTask.Wait();
                        string responseText = readTextTask.Result;
                        // An empty body leaves the result null instead of handing an empty string
                        // to the deserializer.
                        if (!string.IsNullOrEmpty(responseText))
                        {
                            provision = JsonConvert.DeserializeObject<ProvisionResponseDTO>(responseText);
                        }
                    }
                    else if (response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        logger.Debug($"Pausing POSTTING PROVISION until{DateTime.Now}");

                        // A 500 pauses provisioning for 12 hours, during which this method returns
                        // null.
                        ServerErrors[POST_PROVISION] = DateTime.Now;
                        logger.Error($"PostProvision Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {provisionRequest.tag}");
                    }
                    else
                    {
                        logger.Error($"PostProvision Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {provisionRequest.tag}");
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }

            return provision;
        }

        public bool MetadataUpdate(HttpClient httpClient, string equipmentName, MetadataDTO equipment)
        {
            // True for any 2xx reply; the body is never read, so its content has no effect on the
            // result.
            bool result = false;
            var errorStatus = ServerErrors.Where(x => x.Key == POST_METADATA).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming METADATA UPDATE");
                }

                try
                {
                    // An empty equipment name returns false without sending.
                    if (!string.IsNullOrEmpty(equipmentName))
                    {
                        var request = GetClientRequest(HttpMethod.Post, $"api/MetadataUpdate/{equipmentName}");

                        string apiKey;
                        if (GetApiKey(out apiKey))
                        {
                            request.Headers.Add("x-api-key", apiKey);
                            // The metadata object is sent as the JSON body; a null object is
                            // posted as the JSON literal null.
                            string postData = JsonConvert.SerializeObject(equipment);
                            request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                            if (httpClient == null) httpClient = client;
                            var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                            responseTask.Wait();
                            HttpResponseMessage response = responseTask.Result;
                            if (response.IsSuccessStatusCode)
                            {
                                result = true;
                            }
                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Unauthorized?.Invoke(this, EventArgs.Empty);
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                logger.Debug($"Pausing METADATA UPDATE until{DateTime.Now}");

                                // Pauses only metadata updates under their own key.
                                ServerErrors[POST_METADATA] = DateTime.Now;
                                logger.Error($"MetadataUpdate Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                            else
                            {
                                logger.Error($"MetadataUpdate Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return result;
        }

        public WeatherDTO GetWeather(HttpClient httpClient, string equipmentName)
        {
            // Returns null when paused, without a key, on a non-2xx reply, on an empty body or
            // after an exception.
            WeatherDTO weather = null;

            var errorStatus = ServerErrors.Where(x => x.Key == GET_WEATHER).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming GETTING_WEATHER");
                }
                try
                {
                    // A null equipmentName gives a path ending in "api/weather/".
                    var request = GetClientRequest(HttpMethod.Get, $"api/weather/{equipmentName}");

                    string apiKey;
                    if (GetApiKey(out apiKey))
                    {
                        request.Headers.Add("x-api-key", apiKey);
                        if (httpClient == null) httpClient = client;
                        var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                        responseTask.Wait();
                        HttpResponseMessage response = responseTask.Result;
                        if (response.IsSuccessStatusCode)
                        {
                            var readTextTask = response.Content.ReadAsStringAsync();
                            readTextTask.Wait();
                            string responseText = readTextTask.Result;
                            // An empty body leaves weather null instead of passing an empty string
                            // to the deserializer.
                            if (!string.IsNullOrEmpty(responseText))
                            {
                                weather = JsonConvert.DeserializeObject<WeatherDTO>(responseText);
                            }
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Unauthorized?.Invoke(this, EventArgs.Empty);
                        }
                        else if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            logger.Debug($"Pausing GET_WEATHER until{DateTime.Now}");

                            // A 500 stops weather requests for 12 hours under GET_WEATHER.
                            ServerErrors[GET_WEATHER] = DateTime.Now;
                            logger.Error($"GetWeather Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                        else
                        {
                            logger.Error($"GetWeather Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return weather;
        }

        public bool PostMessages(HttpClient httpClient, string equipmentName, List<MessageDTO> alerts)
        {
            // True for any 2xx reply, without reading the body, unlike PostSales which also checks
            // the text.
            bool acsCommunicated = false;
            var errorStatus = ServerErrors.Where(x => x.Key == POST_MESSAGES).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared resuming POST_MESSAGES");
                }
                try
                {
                    // An empty equipment name returns false without sending.
                    if (!string.IsNullOrEmpty(equipmentName))
                    {
                        var request = GetClientRequest(HttpMethod.Post, $"api/messages/{equipmentName}");

                        string apiKey;
                        if (GetApiKey(out apiKey))
                        {
                            request.Headers.Add("x-api-key", apiKey);
                            // The list is posted as one JSON array; a null list is sent as the
                            // JSON literal null.
                            string postData = JsonConvert.SerializeObject(alerts);
                            request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                            if (httpClient == null) httpClient = client;
                            var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                            responseTask.Wait();
                            HttpResponseMessage response = responseTask.Result;
                            if (response.IsSuccessStatusCode)
                            {
                                acsCommunicated = true;
                            }
                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Unauthorized?.Invoke(this, EventArgs.Empty);
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                logger.Debug($"Pausing POST_MESSAGES until{DateTime.Now}");
                                // While paused, later calls return false without sending, so the
                                // caller has to keep its messages until the pause ends.
                                ServerErrors[POST_MESSAGES] = DateTime.Now;
                                logger.Error($"PostMessages Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                            else
                            {
                                logger.Error($"PostMessages Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return acsCommunicated;
        }

        public bool PostEvents(HttpClient httpClient, string equipmentName, List<EventDTO> events)
        {
            // True for any 2xx reply; the body is not inspected.
            bool acsCommunicated = false;
            var errorStatus = ServerErrors.Where(x => x.Key == POST_EVENTS).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared, resuming POST_EVENTS");
                }
                try
                {
                    // An empty equipment name returns false without a request.
                    if (!string.IsNullOrEmpty(equipmentName))
                    {
                        var request = GetClientRequest(HttpMethod.Post, $"api/events/{equipmentName}");

                        string apiKey;
                        if (GetApiKey(out apiKey))
                        {
                            request.Headers.Add("x-api-key", apiKey);
                            // All events go in one request body as a JSON array.
                            string postData = JsonConvert.SerializeObject(events);
                            request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                            if (httpClient == null) httpClient = client;
                            var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                            responseTask.Wait();
                            HttpResponseMessage response = responseTask.Result;
                            if (response.IsSuccessStatusCode)
                            {
                                acsCommunicated = true;
                            }
                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Unauthorized?.Invoke(this, EventArgs.Empty);
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                logger.Debug($"Pausing POST_EVENTS until{DateTime.Now}");
                                // A 500 pauses event posting for 12 hours, independently of
                                // message posting.
                                ServerErrors[POST_EVENTS] = DateTime.Now;
                                logger.Error($"PostEvents Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                            else
                            {
                                logger.Error($"PostEvents Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return acsCommunicated;
        }

        public List<AdvertisementDTO> GetAdvertisements(HttpClient httpClient, string equipmentName)
        {
            // Defaults to null rather than an empty list, so callers have to check for null after
            // a skip or failure.
            List<AdvertisementDTO> advertisements = null;

            var errorStatus = ServerErrors.Where(x => x.Key == GET_ADVERTISEMENTS).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared, resuming GET_ADVERTISEMENTS");
                }
                try
                {
                    // A null equipmentName gives a path ending in "api/advertisements/".
                    var request = GetClientRequest(HttpMethod.Get, $"api/advertisements/{equipmentName}");

                    string apiKey;
                    if (GetApiKey(out apiKey))
                    {
                        request.Headers.Add("x-api-key", apiKey);
                        if (httpClient == null) httpClient = client;
                        var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                        responseTask.Wait();
                        HttpResponseMessage response = responseTask.Result;
                        if (response.IsSuccessStatusCode)
                        {
                            var readTextTask = response.Content.ReadAsStringAsync();
                            readTextTask.Wait();
                            string responseText = readTextTask.Result;
                            // A deserialization error reaches the catch and the result stays null.
                            advertisements = JsonConvert.DeserializeObject<List<AdvertisementDTO>>(responseText);
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Unauthorized?.Invoke(this, EventArgs.Empty);
                        }
                        else if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            logger.Debug($"Pausing GET_ADVERTISEMENTS until{DateTime.Now}");
                            // A 500 pauses advertisement fetches for 12 hours.
                            ServerErrors[GET_ADVERTISEMENTS] = DateTime.Now;
                            logger.Error($"GetAdvertisements Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                        else
                        {
                            logger.Error($"GetAdvertisements Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return advertisements;
        }

        public DataFileDTO GetFile(HttpClient httpClient, string equipmentName, string dataFileId)
        {
            // Returns null when paused, without a key, on a non-2xx reply or after an exception.
            DataFileDTO dataFile = null;

            var errorStatus = ServerErrors.Where(x => x.Key == GET_FILE).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared, resuming GET_FILE");
                }
                try
                {
                    // dataFileId is sent as the dataFileGuid query value as given; it is not
                    // checked to be a GUID here, and it is merged after api-version by
                    // GetClientRequest.
                    Dictionary<string, string> qString = new Dictionary<string, string>() { { "dataFileGuid", dataFileId } };
                    var request = GetClientRequest(HttpMethod.Get, $"api/DataFile/{equipmentName}", qString);

                    string apiKey;
                    if (GetApiKey(out apiKey))
                    {
                        request.Headers.Add("x-api-key", apiKey);
                        if (httpClient == null) httpClient = client;
                        var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                        responseTask.Wait();
                        HttpResponseMessage response = responseTask.Result;
                        if (response.IsSuccessStatusCode)
                        {
                            var readTextTask = response.Content.ReadAsStringAsync();
                            readTextTask.Wait();
                            string responseText = readTextTask.Result;
                            // The whole file record is read as one string before deserializing, so
                            // large files are held in memory as text and as the DTO.
                            dataFile = JsonConvert.DeserializeObject<DataFileDTO>(responseText);
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Unauthorized?.Invoke(this, EventArgs.Empty);
                        }
                        else if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            logger.Debug($"Pausing GET_FILE until{DateTime.Now}");
                            // One 500 for any file pauses all file downloads, because the key does
                            // not include the file id.
                            ServerErrors[GET_FILE] = DateTime.Now;
                            logger.Error($"GetFile Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                        else
                        {
                            logger.Error($"GetFile Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return dataFile;
        }

        public List<StatsDTO> GetNetworkUsage(HttpClient httpClient, string equipmentName)
        {
            // Defaults to null, so a skipped or failed call returns null rather than an empty
            // list.
            List<StatsDTO> stats = null;
            var errorStatus = ServerErrors.Where(x => x.Key == GET_NETWORK_USAGE).FirstOrDefault();
            if (errorStatus.Key == null || errorStatus.Value.AddHours(12) < DateTime.Now)
            {
                if (!String.IsNullOrEmpty(errorStatus.Key))
                {
                    ServerErrors.Remove(errorStatus.Key);
                    logger.Debug($"Pause @{errorStatus.Key} has been cleared, resuming GET_FILE");
                }
                try
                {
                    // A null equipmentName gives a path ending in "api/networkusage/".
                    var request = GetClientRequest(HttpMethod.Get, $"api/networkusage/{equipmentName}");

                    string apiKey;
                    if (GetApiKey(out apiKey))
                    {
                        request.Headers.Add("x-api-key", apiKey);
                        if (httpClient == null) httpClient = client;
                        var responseTask = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                        responseTask.Wait();
                        HttpResponseMessage response = responseTask.Result;
                        if (response.IsSuccessStatusCode)
                        {
                            var readTextTask = response.Content.ReadAsStringAsync();
                            readTextTask.Wait();
                            string responseText = readTextTask.Result;
                            // An empty JSON array gives an empty list, which callers can tell
                            // apart from the null failure value.
                            stats = JsonConvert.DeserializeObject<List<StatsDTO>>(responseText);
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Unauthorized?.Invoke(this, EventArgs.Empty);
                        }
                        else if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            logger.Debug($"Pausing GET_NETWORK_USAGE until{DateTime.Now}");
                            // Pauses network usage requests for 12 hours under GET_NETWORK_USAGE.
                            ServerErrors[GET_NETWORK_USAGE] = DateTime.Now;
                            logger.Error($"GetNetworkUsage Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                        else
                        {
                            logger.Error($"GetNetworkUsage Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} for {equipmentName}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "An unhandled exception has occurred");
                }
            }
            return stats;
        }
    }
}
