// Stand-in for the Volante POS/CRM XML API (one URL, POST of <request apiName=...>) that the
// VolanteHeartland client (005 VolanteHeartland.cs, CREDITHANDLER_VOLANTE_URL) calls: login,
// CRM.getCustomerSummary, POSTransaction.createTableTransaction/addItemToTrans/setCustomerId and
// CRM.processAccountPayment. It keeps a house-account balance per card; an unknown card, or a
// payment above the balance when the request does not send <allowOverdraft/>, gets an error code.
using System.Collections.Generic;
using System.Xml.Linq;

namespace PaymentHosts
{
    public class VolanteHost : PaymentHost
    {
        private int next = 100;

        public override string Name => "Volante POS/CRM";
        /// <summary>House-account balance per card number (the customer id is "C" + the number).</summary>
        public Dictionary<string, decimal> Balances { get; } = new Dictionary<string, decimal> { ["VOL1001"] = 50.00M };

        protected override Reply Answer(HostRequest request)
        {
            XElement body = XElement.Parse(request.Body);
            XElement parameters = body.Element("parameters");
            string Value(string name) => (string)parameters?.Element(name)?.Attribute("value");
            lock (Balances)
            {
                switch ((string)body.Attribute("apiName"))
                {
                    case "login":
                        return Ok($"<session id=\"S{++next}\" />");
                    case "CRM.getCustomerSummary":
                        string card = Value("scanStr").Trim('%', '?');
                        return Balances.ContainsKey(card) ? Ok($"<customerId value=\"C{card}\" />") : Error("Customer not found");
                    case "POSTransaction.createTableTransaction":
                        return Ok($"<tableTransaction id=\"T{++next}\" />");
                    case "POSTransaction.addItemToTrans":
                    case "POSTransaction.setCustomerId":
                        return Ok("");
                    case "CRM.processAccountPayment":
                        string account = Value("customerId").Substring(1);
                        decimal amount = decimal.Parse(Value("amount"));
                        if (!Balances.ContainsKey(account))
                        {
                            return Error("Customer not found");
                        }
                        if (parameters.Element("allowOverdraft") == null && Balances[account] < amount)
                        {
                            return Error("Insufficient balance");
                        }
                        Balances[account] -= amount;
                        return Ok($"<accountPayment><transId value=\"P{++next}\" /></accountPayment>");
                    default:
                        return Error("Unknown API");
                }
            }
        }

        private static Reply Ok(string data) => Reply.Xml($"<response><error code=\"0\" /><data>{data}</data></response>");
        private static Reply Error(string message) => Reply.Xml($"<response><error code=\"1\" message=\"{message}\" /></response>");
    }
}
