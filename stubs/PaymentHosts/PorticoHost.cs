// Stand-in for the Heartland Portico POS gateway (Hps.Exchange.PosGateway, SOAP 1.2 over HTTPS) that
// the Heartland client (005 Heartland.cs, PosGatewayInterfaceClient.DoTransaction) calls: CreditSale,
// CreditReversal, CreditAddToBatch and TestCredentials. A sale with card data is approved for its
// amount; one without is declined; a reversal or batch of an unknown gateway id is refused.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PaymentHosts
{
    public class PorticoHost : PaymentHost
    {
        private static readonly XNamespace Hps = "http://Hps.Exchange.PosGateway";
        private long nextTxnId = 1000;

        public override string Name => "Heartland Portico gateway";
        /// <summary>Approved sales: gateway transaction id → amount.</summary>
        public Dictionary<long, decimal> Sales { get; } = new Dictionary<long, decimal>();

        public PorticoHost() { Https = true; }

        protected override Reply Answer(HostRequest request)
        {
            XElement transaction = XDocument.Parse(request.Body).Descendants(Hps + "Transaction").First().Elements().First();
            string operation = transaction.Name.LocalName;
            long txnId;
            string item = null;
            int gatewayCode = 0;
            lock (Sales)
            {
                txnId = ++nextTxnId;
                switch (operation)
                {
                    case "CreditSale":
                        string track = (string)transaction.Descendants(Hps + "TrackData").FirstOrDefault();
                        if (string.IsNullOrEmpty(track))
                        {
                            item = Status("14", "INVALID CARD");
                            break;
                        }
                        Sales[txnId] = (decimal)transaction.Descendants(Hps + "Amt").First();
                        // The card type is always Visa here, for any card. The Portico gateway
                        // reports the brand of the card actually used.
                        item = Status("00", "APPROVAL", "<AuthCode>A" + txnId + "</AuthCode><CardType>Visa</CardType>");
                        break;
                    case "CreditReversal":
                    case "CreditAddToBatch":
                        bool known = Sales.ContainsKey((long?)transaction.Descendants(Hps + "GatewayTxnId").FirstOrDefault() ?? 0);
                        gatewayCode = known ? 0 : 3;
                        item = known ? Status("00", "APPROVAL") : null;
                        break;
                    // Credentials in the request are not checked here, so this always answers with
                    // gateway code 0. The Portico gateway validates them and refuses bad ones.
                    case "TestCredentials":
                        break;
                    default:
                        return Reply.NotFound();
                }
            }
            string body = $"<Transaction><{operation}>{item}</{operation}></Transaction>";
            return new Reply(200, "application/soap+xml",
                "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\"><s:Body><PosResponse xmlns=\"http://Hps.Exchange.PosGateway\"><Ver1.0>"
                + $"<Header><GatewayTxnId>{txnId}</GatewayTxnId><GatewayRspCode>{gatewayCode}</GatewayRspCode><GatewayRspMsg>{(gatewayCode == 0 ? "Success" : "Transaction not found")}</GatewayRspMsg></Header>"
                + (item == null ? "" : body) + "</Ver1.0></PosResponse></s:Body></s:Envelope>");
        }

        private static string Status(string code, string text, string more = "") => $"<RspCode>{code}</RspCode><RspText>{text}</RspText>{more}";
    }
}
