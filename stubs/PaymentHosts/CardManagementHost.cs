// Stands in for the ELBENEX card-management SOAP service (SOAP 1.2, which the kiosk sends as MTOM
// over HTTPS) where ELBENEXCardManagerClient registers prepaid cards: getUser,
// registerAnotherCard and createUserWithMobile. Users and their cards live in memory; a card is
// registered once, and a user is known by user name and password.
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace PaymentHosts
{
    public class CardManagementHost : PaymentHost
    {
        public class User
        {
            public string Password { get; set; }
            public List<string> Cards { get; } = new List<string>();
        }

        /// <summary>Users by user name (the e-mail address or mobile number the kiosk sends).</summary>
        public Dictionary<string, User> Users { get; } = new Dictionary<string, User>();

        public CardManagementHost() => Https = true;

        public override string Name => "Card management (ELBENEX)";

        protected override Reply Answer(HostRequest request)
        {
            XElement call = XDocument.Parse(Regex.Match(request.Body, @"<(\w+:)?Envelope[\s\S]*</(\w+:)?Envelope>").Value).Root
                .Elements().Single(x => x.Name.LocalName == "Body").Elements().First();
            string Value(string name) => (string)call.Element(call.Name.Namespace + name);
            lock (Users)
            {
                User user = Users.GetValueOrDefault(Value("username") ?? "");
                bool known = user != null && user.Password == Value("password");
                bool taken = Users.Values.Any(x => x.Cards.Contains(Value("prepaidCardNum")));
                switch (call.Name.LocalName)
                {
                    case "getUser":
                        return Response(call, known ? 1 : 0, known ? "User found" : "User not found");
                    case "registerAnotherCard":
                        if (!known || taken)
                        {
                            return Response(call, 0, known ? "Card already registered" : "User not found");
                        }
                        user.Cards.Add(Value("prepaidCardNum"));
                        return Response(call, 1, "Card registered");
                    case "createUserWithMobile":
                        string name = Value("preferredCommType") == "1" ? Value("email") : Value("mobile");
                        if (string.IsNullOrEmpty(name) || Users.ContainsKey(name) || taken || Value("password") != Value("confirmPassword"))
                        {
                            return Response(call, 0, "User or card already registered");
                        }
                        Users[name] = new User { Password = Value("password") };
                        Users[name].Cards.Add(Value("prepaidCardNum"));
                        return Response(call, 1, "User created");
                    default:
                        return new Reply(500, "application/soap+xml", "unknown operation " + call.Name.LocalName);
                }
            }
        }

        /// <summary>
        /// The reply in the operation's namespace; its fields in http://ps.alvaza.com/xsd, where the
        /// client's PSResponse reads them.
        /// </summary>
        private static Reply Response(XElement call, int returnCode, string returnMessage) => new Reply(200, "application/soap+xml",
            "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\"><s:Body>"
            + $"<ns:{call.Name.LocalName}Response xmlns:ns=\"{call.Name.NamespaceName}\"><ns:return xmlns:ax=\"http://ps.alvaza.com/xsd\">"
            + $"<ax:returnCode>{returnCode}</ax:returnCode><ax:returnMessage>{SecurityElement.Escape(returnMessage)}</ax:returnMessage>"
            + $"</ns:return></ns:{call.Name.LocalName}Response></s:Body></s:Envelope>");
    }
}
