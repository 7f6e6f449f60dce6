using DataModel;
using DataModel.Repositories;
using PaymentHosts;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Session;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Kiosk.Tests
{
    /// <summary>
    /// Each payment client runs its jobs through the credit handler service, built as the start
    /// builds it, against the stand-in of its host (stubs/PaymentHosts) on 127.0.0.1.
    /// </summary>
    public class PaymentHostsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own scope. Dispose
        /// stops all hosts the test started.
        /// </summary>
        private readonly PaymentHostScope hosts = new PaymentHostScope();
        /// <summary>
        /// Set only by StartKiosk and null before it runs, so Dispose uses a null-conditional call.
        /// </summary>
        private CreditHandlerService service;
        private EquipmentRepositorySqlite repository;
        private DeviceService devices;
        private ConfigurationService configuration;

        public void Dispose()
        {
            service?.Stop();
            hosts.Dispose();
        }

        /// <summary>
        /// As the start does: the repository on a fresh database, the settings read from it and
        /// then from the shipped configuration file, the devices, and the credit handler service
        /// with the factory's client, started.
        /// </summary>
        private void StartKiosk(string client, params (string Name, string Value)[] settings)
        {
            repository = TestDatabase.NewRepository();
            // The client name is appended after the caller's settings, so it is always upserted
            // last.
            foreach (var (name, value) in settings.Append((SettingNames.CREDITHANDLER_CLIENT, client)))
            {
                repository.UpsertSetting(new Setting { Name = name, Value = value });
            }
            // Database settings are loaded before the shipped file, in the same order as the
            // start.
            configuration = new ConfigurationService("KIOSK1", repository);
            configuration.LoadFromDB();
            configuration.LoadFromFile("Config/Configuration.xml");
            devices = new DeviceService();
            devices.AddDevice(MagneticStripeReader.Factory(configuration, devices, null));
            devices.AddDevice(NayaxTerminal.Factory(configuration, devices));
            service = new CreditHandlerService(devices, configuration, repository);
            // The client factory takes the service itself, so the client can only be set once the
            // service exists.
            service.SetCreditHandlerClient(CreditHandlerClient.Factory(devices, service, configuration, new SessionService(configuration)));
            service.Start();
        }

        /// <summary>Submits as the UI does and waits until the client has saved its final status.</summary>
        private TransactionData Submit(TransactionData transaction)
        {
            // Only sales carry a Sale; info requests and reloads skip pricing. The sale assertions
            // expect two items at 2.50 to total 5.00.
            if (transaction.Sale != null)
            {
                transaction.ApplyTieredPricing(configuration);
            }
            // Every swipe goes through GetCardDataType before submission, as the UI does. The
            // return value is discarded.
            transaction.CardSwipes.ForEach(x => service.GetCardDataType(x));
            service.SubmitTransaction(transaction);
            WaitForEnd(transaction);
            // The client sets the status, then saves the sale or reload and, last, the transaction.
            TestDatabase.WaitUntil(() => repository.GetTransaction(transaction.Id)?.Status == transaction.Status.ToString());
            return transaction;
        }

        private static TransactionData WaitForEnd(TransactionData transaction)
        {
            // Only SUCCESS or FAILURE count as final; any other status keeps the wait going.
            TestDatabase.WaitUntil(() => transaction.Status == CreditHandlerTransactionStatus.SUCCESS || transaction.Status == CreditHandlerTransactionStatus.FAILURE);
            return transaction;
        }

        /// <summary>
        /// Two items at 2.50 give a 5.00 total. Card tests see that as 500 cents, and stored-value
        /// tests see it as 5.00 taken from a balance.
        /// </summary>
        private static TransactionData Purchase(PaymentTypes paymentType) => new TransactionData
        {
            TransactionType = TransactionType.Sale,
            Sale = new Sale
            {
                TransactionDate = DateTime.Now,
                PaymentTypeId = paymentType,
                SaleItems = new List<SaleItem> { new SaleItem { ProductCode = "A1", ProductName = "Water", Price = 2.50M, Quantity = 2 } }
            }
        };

        /// <summary>
        /// Every swipe shares one key serial number. ePort cards are keyed by the Track2 value,
        /// while OneCard balances are keyed by the masked track.
        /// </summary>
        private static CardData Swipe(string track2, string masked) => new CardData { Track2 = track2, Track2Masked = masked, KeySerialNumber = "FFFF9876543210E00001" };

        private void AssertSaleSaved(TransactionData transaction)
        {
            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, transaction.Status);
            // The database is fresh for each test, so exactly one pending sale must exist, and it
            // must carry the client's transaction id.
            Sale saved = Assert.Single(repository.GetAllPendingSales());
            Assert.Equal(5.00M, saved.GrandTotal);
            Assert.Equal(transaction.TransactionId, saved.TransactionId);
        }

        private void AssertRefused(TransactionData transaction)
        {
            Assert.Equal(CreditHandlerTransactionStatus.FAILURE, transaction.Status);
            // A refused sale must leave no pending sale behind.
            Assert.Empty(repository.GetAllPendingSales());
        }

        // ELBENEX: ePort Connect (SOAP 1.2 MTOM over HTTPS) and the card-management service.

        private (EPortConnectHost, CardManagementHost) StartElbenex()
        {
            var ePort = hosts.Start(new EPortConnectHost());
            var cards = hosts.Start(new CardManagementHost());
            string certificate = PaymentHost.Certificate.ExportCertificatePem();
            // ePort Connect is reached under the "ec2" path, and card registration under "ps" on
            // the card-management host.
            StartKiosk("ELBENEX",
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_URI, ePort.Url + "ec2"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME, "kiosk1"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD, "secret"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_SERIALNUMBER, "K3MT0001"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_TOKEN, certificate),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDREGISTRATIONURI, cards.Url + "ps"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDREGISTRATIONWEBSITE, "the MORE card website"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDREGISTRATIONSENABLED, "true"));
            return (ePort, cards);
        }

        [Fact]
        public void Elbenex_CardSale_IsChargedForTheTotalInCents()
        {
            var (ePort, _) = StartElbenex();
            var sale = Purchase(PaymentTypes.CreditCard);
            sale.TransactionMethod = TransactionMethod.Swiped;
            sale.CardSwipes.Add(Swipe("8A3F00C1D2", ";405501******1111=2512?"));

            Submit(sale);

            AssertSaleSaved(sale);
            // A 5.00 total reaches ePort as one charge of 500 cents.
            Assert.Equal(500L, Assert.Single(ePort.Charges));
        }

        [Fact]
        public void Elbenex_MoreCardLookupThenReload_AddsToTheCardsBalance()
        {
            var (ePort, _) = StartElbenex();
            var card = ePort.AddCard("7B2E00A9F1", 1000);
            var lookup = Submit(new TransactionData { TransactionType = TransactionType.InfoRequest, TransactionMethod = TransactionMethod.Swiped, CardSwipes = { Swipe("7B2E00A9F1", ";639621******4321=2512?") } });
            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, lookup.Status);
            Assert.Equal(10.00M, lookup.StoredValueInfo.Balance);

            // The reload is paid with a different credit-card swipe. The card to credit comes from
            // the lookup's StoredValueInfo.
            var reload = Submit(new TransactionData
            {
                TransactionType = TransactionType.Reload,
                TransactionMethod = TransactionMethod.Swiped,
                ReloadAmount = 20M,
                StoredValueInfo = lookup.StoredValueInfo,
                CardSwipes = { Swipe("8A3F00C1D2", ";405501******1111=2512?") }
            });

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, reload.Status);
            Assert.Equal(30.00M, reload.StoredValueInfo.Balance);
            // 1000 cents plus the 20.00 reload (2000 cents) gives 3000.
            Assert.Equal(3000L, card.Balance);
            Assert.Equal(20M, Assert.Single(repository.GetPendingReloads()).ReloadAmount);
        }

        [Fact]
        public void Elbenex_MoreCardWithTooLowBalance_IsRefused()
        {
            var (ePort, _) = StartElbenex();
            // 100 cents is 1.00, below the 5.00 total, so the sale must fail and set
            // InsufficientFunds.
            ePort.AddCard("7B2E00A9F2", 100);
            var sale = Purchase(PaymentTypes.StoredValue);
            sale.TransactionMethod = TransactionMethod.Swiped;
            sale.CardSwipes.Add(Swipe("7B2E00A9F2", ";639621******5555=2512?"));

            Submit(sale);

            AssertRefused(sale);
            Assert.True(sale.InsufficientFunds);
        }

        [Fact]
        public void Elbenex_CardRegistration_CreatesTheUserThenAddsTheNextCard()
        {
            var (_, cards) = StartElbenex();
            // Calls the client's registration directly instead of Submit, and waits only on the
            // in-memory status. No saved row is expected.
            TransactionData Register(string cardNumber)
            {
                var registration = new TransactionData
                {
                    CardRegistration = new CardRegistration { CardNumber = cardNumber, CardSecurityCode = "123", CommunicationType = CardRegistrationCommunicationType.Email, EmailAddress = "pat@example.com", Password = "pw1", FirstName = "Pat", LastName = "Doe" }
                };
                ((ELBENEX)service.Client).MoreCardRegistation(registration);
                return WaitForEnd(registration);
            }

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, Register("6396210000001234").Status);
            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, Register("6396210000005678").Status);

            // Both registrations use the same email. The first creates the user and the second
            // adds its card, so the host keeps both cards under that user in order.
            Assert.Equal(new[] { "6396210000001234", "6396210000005678" }, cards.Users["pat@example.com"].Cards);
        }

        // VeCashCard: the cash-card API.

        private VeCashHost StartVeCash()
        {
            var veCash = hosts.Start(new VeCashHost());
            StartKiosk("VECASHCARD",
                (SettingNames.CREDITHANDLER_CASHCARD_URI, veCash.Url.TrimEnd('/')),
                (SettingNames.CREDITHANDLER_CASHCARD_PREFIX, "VE"),
                (SettingNames.STOREDVALUECARD_WEBTOKEN, "web-token"));
            return veCash;
        }

        [Fact]
        public void VeCashCard_BarcodeSale_IsPaidFromTheCashCard()
        {
            var veCash = StartVeCash();
            var holder = veCash.AddHolder("VE1001", 20M);
            var sale = Purchase(PaymentTypes.StoredValue);
            sale.TransactionMethod = TransactionMethod.Barcode;
            sale.Barcode = "VE1001";

            Submit(sale);

            AssertSaleSaved(sale);
            // 20.00 minus the 5.00 sale gives 15.00, both on the host and in the returned
            // StoredValueInfo.
            Assert.Equal(15.00M, holder.Balance);
            Assert.Equal(15.00M, sale.StoredValueInfo.Balance);
        }

        [Fact]
        public void VeCashCard_BalanceThenCashReload_AddsToTheAccount()
        {
            var veCash = StartVeCash();
            var holder = veCash.AddHolder("VE1002", 4M);
            var lookup = Submit(new TransactionData { TransactionType = TransactionType.InfoRequest, TransactionMethod = TransactionMethod.Barcode, Barcode = "VE1002" });
            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, lookup.Status);
            Assert.Equal(4M, lookup.StoredValueInfo.Balance);

            // A cash reload of 10 on a 4.00 balance must give 14, and it must be saved as a
            // pending reload paid in Cash.
            var reload = Submit(new TransactionData
            {
                TransactionType = TransactionType.Reload, TransactionMethod = TransactionMethod.Cash, TransactionDate = DateTime.Now,
                Barcode = "VE1002", StoredValueInfo = lookup.StoredValueInfo, ReloadAmount = 10M
            });

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, reload.Status);
            Assert.Equal(14M, holder.Balance);
            Assert.Equal(14M, reload.StoredValueInfo.Balance);
            Reload saved = Assert.Single(repository.GetPendingReloads());
            Assert.Equal((10M, PaymentTypes.Cash), (saved.ReloadAmount, saved.PaymentTypeId));
        }

        [Fact]
        public void VeCashCard_Registration_CreatesTheAccountOnceOnly()
        {
            var veCash = StartVeCash();
            // Builds a new transaction on each call, so the second attempt starts without the
            // first one's status.
            TransactionData Register() => new TransactionData
            {
                Barcode = "VE2002",
                StoredValueInfo = new AccountInfo { FirstName = "Pat", LastName = "Doe", Email = "pat@example.com", PhoneNumber = "5550100", PinNumber = "4321" }
            };
            var client = (VeCashCard)service.Client;

            var first = Register();
            // The statuses are asserted right after these calls return, with no wait.
            client.StoredValueVECardCreateAccount(first);
            var again = Register();
            client.StoredValueVECardCreateAccount(again);

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, first.Status);
            Assert.Equal(StoredValueTransactionType.REGISTER, first.StoredValueInfo.StoredValueTransactionType);
            Assert.Equal("pat@example.com", veCash.Holders.Single(x => x.Tokens.Contains("VE2002")).Email);
            Assert.Equal(CreditHandlerTransactionStatus.FAILURE, again.Status);
            // A second registration of the same barcode must fail, and be marked EXISTINGACCOUNT
            // instead of REGISTER.
            Assert.Equal(StoredValueTransactionType.EXISTINGACCOUNT, again.StoredValueInfo.StoredValueTransactionType);
        }

        [Fact]
        public void VeCashCard_SaleOverTheBalance_IsRefused()
        {
            var veCash = StartVeCash();
            // A 1.00 balance against the 5.00 total must be refused.
            veCash.AddHolder("VE1003", 1M);
            var sale = Purchase(PaymentTypes.StoredValue);
            sale.TransactionMethod = TransactionMethod.Barcode;
            sale.Barcode = "VE1003";

            Submit(sale);

            AssertRefused(sale);
            Assert.True(sale.InsufficientFunds);
        }

        // OneCard: the OneCard API.

        private const string OneCardTrack = ";627722******0042=2512?";

        private OneCardHost StartOneCard(decimal balance)
        {
            var oneCard = hosts.Start(new OneCardHost());
            // The balance is set before the kiosk starts, under the masked track that
            // OneCardPurchase swipes.
            oneCard.Balances[OneCardTrack] = balance;
            StartKiosk("ONECARD",
                (SettingNames.CREDITHANDLER_ONECARD_URL, oneCard.Url),
                (SettingNames.CREDITHANDLER_ONECARD_DEVKEY, "dev-key"),
                (SettingNames.CREDITHANDLER_ONECARD_OPERATORID, "kiosk1"),
                (SettingNames.CREDITHANDLER_ONECARD_PIN, "2468"),
                (SettingNames.CREDITHANDLER_ONECARD_TERMINALID, "T1"));
            return oneCard;
        }

        private static TransactionData OneCardPurchase()
        {
            var sale = Purchase(PaymentTypes.StoredValue);
            sale.TransactionMethod = TransactionMethod.Swiped;
            sale.CardSwipes.Add(Swipe("4C1D00E2B3", OneCardTrack));
            return sale;
        }

        [Fact]
        public void OneCard_Sale_IsVendedFromTheCard()
        {
            var oneCard = StartOneCard(20M);

            var sale = Submit(OneCardPurchase());

            AssertSaleSaved(sale);
            // 20.00 minus 5.00 gives 15.00.
            Assert.Equal(15.00M, oneCard.Balances[OneCardTrack]);
            Assert.Equal(15.00M, sale.StoredValueInfo.Balance);
        }

        [Fact]
        public void OneCard_Inquiry_GivesTheBalance()
        {
            StartOneCard(12.34M);

            var inquiry = Submit(new TransactionData { TransactionType = TransactionType.InfoRequest, TransactionMethod = TransactionMethod.Swiped, CardSwipes = { Swipe("4C1D00E2B3", OneCardTrack) } });

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, inquiry.Status);
            Assert.Equal(12.34M, inquiry.StoredValueInfo.Balance);
        }

        [Fact]
        public void OneCard_SaleOverTheBalance_IsRefused()
        {
            var oneCard = StartOneCard(1M);

            AssertRefused(Submit(OneCardPurchase()));
            // After a refusal the card's 1.00 balance must stay unchanged.
            Assert.Equal(1M, oneCard.Balances[OneCardTrack]);
        }

        // Nayax: the terminal for the card sale, Nayax Lynx for stored value.

        private NayaxLynxHost StartNayax()
        {
            // The card sale goes to the terminal device, not to Lynx, which handles only stored
            // value.
            var lynx = hosts.Start(new NayaxLynxHost());
            StartKiosk("NAYAX",
                (SettingNames.CREDITHANDLER_NAYAXLYNX_URL, lynx.Url),
                (SettingNames.CREDITHANDLER_NAYAXLYNX_USERNAME, "kiosk1"),
                (SettingNames.CREDITHANDLER_NAYAXLYNX_PASSWORD, "secret"),
                (SettingNames.CREDITHANDLER_NAYAXLYNX_TOKENID, "lynx-1"));
            return lynx;
        }

        [Fact]
        public void Nayax_Sale_IsApprovedByTheTerminalForTheTotal()
        {
            StartNayax();

            var sale = Submit(Purchase(PaymentTypes.CreditCard));

            AssertSaleSaved(sale);
            // The test relies on the factory returning the mock terminal in this configuration,
            // which records the amount it approved.
            Assert.Equal(5.00M, ((MockNayaxTerminal)devices.GetDevice<INayaxTerminal>()).SaleAmount);
        }

        [Fact]
        public void Nayax_BalanceThenCashReload_AddsCreditToTheCard()
        {
            var lynx = StartNayax();
            // Credits are keyed by token. The lookup passes that token with the Fingerprint
            // method.
            lynx.Credits["NX77"] = 3M;
            var lookup = Submit(new TransactionData { TransactionType = TransactionType.InfoRequest, TransactionMethod = TransactionMethod.Fingerprint, Token = "NX77" });
            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, lookup.Status);
            Assert.Equal(3M, lookup.StoredValueInfo.Balance);

            var reload = Submit(new TransactionData { TransactionType = TransactionType.Reload, TransactionMethod = TransactionMethod.Cash, TransactionDate = DateTime.Now, Token = "NX77", ReloadAmount = 10M });

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, reload.Status);
            // 3 plus the cash reload of 10 gives 13.
            Assert.Equal(13M, lynx.Credits["NX77"]);
            Assert.Equal(13M, reload.StoredValueInfo.Balance);
            Assert.Equal(10M, Assert.Single(repository.GetPendingReloads()).ReloadAmount);
        }

        [Fact]
        public void Nayax_ReloadOfAnUnknownCard_IsRefused()
        {
            StartNayax();

            // NX99 has no entry in Credits, so the reload must fail and save no pending reload.
            var reload = Submit(new TransactionData { TransactionType = TransactionType.Reload, TransactionMethod = TransactionMethod.Cash, TransactionDate = DateTime.Now, Token = "NX99", ReloadAmount = 10M });

            Assert.Equal(CreditHandlerTransactionStatus.FAILURE, reload.Status);
            Assert.Empty(repository.GetPendingReloads());
        }
    }
}
