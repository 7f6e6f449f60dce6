/*
 * Tests the Lantaria ad request against an HttpListener on loopback that replies with a VAST
 * document only when ad_unit_id is "unit1" and with 404 otherwise. One test covers both cases. It
 * checks the path and query the client sent, the ad and media file deserialized from the reply,
 * and that a non-success reply gives null instead of a VAST object.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Lantaria;
using Xunit;

namespace Kiosk.Tests
{
    public class LantariaTests
    {
        private const string VastDoc =
            "<VAST version=\"2.0\"><Ad id=\"42\"><InLine><AdSystem>Test</AdSystem><AdTitle>Snack</AdTitle><Creatives>" +
            "<Creative id=\"7\"><Linear><Duration>00:00:15</Duration><MediaFiles>" +
            "<MediaFile delivery=\"progressive\" type=\"video/mp4\">http://127.0.0.1/ad.mp4</MediaFile>" +
            "</MediaFiles></Linear></Creative></Creatives></InLine></Ad></VAST>";

        [Fact]
        public void AdRequest_DeserializesVast_AndGivesNullOnErrorStatus()
        {
            // Binding a TcpListener to port 0 makes the system pick a free port. Its number is
            // read and the listener stopped, so the HttpListener prefix can name that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string uri = $"http://127.0.0.1:{port}/";

            using var listener = new HttpListener();
            listener.Prefixes.Add(uri);
            listener.Start();
            string query = null;
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var ctx = await listener.GetContextAsync();
                    bool known = ctx.Request.QueryString["ad_unit_id"] == "unit1";
                    if (known) query = ctx.Request.Url.PathAndQuery;
                    ctx.Response.StatusCode = known ? 200 : 404;
                    byte[] body = Encoding.UTF8.GetBytes(known ? VastDoc : "not found");
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            });

            VAST vast = new LantariaLibrary(uri, "org1", "unit1").AdRequest();

            Assert.Equal("/ad_request?organization_id=org1&ad_unit_id=unit1", query);
            var ad = Assert.Single(vast.Ad);
            Assert.Equal("42", ad.id);
            var media = ad.InLine.Creatives[0].Linear.MediaFiles[0];
            Assert.Equal(VASTADInLineCreativeLinearMediaFileDelivery.progressive, media.delivery);
            Assert.Equal("http://127.0.0.1/ad.mp4", media.Value);

            // The same server answers "nope" with 404 and a plain-text body, and the client must
            // turn that into null.
            Assert.Null(new LantariaLibrary(uri, "org1", "nope").AdRequest());
        }
    }
}
