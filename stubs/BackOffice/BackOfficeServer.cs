// Stand-in for the back-office "middleware" web API that the kiosk's MiddlewareClient
// (007_ServiceMiddleware) talks to. It serves a catalogue from catalogue.json, answers
// provisioning and heartbeats (with a command typed on the console or queued in Commands),
// and keeps in memory what the kiosk posts, readable at GET /stub/received.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace BackOffice
{
    public class BackOfficeServer : IDisposable
    {
        private readonly JObject catalogue;
        private readonly HttpListener listener = new HttpListener();

        /// <summary>What the kiosk sent, by kind: provision, heartbeat, sales, reloads, cash, metadata, messages, events.</summary>
        public Dictionary<string, List<JToken>> Received { get; } = new Dictionary<string, List<JToken>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Commands handed out, one per heartbeat: HardReboot, SoftReboot, DataSync, ResetTerminal.</summary>
        public ConcurrentQueue<string> Commands { get; } = new ConcurrentQueue<string>();
        /// <summary>Kinds of post (e.g. "events") answered with 400, as a back office that refuses them.</summary>
        public HashSet<string> Refused { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public string ApiKey => (string)catalogue["provision"]["apiKey"];

        public BackOfficeServer()
        {
            catalogue = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalogue.json")));
        }

        /// <summary>Listens on 127.0.0.1:port (a free port when 0) and returns the base address.</summary>
        public string Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(Serve);
            return $"http://127.0.0.1:{port}/";
        }

        public List<JToken> Get(string kind)
        {
            lock (Received)
            {
                return Received.TryGetValue(kind, out var list) ? list.ToList() : new List<JToken>();
            }
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch { return; }
                try { Handle(context); }
                catch (Exception ex) { Reply(context, 500, ex.Message); }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            // Path: api/{action}[/{name}]; the query holds api-version and the action's arguments.
            var parts = request.Url.AbsolutePath.Trim('/').Split('/');
            string action = parts.Length > 1 ? parts[1].ToLowerInvariant() : "";
            string name = parts.Length > 2 ? Uri.UnescapeDataString(parts[2]) : null;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            Console.WriteLine($"{DateTime.Now:T} {request.HttpMethod} {request.Url.PathAndQuery}");

            if (parts[0] == "stub")
            {
                if (request.HttpMethod == "POST" && action == "command") { Commands.Enqueue(body.Trim()); Reply(context, 200, "queued"); }
                else lock (Received) Reply(context, 200, JsonConvert.SerializeObject(Received, Formatting.Indented));
                return;
            }
            if (parts[0] != "api") { Reply(context, 404, ""); return; }
            if (action == "provision")
            {
                Keep("provision", JToken.Parse(body));
                Reply(context, 200, catalogue["provision"].ToString());
                return;
            }
            if (action == "ping") { Reply(context, 200, "PONG"); return; }
            if (request.Headers["x-api-key"] != ApiKey) { Reply(context, 401, ""); return; }

            if (request.HttpMethod == "POST")
            {
                string kind = action == "metadataupdate" ? "metadata" : action;
                if (Refused.Contains(kind)) { Reply(context, 400, ""); return; }
                var posted = JToken.Parse(body);
                foreach (var item in posted is JArray array ? array.ToList() : new List<JToken> { posted }) Keep(kind, item);
                // Sales, reloads and cash count as accepted only when the body reads true.
                Reply(context, 200, kind == "metadata" || kind == "messages" || kind == "events" ? "" : "true");
                return;
            }

            switch (action)
            {
                case "heartbeat":
                    Keep("heartbeat", new JObject { ["Name"] = name, ["SubcomponentIpAddress"] = request.Headers["subcomponentIpAddress"] });
                    Reply(context, 200, Commands.TryDequeue(out var command) ? new JObject { ["Command"] = command }.ToString() : "");
                    break;
                case "products": ReplyJson(context, catalogue["products"]); break;
                case "planogram": ReplyJson(context, catalogue["planogram"]); break;
                case "displayograms": ReplyJson(context, catalogue["displayograms"]); break;
                case "promotions": ReplyJson(context, catalogue["promotions"]); break;
                case "advertisements": ReplyJson(context, catalogue["advertisements"]); break;
                case "weather": ReplyJson(context, catalogue["weather"]); break;
                case "networkusage": ReplyJson(context, new JArray()); break;
                case "productimages":
                    var list = (JArray)catalogue["productImages"].DeepClone();
                    foreach (JObject image in list) image.Remove("Data");
                    ReplyJson(context, list);
                    break;
                case "productimage":
                    ReplyJson(context, catalogue["productImages"].FirstOrDefault(x =>
                        (string)x["ProductCode"] == request.QueryString["productCode"] && (string)x["ImageType"] == request.QueryString["imageType"]));
                    break;
                case "datafile":
                    ReplyJson(context, catalogue["dataFiles"].FirstOrDefault(x =>
                        string.Equals((string)x["DataFileGuid"], request.QueryString["dataFileGuid"], StringComparison.OrdinalIgnoreCase)));
                    break;
                default: Reply(context, 404, ""); break;
            }
        }

        private void Keep(string kind, JToken item)
        {
            lock (Received)
            {
                if (!Received.TryGetValue(kind, out var list)) Received[kind] = list = new List<JToken>();
                list.Add(item);
            }
        }

        private static void ReplyJson(HttpListenerContext context, JToken json)
        {
            if (json == null) Reply(context, 404, "");
            else Reply(context, 200, json.ToString(Formatting.None));
        }

        private static void Reply(HttpListenerContext context, int status, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = text.StartsWith("{") || text.StartsWith("[") ? "application/json" : "text/plain";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using var server = new BackOfficeServer();
            string address = server.Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
            Console.WriteLine($"Back-office stand-in on {address} (API key {server.ApiKey}).");
            Console.WriteLine("Type a command (HardReboot, SoftReboot, DataSync, ResetTerminal) to send it with the next heartbeat; what arrived: GET " + address + "stub/received. Ctrl+C ends.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0) server.Commands.Enqueue(line.Trim());
            }
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
