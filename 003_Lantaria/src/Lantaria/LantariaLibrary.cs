/*
 * Talks to an ad server over HTTP: each call builds a GET URL from the base uri, an action path
 * and an encoded query string, then sends it through one HttpClient shared by all instances and
 * created on the first GetClientRequest call. AdRequest fetches and deserializes a VAST document,
 * AdPlay and AdTracking report events without returning results, and AdMedia downloads raw bytes.
 * Every public call catches and logs exceptions, returning null where it returns a value.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Lantaria
{
    public class LantariaLibrary
    {
        private string uri;
        /// <summary>
        /// These are query keys and event values; the event names match members of
        /// TrackingEvents_typeTrackingEvent.
        /// </summary>
        public static readonly string EVENT = "event";
        public static readonly string EVENT_START = "start";
        public static readonly string EVENT_FIRST_QUARTILE = "firstQuartile";
        public static readonly string EVENT_MIDPOINT = "midpoint";
        public static readonly string EVENT_THIRD_QUARTILE = "thirdQuartile";
        public static readonly string EVENT_COMPLETE = "complete";

        public static readonly string ORGANIZATION_ID = "organization_id";
        public static readonly string AD_UNIT_ID = "ad_unit_id";
        public static readonly string AD_ID = "ad_id";
        public static readonly string AD_REQUEST = "ad_request";
        public static readonly string AD_PLAY = "ad_play";
        public static readonly string AD_TRACKING = "ad_tracking";
        public static readonly string CREATIVE_ID = "creative_id";

        private string organizationId;
        private string adUnitId;
        /// <summary>
        /// It is built once per instance for the VAST root type and reused by every AdRequest call.
        /// </summary>
        private System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(VAST));

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Because the client is static, every instance shares it; it stays null until the first
        /// GetClientRequest call, and the send methods rely on that call having run.
        /// </summary>
        private static HttpClient client;

        public LantariaLibrary(string uri, string organizationId, string adUnitId)
        {
            this.uri = uri;
            this.organizationId = organizationId;
            this.adUnitId = adUnitId;
        }

        public HttpRequestMessage GetClientRequest(HttpMethod method, string uri, string action = "", Dictionary<string, string> queryString = null)
        {
            // The first call sets process-wide ServicePointManager settings (TLS 1.2 and a 60,000
            // ms DNS refresh), then creates the client with gzip and deflate decompression.
            if (client == null)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.DnsRefreshTimeout = (int)new TimeSpan(0, 1, 0).TotalMilliseconds;
                client = new HttpClient(new HttpClientHandler
                {
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate,
                });
            }

            Dictionary<string, string> merged = new Dictionary<string, string>();
            if (queryString != null)
            {
                // The caller's pairs are copied into a new dictionary, so the URL is built from
                // the copy.
                merged = merged.Concat(queryString).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            }

            // No separator is added between uri, action and query, so uri must end where action
            // should begin; with no pairs the URL is just uri plus action, and a malformed result
            // throws UriFormatException.
            var url = new Uri(uri + action + merged.ToQueryString());

            HttpRequestMessage request = new HttpRequestMessage(method, url);
            // This sets a 60,000 ms lease on connections to this URL's service point, after which
            // they are closed once current requests finish.
            ServicePointManager.FindServicePoint(url).ConnectionLeaseTimeout = (int)new TimeSpan(0, 1, 0).TotalMilliseconds;

            return request;
        }

        public VAST AdRequest()
        {
            VAST vast = null;
            try
            {
                var request = GetClientRequest(HttpMethod.Get, uri, AD_REQUEST, new Dictionary<string, string>
                {
                    { ORGANIZATION_ID, organizationId },
                    { AD_UNIT_ID, adUnitId },
                });

                // The calling thread blocks until the whole body is buffered, then the body is
                // read as a string and deserialized as VAST.
                Task<HttpResponseMessage> response = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                response.Wait();

                HttpResponseMessage httpResponseMessage = response.Result;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    Task<string> responseString = httpResponseMessage.Content.ReadAsStringAsync();
                    responseString.Wait();

                    using (System.IO.TextReader reader = new System.IO.StringReader(responseString.Result))
                    {
                        vast = (VAST)serializer.Deserialize(reader);
                    }
                }
                else
                {
                    // A non-success status leaves vast null; the status, reason and full request
                    // URI are logged.
                    logger.Error($"AdRequest Error: Server responded with ({httpResponseMessage.StatusCode}){httpResponseMessage.ReasonPhrase} - {request.RequestUri}");
                }
            }
            catch (Exception ex)
            {
                // Network, timeout and XML errors all end here, so the caller sees only null.
                logger.Error(ex, "An unhandled exception has occurred");
            }

            return vast;
        }

        /// <summary>
        /// Because this is async void, the caller cannot await completion or observe failures, and
        /// any error is only logged.
        /// </summary>
        public async void AdPlay(string adId)
        {
            try
            {
                var request = GetClientRequest(HttpMethod.Get, uri, AD_PLAY, new Dictionary<string, string>
                {
                    { ORGANIZATION_ID, organizationId },
                    { AD_UNIT_ID, adUnitId },
                    { AD_ID, adId },
                });

                HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                if (!response.IsSuccessStatusCode)
                {
                    logger.Error($"AdPlay Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} - AD_ID: {adId}");
                }
            } catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// This follows the same pattern as AdPlay and adds creative_id and event; adEvent is sent
        /// as given, so EVENT_MIDPOINT gives event=midpoint.
        /// </summary>
        public async void AdTracking(string adId, string creativeId, string adEvent)
        {
            try
            {
                var request = GetClientRequest(HttpMethod.Get, uri, AD_TRACKING, new Dictionary<string, string>
                {
                    { ORGANIZATION_ID, organizationId },
                    { AD_UNIT_ID, adUnitId },
                    { AD_ID, adId },
                    { CREATIVE_ID, creativeId },
                    { EVENT, adEvent },
                });

                HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                if (!response.IsSuccessStatusCode)
                {
                    logger.Error($"AdTracking Error: Server responded with ({response.StatusCode}){response.ReasonPhrase} - AD_ID: {adId}");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// The full body is returned as bytes, or null on a non-success status (which is not
        /// logged) or any exception.
        /// </summary>
        public byte[] AdMedia(string videoUrl)
        {
            byte[] videoBytes = null;

            try
            {
                // This call makes sure the shared client exists before GetAsync sends to videoUrl
                // directly.
                var request = GetClientRequest(HttpMethod.Get, videoUrl);

                Task<HttpResponseMessage> response = client.GetAsync(videoUrl);
                response.Wait();

                HttpResponseMessage httpResponseMessage = response.Result;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    Task<byte[]> responseString = httpResponseMessage.Content.ReadAsByteArrayAsync();
                    responseString.Wait();

                    videoBytes = responseString.Result;
                }
            } catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }

            return videoBytes;
        }
    }
}
