// Stands in for the cash-card REST API ("VeCash", CreditHandler.CashCard.Uri) called by the
// VeCashCard and Demo clients: required fields, sales and loads, account-holder lookup,
// registration, update, search, adding a card and PIN reset. Account holders live in memory,
// each with one balance shared by its cards (tokens).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace PaymentHosts
{
    public class VeCashHost : PaymentHost
    {
        public class Holder
        {
            public string Id { get; set; } = Guid.NewGuid().ToString();
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Email { get; set; }
            public string PhoneNumber { get; set; }
            public string Pin { get; set; }
            public decimal Balance { get; set; }
            public List<string> Tokens { get; } = new List<string>();
        }

        public List<Holder> Holders { get; } = new List<Holder>();

        /// <summary>Per registration field, the code the kiosk's registration screen reads: "2" required, "1" optional.</summary>
        public Dictionary<string, string> RequiredFields { get; } = new Dictionary<string, string> { ["FirstName"] = "2", ["LastName"] = "2", ["Email"] = "2", ["PhoneNumber"] = "1" };

        public VeCashHost() => AddHolder("VE0001", 20.00M);

        public override string Name => "Cash card API (VeCash)";

        public Holder AddHolder(string token, decimal balance, string pin = "1234")
        {
            var holder = new Holder { FirstName = "Pat", LastName = "Doe", Email = $"{token}@example.com", Pin = pin, Balance = balance };
            holder.Tokens.Add(token);
            lock (Holders) Holders.Add(holder);
            return holder;
        }

        protected override Reply Answer(HostRequest request)
        {
            string path = request.Path.Split('?')[0];
            var query = Regex.Matches(request.Path, @"[?&]([^=&]+)=([^&]*)").ToDictionary(x => x.Groups[1].Value, x => x.Groups[2].Value);
            JsonObject body = request.Body.Length > 0 ? JsonNode.Parse(request.Body).AsObject() : new JsonObject();
            Match holderPath = Regex.Match(path, "^/AccountHolders/([^/]+)(/accounts)?$");
            lock (Holders)
            {
                Holder ByToken(string token) => Holders.FirstOrDefault(x => x.Tokens.Contains(token));
                Holder byId = Holders.FirstOrDefault(x => x.Id == holderPath.Groups[1].Value);
                switch (request.Method)
                {
                    case "GET" when Regex.IsMatch(path, "^/Equipment/[^/]+/RequiredFields$"):
                        return Reply.Json(new JsonObject(RequiredFields.Select(x => KeyValuePair.Create(x.Key, (JsonNode)x.Value))).ToJsonString());
                    case "POST" when path == "/sales":
                        Holder account = ByToken((string)body["accountToken"]);
                        decimal amount = decimal.Parse(body["totalAmount"].ToString(), CultureInfo.InvariantCulture);
                        bool load = (string)body["saleType"] == "LOAD";
                        if (account == null || (!load && account.Balance < amount))
                        {
                            return Reply.Json($"{{\"code\":\"{(account == null ? "InvalidToken" : "InsufficientFunds")}\",\"message\":\"{(account == null ? "Invalid account token" : "Insufficient funds")}\"}}", 400);
                        }
                        account.Balance += load ? amount : -amount;
                        return Reply.Json(new JsonObject
                        {
                            ["id"] = Guid.NewGuid().ToString(), ["accountToken"] = (string)body["accountToken"], ["currentBalance"] = account.Balance, ["totalAmount"] = amount,
                            ["accountHolder"] = new JsonObject { ["Email"] = account.Email, ["PhoneNumber"] = account.PhoneNumber, ["UseEmail"] = true, ["UsePhone"] = false }
                        }.ToJsonString());
                    case "GET" when Regex.IsMatch(path, "^/Accounts/[^/]+/AccountHolder$"):
                        Holder holder = ByToken(path.Split('/')[2]);
                        return holder == null ? Reply.Json("{\"detail\":\"Account not found\"}", 404) : Details(holder);
                    case "POST" when path == "/AccountHolders":
                        if (ByToken((string)body["Token"]) != null)
                        {
                            return Reply.Json("{\"detail\":\"This card is already registered to an account\"}", 403);
                        }
                        var created = new Holder
                        {
                            FirstName = (string)body["FirstName"], LastName = (string)body["LastName"], Email = (string)body["Email"], PhoneNumber = (string)body["PhoneNumber"],
                            Pin = (string)body["Password"], Balance = (decimal)body["CurrentBalance"]
                        };
                        created.Tokens.Add((string)body["Token"]);
                        Holders.Add(created);
                        return Details(created);
                    case "GET" when path == "/AccountHolders/search":
                        Holder found = Holders.FirstOrDefault(x => (x.Email == query.GetValueOrDefault("searchString") || x.PhoneNumber == query.GetValueOrDefault("searchString")) && x.Pin == query.GetValueOrDefault("PIN"));
                        return found == null ? Reply.Json("{\"detail\":\"No account matches\"}", 404) : Details(found);
                    case "GET" when path == "/AccountHolders/createReset":
                        return Holders.Any(x => x.Email == query.GetValueOrDefault("searchString") || x.PhoneNumber == query.GetValueOrDefault("searchString"))
                            ? Reply.Json("{}") : Reply.Json("{\"detail\":\"No account matches\"}", 404);
                    case "GET" when byId != null:
                        return byId.Pin == query.GetValueOrDefault("PIN") ? Details(byId) : Reply.Json("{\"detail\":\"Wrong PIN\"}", 401);
                    case "PUT" when byId != null:
                        byId.FirstName = (string)body["FirstName"];
                        byId.LastName = (string)body["LastName"];
                        byId.Email = (string)body["Email"];
                        byId.PhoneNumber = (string)body["PhoneNumber"];
                        return Details(byId);
                    case "POST" when byId != null && holderPath.Groups[2].Success:
                        if (ByToken(query.GetValueOrDefault("token")) != null)
                        {
                            return Reply.Json("{\"detail\":\"This card is already registered to an account\"}", 403);
                        }
                        byId.Tokens.Add(query.GetValueOrDefault("token"));
                        return Details(byId);
                    default:
                        return Reply.Json("{\"detail\":\"Not found\"}", 404);
                }
            }
        }

        private static Reply Details(Holder holder) => Reply.Json(new JsonObject
        {
            ["Id"] = holder.Id, ["Token"] = holder.Tokens.First(), ["FirstName"] = holder.FirstName, ["LastName"] = holder.LastName, ["Email"] = holder.Email,
            ["PhoneNumber"] = holder.PhoneNumber, ["UseEmail"] = true, ["UsePhone"] = false, ["Active"] = true, ["CurrentBalance"] = holder.Balance,
            ["Accounts"] = new JsonArray(holder.Tokens.Select(x => (JsonNode)new JsonObject { ["Id"] = $"{holder.Id}-{x}", ["Token"] = x, ["CurrentBalance"] = holder.Balance }).ToArray())
        }.ToJsonString());
    }
}
