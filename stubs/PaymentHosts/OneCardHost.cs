// Stands in for the OneCard REST API (CreditHandler.OneCard.Url) called by the OneCard client:
// operator login, transaction pre-init, and the vend-money and inquiry processes. Accounts and
// their balances live in memory, keyed by the AccountID the kiosk sends.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace PaymentHosts
{
    public class OneCardHost : PaymentHost
    {
        private readonly HashSet<string> sessions = new HashSet<string>();
        private readonly HashSet<string> transactions = new HashSet<string>();

        public Dictionary<string, decimal> Balances { get; } = new Dictionary<string, decimal> { [";627722******0001=2512?"] = 20.00M };

        public override string Name => "OneCard API";

        protected override Reply Answer(HostRequest request)
        {
            JsonObject body = JsonNode.Parse(request.Body).AsObject();
            lock (Balances)
            {
                if (request.Path == "/operator/login")
                {
                    // Any non-empty operator and PIN with a DevKey header log in here; the service
                    // checks them.
                    if (string.IsNullOrEmpty((string)body["OperatorID"]) || string.IsNullOrEmpty((string)body["PIN"]) || !request.Headers.ContainsKey("DevKey"))
                    {
                        return Reply.Json("{\"Result\":null,\"Message\":\"Login failed\"}", 401);
                    }
                    string session = Guid.NewGuid().ToString("N");
                    sessions.Add(session);
                    return Reply.Json(new JsonObject { ["Result"] = session }.ToJsonString());
                }
                if (!sessions.Contains((string)body["SessionID"]))
                {
                    return Reply.Json("{\"Message\":\"Invalid session\"}", 401);
                }
                if (request.Path == "/transactions/preinit")
                {
                    string id = Guid.NewGuid().ToString("N");
                    transactions.Add(id);
                    return Reply.Json(new JsonObject { ["OneCardTransID"] = id }.ToJsonString());
                }
                string account = (string)body["AccountID"];
                bool known = Balances.TryGetValue(account ?? "", out decimal balance);
                bool pass = transactions.Remove((string)body["OneCardTransID"]) && known;
                if (request.Path == "/transactions/onecard/vendmoney/process")
                {
                    decimal amount = (decimal)body["Amount"];
                    pass = pass && balance >= amount;
                    if (pass)
                    {
                        balance = Balances[account] -= amount;
                    }
                }
                else if (request.Path != "/transactions/onecard/inquiry/process")
                {
                    return Reply.NotFound();
                }
                return Reply.Json(new JsonObject
                {
                    ["Result"] = new JsonObject { ["TransactionPass"] = pass, ["BalancePlusCredit"] = balance, ["BalanceNoCredit"] = balance },
                    ["OneCardTransID"] = (string)body["OneCardTransID"], ["StandardAccountID"] = known ? account : null
                }.ToJsonString());
            }
        }
    }
}
