// Stands in for the Nayax Lynx REST API (CreditHandler.NayaxLynx.Url) called by the Nayax client:
// the token request, a card's stored-value credit and adding credit to it. Cards and their credit
// live in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace PaymentHosts
{
    public class NayaxLynxHost : PaymentHost
    {
        private readonly HashSet<string> tokens = new HashSet<string>();

        public Dictionary<string, decimal> Credits { get; } = new Dictionary<string, decimal> { ["NX0001"] = 20.00M };

        public override string Name => "Nayax Lynx API";

        protected override Reply Answer(HostRequest request)
        {
            lock (Credits)
            {
                if (request.Method == "POST" && request.Path == "/token/auth")
                {
                    JsonObject login = JsonNode.Parse(request.Body).AsObject();
                    // Any non-empty user and password get a token here; the service checks them.
                    if (string.IsNullOrEmpty((string)login["Usr"]) || string.IsNullOrEmpty((string)login["Pwd"]))
                    {
                        return Reply.Json("{\"code\":\"401\",\"message\":\"Invalid credentials\"}", 401);
                    }
                    string token = Guid.NewGuid().ToString("N");
                    tokens.Add(token);
                    return Reply.Json(new JsonObject { ["Token"] = token, ["ExpirationUTC"] = login["ExpirationUTC"]?.ToString() }.ToJsonString());
                }
                if (!request.Headers.TryGetValue("Authorization", out string bearer) || !tokens.Contains(bearer.Replace("Bearer ", "")))
                {
                    return Reply.Json("{\"code\":\"401\",\"message\":\"Invalid token\"}", 401);
                }
                Match card = Regex.Match(request.Path, @"^/cards/([^/?]+)/credit(/add\?CardCredit=([^&]+))?");
                if (!card.Success || !Credits.ContainsKey(card.Groups[1].Value))
                {
                    return Reply.Json("{\"code\":\"404\",\"message\":\"Card not found\"}", 404);
                }
                if (request.Method == "POST" && card.Groups[2].Success)
                {
                    Credits[card.Groups[1].Value] += decimal.Parse(card.Groups[3].Value, CultureInfo.InvariantCulture);
                }
                return Reply.Json(new JsonObject { ["value"] = Credits[card.Groups[1].Value] }.ToJsonString());
            }
        }
    }
}
