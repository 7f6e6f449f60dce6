/*
 * Checks whether an HTTP endpoint answers. GetClientRequest builds a request from a base address,
 * a path and query pairs formatted by ToQueryString. Ping sends that request synchronously through
 * one static HttpClient, treats 200 or 403 as success and records exception messages per url. The
 * client and the process-wide ServicePointManager settings are created on the first
 * GetClientRequest call, which Ping makes before sending.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security.RightsManagement;
using System.Text;

namespace Ui.Kiosk
{
    public static class NetworkTester
    {
        static HttpClient client;
        /// <summary>
        /// Produces ?k1=v1&amp;k2=v2 in dictionary enumeration order, escaping keys and values. For
        /// example, {a: "1 2", b: "x"} gives ?a=1%202&amp;b=x, and an empty dictionary gives an
        /// empty string.
        /// </summary>
        public static string ToQueryString(this Dictionary<string, string> nvc)
        {
            var sb = new StringBuilder();
            var first = true;

            foreach (var kvp in nvc)
            {
                if (!first)
                {
                    sb.Append("&");
                }
                else
                {
                    sb.Append("?");
                }

                sb.AppendFormat("{0}={1}", Uri.EscapeDataString(kvp.Key), Uri.EscapeDataString(kvp.Value));

                first = false;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Blocks until the whole response is read. Any status other than 200 or 403 returns false
        /// without writing errorMessage; only exceptions add an entry.
        /// </summary>
        public static bool Ping(string url, string endUrl, Dictionary<string, string> queryString, Dictionary<string, string>errorMessage)
        {
            bool response = false;
            try
            {

                var request = GetClientRequest(HttpMethod.Get, url, endUrl, queryString);
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                // Wait wraps failures in an AggregateException, which is why the catch reads
                // InnerException for the message.
                task.Wait();
                HttpResponseMessage message = task.Result;

                if (message.StatusCode == HttpStatusCode.OK)
                {
                    response = true;
                }
                else if(message.StatusCode == HttpStatusCode.Forbidden)
                {
                    response = true;
                }
            }
            catch(Exception ex)
            {
                if (ex.InnerException?.Message != null)
                {
                    // Overwrites any earlier entry for this url, like the fallback branch.
                    // errorMessage must not be null.
                    errorMessage[url] = ex.InnerException.Message;
                }
                else
                {
                    errorMessage[url] = "An error occured";
                }

            }

            return response;
        }

        public static HttpRequestMessage GetClientRequest(HttpMethod method, string uri, string action, Dictionary<string, string> queryString)
        {
            Uri httpUrl;
            string query = String.Empty;
            if (queryString != null)
            {
                query = queryString.ToQueryString();
            }

            if (client == null)
            {
                // Set once, together with the client: TLS 1.2 and a 60,000 ms DNS refresh apply to
                // the whole process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                System.Net.ServicePointManager.DnsRefreshTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
                client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip });
            }

            httpUrl = new Uri(uri + action + query);
            HttpRequestMessage requestedMessage = new HttpRequestMessage(method, httpUrl);
            // Active connections to this endpoint are closed after 20,000 ms, so pooled
            // connections are reopened periodically.
            System.Net.ServicePointManager.FindServicePoint(httpUrl).ConnectionLeaseTimeout = (int)TimeSpan.FromSeconds(20d).TotalMilliseconds;
            return requestedMessage;
        }
    }
}
