// Stands in for the ePort Connect SOAP service (urn:ec2.usatech.com; SOAP 1.2, which the kiosk
// sends as MTOM over HTTPS) called by the ELBENEX and MoreHeartland clients: the update check,
// card info, charges, replenishments, batch and tokens. Stored-value cards and their balances (in
// cents) live in memory; any other card is a credit card, and its charge is approved for the
// amount sent.
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace PaymentHosts
{
    public class EPortConnectHost : PaymentHost
    {
        public class Card
        {
            public long CardId { get; set; }
            public long ConsumerId { get; set; }
            public long Balance { get; set; }
            public string Token { get; set; }
        }

        private const string Ns = "http://ec2.usatech.com";
        private long nextId = 1000;

        /// <summary>Stored-value cards by the card data the kiosk sends (encrypted track hex or plain card data).</summary>
        public Dictionary<string, Card> Cards { get; } = new Dictionary<string, Card>();
        /// <summary>Amounts in cents approved by chargeEncrypted and chargePlain, in order.</summary>
        public List<long> Charges { get; } = new List<long>();

        public EPortConnectHost()
        {
            Https = true;
            AddCard("6396210000000001", 2000);
        }

        public override string Name => "ePort Connect (ELBENEX)";

        public Card AddCard(string cardData, long balance)
        {
            lock (Cards)
            {
                return Cards[cardData] = new Card { CardId = ++nextId, ConsumerId = ++nextId, Balance = balance };
            }
        }

        protected override Reply Answer(HostRequest request)
        {
            XElement call = XDocument.Parse(Regex.Match(request.Body, @"<(\w+:)?Envelope[\s\S]*</(\w+:)?Envelope>").Value).Root
                .Elements().Single(x => x.Name.LocalName == "Body").Elements().First();
            string Value(string name) => (string)call.Element(XName.Get(name, Ns));
            long Number(string name) => long.Parse(Value(name));
            string operation = call.Name.LocalName;
            lock (Cards)
            {
                Card card = Find(operation.EndsWith("Encrypted") ? Value("encryptedCardDataHex") : Value("cardData"));
                switch (operation)
                {
                    case "processUpdates":
                        return Response(operation, ("returnCode", 5), ("returnMessage", "No updates"), ("serialNumber", Value("serialNumber")));
                    case "getCardInfoEncrypted":
                    case "getCardInfoPlain":
                        return card == null
                            ? Response(operation, ("returnCode", 0), ("returnMessage", "Card not found"))
                            : Response(operation, ("attributes", ""), ("returnCode", 1), ("returnMessage", "OK"), ("balanceAmount", card.Balance), ("cardId", card.CardId), ("consumerId", card.ConsumerId));
                    case "chargeEncrypted":
                    case "chargePlain":
                        long amount = Number("amount");
                        if (card != null && card.Balance < amount)
                        {
                            return Response(operation, ("returnCode", 3), ("returnMessage", "Insufficient balance. Please replenish your MORE card"), ("cardId", card.CardId));
                        }
                        Charges.Add(amount);
                        if (card == null)
                        {
                            return Response(operation, ("attributes", ""), ("returnCode", 2), ("returnMessage", "Approved"), ("approvedAmount", amount));
                        }
                        card.Balance -= amount;
                        return Response(operation, ("attributes", "adjustedBalanceAmount=" + card.Balance), ("returnCode", 2), ("returnMessage", "Approved"),
                            ("approvedAmount", amount), ("balanceAmount", card.Balance), ("cardId", card.CardId), ("consumerId", card.ConsumerId));
                    case "replenishEncrypted":
                    case "replenishCash":
                        Card replenished = Cards.Values.FirstOrDefault(x => x.CardId == Number("replenishCardId") && x.ConsumerId == Number("replenishConsumerId"));
                        if (replenished == null)
                        {
                            return Response(operation, ("returnCode", 3), ("returnMessage", "Card not found"));
                        }
                        replenished.Balance += Number("amount");
                        return Response(operation, ("returnCode", 2), ("returnMessage", "Approved"), ("approvedAmount", Number("amount")),
                            ("balanceAmount", replenished.Balance), ("cardId", replenished.CardId), ("consumerId", replenished.ConsumerId), ("replenishBalanceAmount", replenished.Balance));
                    case "batch":
                        return Response(operation, ("returnCode", 1), ("returnMessage", "OK"));
                    case "tokenizeEncrypted":
                        card ??= AddCard(Value("encryptedCardDataHex"), 0);
                        card.Token = (card.CardId * 7919).ToString("X");
                        return Response(operation, ("returnCode", 2), ("returnMessage", "Tokenized"), ("cardId", card.CardId), ("consumerId", card.ConsumerId), ("tokenHex", card.Token));
                    case "untokenize":
                        Card tokenized = Cards.Values.FirstOrDefault(x => x.CardId == Number("cardId") && x.Token == Value("tokenHex"));
                        if (tokenized == null)
                        {
                            return Response(operation, ("returnCode", 12), ("returnMessage", "Token not found"));
                        }
                        tokenized.Token = null;
                        return Response(operation, ("returnCode", 2), ("returnMessage", "Untokenized"));
                    default:
                        return new Reply(500, "application/soap+xml", "unknown operation " + operation);
                }
            }
        }

        /// <summary>
        /// A card by its data, or by the card number of a track (";6396210000000001=2512?"), or for
        /// a token ("cardId|tokenHex") by its card id and token.
        /// </summary>
        private Card Find(string cardData)
        {
            if (cardData == null)
            {
                return null;
            }
            string[] token = cardData.Split('|');
            return token.Length == 2
                ? Cards.Values.FirstOrDefault(x => x.CardId.ToString() == token[0] && x.Token == token[1])
                : Cards.GetValueOrDefault(cardData) ?? Cards.GetValueOrDefault(Regex.Match(cardData, @"^[;%]?B?(\d+)[=^]").Groups[1].Value);
        }

        /// <summary>
        /// The reply to an operation: its fields in schema order (those of EC2Response first, then
        /// those of the derived response).
        /// </summary>
        private static Reply Response(string operation, params (string Name, object Value)[] fields)
        {
            string body = string.Concat(fields.Select(x => $"<ax:{x.Name}>{SecurityElement.Escape(x.Value.ToString())}</ax:{x.Name}>"));
            return new Reply(200, "application/soap+xml",
                "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\"><s:Body>"
                + $"<ns:{operation}Response xmlns:ns=\"{Ns}\"><ns:return xmlns:ax=\"{Ns}/xsd\">{body}</ns:return></ns:{operation}Response>"
                + "</s:Body></s:Envelope>");
        }
    }
}
