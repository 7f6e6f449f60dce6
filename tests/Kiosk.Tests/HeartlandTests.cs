using DataModel;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.CreditHandler.HeartlandPortico;
using Service.Device;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Xunit;

namespace Kiosk.Tests
{
    public class HeartlandTests
    {
        private static (ConfigurationService, CreditHandlerService) NewServices(params (string Name, string Value)[] settings)
        {
            var repository = TestDatabase.NewRepository();
            repository.UpsertSetting(new Setting { Name = SettingNames.CREDITHANDLER_CASHCARD_PREFIX, Value = "999999" });
            foreach (var (name, value) in settings)
            {
                repository.UpsertSetting(new Setting { Name = name, Value = value });
            }
            var configuration = new ConfigurationService("KIOSK1", repository);
            configuration.LoadFromDB();
            return (configuration, new CreditHandlerService(null, configuration, repository));
        }

        private static Sale NewSale() => new Sale
        {
            TransactionDate = DateTime.Now,
            PaymentTypeId = PaymentTypes.CreditCard,
            SaleItems = new List<SaleItem> { new SaleItem { ProductCode = "A1", ProductName = "Water", Price = 2.50M, Quantity = 2 } }
        };

        [Fact]
        public void CardSaleIsWrittenAsAPorticoCreditSale()
        {
            var (configuration, service) = NewServices((SettingNames.CREDITHANDLER_HEARTLAND_ENCRYPTIONVERSIONTYPE, "03"));
            var transaction = new TransactionData
            {
                TransactionType = TransactionType.Sale,
                TransactionMethod = TransactionMethod.Swiped,
                Sale = NewSale(),
                CardSwipes = { new CardData { Track2 = "ENCRYPTEDTRACK", Track2Masked = ";401200******0016=2512?", KeySerialNumber = "FFFF0001", Contactless = true } }
            };

            // No gateway is configured: the request is still built and recorded, and the sale fails.
            new Heartland(configuration, service).ProcessTransaction(transaction);

            var request = (PosRequestVer10Transaction)new XmlSerializer(typeof(PosRequestVer10Transaction)).Deserialize(new StringReader(transaction.TransactionRequest));
            Assert.Equal(ItemChoiceType1.CreditSale, request.ItemElementName);
            var block = ((PosCreditSaleReqType)request.Item).Block1;
            Assert.Equal(transaction.GetGrandTotal(), block.Amt);
            var track = (CardDataTypeTrackData)block.CardData.Item;
            Assert.Equal("ENCRYPTEDTRACK", track.Value);
            Assert.Equal(CardDataTypeTrackDataMethod.proximity, track.method);
            Assert.Equal("FFFF0001", block.CardData.EncryptionData.KSN);
            Assert.Equal(CreditHandlerTransactionStatus.FAILURE, transaction.Status);
        }

        [Fact]
        public void GatewayApprovalIsReadAsApproved()
        {
            const string approval = "<PosResponse xmlns=\"http://Hps.Exchange.PosGateway\"><Ver1.0><Header><GatewayTxnId>1234567</GatewayTxnId><GatewayRspCode>0</GatewayRspCode><GatewayRspMsg>Success</GatewayRspMsg></Header>"
                + "<Transaction><CreditSale><RspCode>00</RspCode><RspText>APPROVAL</RspText><AuthCode>12345A</AuthCode><CardType>Visa</CardType></CreditSale></Transaction></Ver1.0></PosResponse>";
            using var gateway = new LocalHost((path, body) => "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\"><s:Body>" + approval + "</s:Body></s:Envelope>", "application/soap+xml; charset=utf-8");

            // Heartland's own SOAP encoding, carried over plain HTTP to the local gateway.
            var (configuration, service) = NewServices((SettingNames.CREDITHANDLER_HEARTLAND_URI, "https://127.0.0.1/"));
            var encoding = new Heartland(configuration, service).GetClient().Endpoint.Binding.CreateBindingElements().Find<TextMessageEncodingBindingElement>();
            var client = new PosGatewayInterfaceClient(new CustomBinding(encoding, new HttpTransportBindingElement()), new EndpointAddress(gateway.Url));
            var request = new PosRequest
            {
                Ver10 = new PosRequestVer10
                {
                    Header = new PosRequestVer10Header { DeviceId = 1, ClientTxnId = "42" },
                    Transaction = new PosRequestVer10Transaction { ItemElementName = ItemChoiceType1.CreditSale, Item = new PosCreditSaleReqType { Block1 = new CreditSaleReqBlock1Type { Amt = 5.00M } } }
                }
            };

            PosResponse response = client.DoTransaction(request);

            Assert.Contains("<CreditSale><Block1><Amt>5.00</Amt>", gateway.Requests.Single());
            Assert.Equal(0, response.Ver10.Header.GatewayRspCode);
            Assert.Equal(1234567, response.Ver10.Header.GatewayTxnId);
            Assert.Equal(ItemChoiceType2.CreditSale, response.Ver10.Transaction.ItemElementName);
            Assert.Equal("00", ((AuthRspStatusType)response.Ver10.Transaction.Item).RspCode);
        }

        [Fact]
        public void RoomChargeIsPostedToTheGuestsReservation()
        {
            using var ohip = new LocalHost((path, body) =>
                path == "/oauth/v1/tokens" ? "{\"access_token\":\"TOKEN1\"}" :
                path == "/rsv/v1/hotels/H1/reservations?searchType=InHouse&roomId=203&surname=Smith" ? "{\"reservations\":{\"reservationInfo\":[{\"reservationIdList\":[{\"id\":\"RSV9\",\"type\":\"Reservation\"}]}]}}" :
                path == "/csh/v1/hotels/H1/reservations/RSV9/charges" ? "{}" : null, "application/json");
            var (configuration, service) = NewServices((SettingNames.CREDITHANDLER_OHIP_URL, ohip.Url), (SettingNames.CREDITHANDLER_OHIP_HOTELID, "H1"), (SettingNames.CREDITHANDLER_OHIP_TRANSACTIONCODE, "2000"));
            var opera = new OperaHeartland(service, new Heartland(configuration, service), configuration);
            var transaction = new TransactionData { StoredValueInfo = new AccountInfo { SearchEntry = "203", LastName = "Smith" } };

            opera.ReservationLookup(transaction);
            Assert.Equal(CreditHandlerTransactionStatus.Pending, transaction.Status);
            Assert.Equal(StoredValueTransactionType.RoomCharge, transaction.StoredValueInfo.StoredValueTransactionType);

            // The checkout then submits the cart on the same transaction.
            transaction.Sale = NewSale();
            opera.ProcessTransaction(transaction);

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, transaction.Status);
            Assert.NotEqual(StoredValueTransactionType.RoomCharge, transaction.StoredValueInfo.StoredValueTransactionType);
            string charge = ohip.Requests.Last();
            Assert.Contains("\"reservationId\":{\"id\":\"RSV9\"", charge);
            Assert.Contains("\"transactionCode\":\"2000\",\"price\":{\"amount\":" + transaction.GetGrandTotal(), charge);
        }

        [Fact]
        public void HouseAccountIsChargedThroughTheVolanteChain()
        {
            var data = new Dictionary<string, string>
            {
                ["login"] = "<session id=\"S1\" />",
                ["CRM.getCustomerSummary"] = "<customerId value=\"C7\" />",
                ["POSTransaction.createTableTransaction"] = "<tableTransaction id=\"T9\" />",
                ["CRM.processAccountPayment"] = "<accountPayment><transId value=\"P55\" /></accountPayment>"
            };
            using var volante = new LocalHost((path, body) =>
                "<response><error code=\"0\" /><data>" + data.GetValueOrDefault(Regex.Match(body, "apiName=\"([^\"]+)\"").Groups[1].Value) + "</data></response>", "application/xml");
            var (configuration, service) = NewServices((SettingNames.CREDITHANDLER_VOLANTE_URL, volante.Url), (SettingNames.CREDITHANDLER_VOLANTE_PREFIX, "VOL"));
            var transaction = new TransactionData { TransactionType = TransactionType.Credit, TransactionMethod = TransactionMethod.Barcode, Barcode = "VOL123", Sale = NewSale() };

            new VolanteHeartland(service, new Heartland(configuration, service), configuration).ProcessTransaction(transaction);

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, transaction.Status);
            Assert.Equal("P55", transaction.TransactionId);
            Assert.Equal(6, volante.Requests.Count);
            Assert.Contains("<session id=\"S1\" /><customerId value=\"C7\" /><tableTransId value=\"T9\" /><transId value=\"T9\" /><amount value=\"" + transaction.GetGrandTotal().ToString("0.00") + "\" />", volante.Requests.Last());
        }

        /// <summary>
        /// An HTTP host on 127.0.0.1 that answers each request with reply(path, body), or 404 for
        /// null, and keeps the request bodies.
        /// </summary>
        private sealed class LocalHost : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            public List<string> Requests { get; } = new List<string>();
            public string Url { get; }

            public LocalHost(Func<string, string, string> reply, string contentType)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
                listener.Prefixes.Add(Url);
                listener.Start();
                Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        var context = listener.GetContext();
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        lock (Requests) Requests.Add(body);
                        string answer = reply(context.Request.Url.PathAndQuery, body);
                        context.Response.StatusCode = answer == null ? 404 : 200;
                        context.Response.ContentType = contentType;
                        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer ?? ""));
                        context.Response.Close();
                    }
                });
            }

            public void Dispose() => listener.Close();
        }
    }
}
