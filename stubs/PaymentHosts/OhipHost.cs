// Stand-in for the Oracle Hospitality Integration Platform (OHIP) of an OPERA hotel, which the
// OperaHeartland client (005 OperaHeartland.cs, CREDITHANDLER_OHIP_URL) calls: POST
// oauth/v1/tokens, GET rsv/v1/hotels/{hotel}/reservations?searchType=InHouse&roomId=&surname=
// and POST csh/v1/hotels/{hotel}/reservations/{id}/charges. It finds in-house guests by room and
// surname and keeps the amounts charged to each reservation; an unknown reservation is refused.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace PaymentHosts
{
    public class OhipHost : PaymentHost
    {
        public override string Name => "OPERA OHIP (hotel)";
        /// <summary>In-house guests: (room, surname) → reservation id.</summary>
        public Dictionary<(string Room, string Surname), string> Guests { get; } = new Dictionary<(string, string), string> { [("203", "Smith")] = "RSV9" };
        /// <summary>Amounts posted to each reservation.</summary>
        public Dictionary<string, List<decimal>> Charges { get; } = new Dictionary<string, List<decimal>>();

        protected override Reply Answer(HostRequest request)
        {
            if (request.Path.EndsWith("/oauth/v1/tokens"))
            {
                return Reply.Json("{\"access_token\":\"TOKEN1\",\"token_type\":\"Bearer\"}");
            }
            Match search = Regex.Match(request.Path, @"/rsv/v1/hotels/[^/]+/reservations\?searchType=InHouse&roomId=([^&]*)&surname=([^&]*)$");
            if (search.Success)
            {
                var found = new JsonArray();
                if (Guests.TryGetValue((search.Groups[1].Value, search.Groups[2].Value), out string id))
                {
                    found.Add(new JsonObject { ["reservationIdList"] = new JsonArray(new JsonObject { ["id"] = id, ["type"] = "Reservation" }) });
                }
                return Reply.Json(new JsonObject { ["reservations"] = new JsonObject { ["reservationInfo"] = found } }.ToJsonString());
            }
            Match charge = Regex.Match(request.Path, @"/csh/v1/hotels/[^/]+/reservations/([^/]+)/charges$");
            if (charge.Success && request.Method == "POST")
            {
                string reservation = charge.Groups[1].Value;
                if (!Guests.ContainsValue(reservation))
                {
                    return Reply.Json("{\"title\":\"Reservation not found\",\"status\":404}", 404);
                }
                lock (Charges)
                {
                    var amounts = JsonNode.Parse(request.Body)["criteria"]["charges"].AsArray().Select(x => (decimal)x["price"]["amount"]);
                    (Charges.TryGetValue(reservation, out var list) ? list : Charges[reservation] = new List<decimal>()).AddRange(amounts);
                }
                return new Reply(201, "application/json", "{}");
            }
            return Reply.NotFound();
        }
    }
}
