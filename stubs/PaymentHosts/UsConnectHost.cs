// Stand-in for the USConnect stored-value API ("migrate", JSON) that the Heartland client (005
// Heartland.cs, CREDITHANDLER_HEARTLAND_USCONNECTURI) calls: GET migrate/account/{card}, POST
// migrate/purchase and POST migrate/load. It keeps a balance per card; an unknown card or a
// balance too low for the purchase is declined.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace PaymentHosts
{
    public class UsConnectHost : PaymentHost
    {
        private int nextTransactionId = 5000;

        public override string Name => "USConnect stored value";
        /// <summary>Balance per card number.</summary>
        public Dictionary<string, decimal> Balances { get; } = new Dictionary<string, decimal> { ["10000000000001"] = 20.00M };

        protected override Reply Answer(HostRequest request)
        {
            string path = request.Path.Split('?')[0].TrimStart('/');
            JsonNode body = request.Body.Length > 0 ? JsonNode.Parse(request.Body) : null;
            string card = path.StartsWith("migrate/account/") ? path.Substring("migrate/account/".Length) : (string)body?["card_number"];
            lock (Balances)
            {
                if (card == null || !Balances.TryGetValue(card, out decimal balance))
                {
                    return Declined(404, "ACCOUNT_NOT_FOUND", "Account not found");
                }
                switch (path)
                {
                    case "migrate/purchase":
                        decimal total = body["items"].AsArray().Sum(x => ((decimal)x["price"] + (decimal)x["tax"]) * (int)x["quantity"]);
                        if (total > balance)
                        {
                            return Declined(402, "INSUFFICIENT_FUNDS", "Insufficient Funds");
                        }
                        return Posted(card, Balances[card] = balance - total);
                    case "migrate/load":
                        return Posted(card, Balances[card] = balance + (decimal)body["amount"]);
                    default:
                        return request.Method == "GET" && path.StartsWith("migrate/account/")
                            ? Reply.Json(new JsonObject { ["account_Id"] = "A" + card, ["available_balance"] = balance, ["current_balance"] = balance, ["points_balance"] = 0, ["active"] = true }.ToJsonString())
                            : Reply.NotFound();
                }
            }
        }

        private Reply Posted(string card, decimal balance) => Reply.Json(new JsonObject
        {
            ["transaction_id"] = (++nextTransactionId).ToString(),
            ["account_id"] = "A" + card,
            ["new_available_balance"] = balance,
            ["new_points_balance"] = 0
        }.ToJsonString());

        private static Reply Declined(int status, string code, string message) => Reply.Json(new JsonObject { ["code"] = code, ["message"] = message }.ToJsonString(), status);
    }
}
