// Shared by the payment host stand-ins in this folder (not itself a stand-in): a small HTTP/1.1
// server on 127.0.0.1, HTTPS when the host's client only speaks HTTPS, that hands each request
// to the host's Answer and keeps the request bodies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace PaymentHosts
{
    public record HostRequest(string Method, string Path, IDictionary<string, string> Headers, string Body);

    public record Reply(int Status, string ContentType, string Body)
    {
        public static Reply Json(string body, int status = 200) => new Reply(status, "application/json", body);
        public static Reply Xml(string body, int status = 200) => new Reply(status, "application/xml", body);
        public static Reply NotFound() => new Reply(404, "text/plain", "not found");
    }

    public abstract class PaymentHost : IDisposable
    {
        private static X509Certificate2 certificate;
        private TcpListener listener;

        public abstract string Name { get; }
        /// <summary>Served over TLS with the certificate from <see cref="Certificate"/>.</summary>
        public bool Https { get; set; }
        public string Url { get; private set; }
        public List<string> Requests { get; } = new List<string>();

        protected abstract Reply Answer(HostRequest request);

        /// <summary>Listens on 127.0.0.1:port (a free port when 0).</summary>
        public PaymentHost Start(int port = 0)
        {
            if (Https)
            {
                _ = Certificate;
            }
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Url = $"{(Https ? "https" : "http")}://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await listener.AcceptTcpClientAsync(); } catch { return; }
                    _ = Task.Run(() => Serve(client));
                }
            });
            return this;
        }

        /// <summary>
        /// A self-signed certificate for 127.0.0.1 and localhost, kept beside the program as
        /// PaymentHosts.pfx, with its public part in <see cref="CertificateFile"/> for the machine
        /// running the kiosk to trust.
        /// </summary>
        public static string CertificateFile => Path.Combine(AppContext.BaseDirectory, "PaymentHosts.crt");

        public static X509Certificate2 Certificate
        {
            get
            {
                if (certificate == null)
                {
                    string pfx = Path.ChangeExtension(CertificateFile, ".pfx");
                    if (!File.Exists(pfx))
                    {
                        using var key = RSA.Create(2048);
                        var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                        var names = new SubjectAlternativeNameBuilder();
                        names.AddIpAddress(IPAddress.Loopback);
                        names.AddDnsName("localhost");
                        request.CertificateExtensions.Add(names.Build());
                        using var created = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(5));
                        File.WriteAllBytes(pfx, created.Export(X509ContentType.Pfx));
                        File.WriteAllText(CertificateFile, created.ExportCertificatePem());
                    }
                    certificate = X509CertificateLoader.LoadPkcs12FromFile(pfx, null);
                }
                return certificate;
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    if (Https)
                    {
                        var ssl = new SslStream(stream, false, (sender, cert, chain, errors) => true);
                        ssl.AuthenticateAsServer(new SslServerAuthenticationOptions { ServerCertificate = Certificate, ClientCertificateRequired = false });
                        stream = ssl;
                    }
                    string[] start = ReadLine(stream)?.Split(' ');
                    if (start == null)
                    {
                        return;
                    }
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    string header;
                    // Each header line is split at its first colon into a name and a value. A name
                    // sent twice keeps only its last value, whereas HTTP lets repeated fields be
                    // combined into one list.
                    while (!string.IsNullOrEmpty(header = ReadLine(stream)))
                    {
                        int colon = header.IndexOf(':');
                        headers[header.Substring(0, colon).Trim()] = header.Substring(colon + 1).Trim();
                    }
                    if (headers.TryGetValue("Expect", out string expect) && expect.Contains("100"))
                    {
                        Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                    }
                    string body = Encoding.UTF8.GetString(ReadBody(stream, headers));
                    lock (Requests) Requests.Add(body);

                    Reply reply;
                    try { reply = Answer(new HostRequest(start[0], WebUtility.UrlDecode(start[1]), headers, body)); }
                    catch (Exception ex) { reply = new Reply(500, "text/plain", ex.Message); }
                    byte[] content = Encoding.UTF8.GetBytes(reply.Body ?? "");
                    // One request a connection, so nothing is left waiting on an idle client.
                    Write(stream, $"HTTP/1.1 {reply.Status} {(HttpStatusCode)reply.Status}\r\nContent-Type: {reply.ContentType}; charset=utf-8\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n");
                    stream.Write(content);
                    stream.Flush();
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        private static byte[] ReadBody(Stream stream, Dictionary<string, string> headers)
        {
            var body = new MemoryStream();
            if (headers.TryGetValue("Transfer-Encoding", out string encoding) && encoding.Contains("chunked"))
            {
                int size;
                while ((size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16)) > 0)
                {
                    body.Write(ReadExactly(stream, size));
                    ReadLine(stream);
                }
                ReadLine(stream);
            }
            else if (headers.TryGetValue("Content-Length", out string length))
            {
                body.Write(ReadExactly(stream, int.Parse(length)));
            }
            return body.ToArray();
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            stream.ReadExactly(buffer, 0, count);
            return buffer;
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r') line.Append((char)b);
            }
            return b < 0 && line.Length == 0 ? null : line.ToString();
        }

        private static void Write(Stream stream, string text) => stream.Write(Encoding.ASCII.GetBytes(text));

        public void Dispose() => listener?.Stop();
    }
}
