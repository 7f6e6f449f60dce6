/*
 * Runs each credit handler client against in-process test hosts for the payment services it calls,
 * checking both what the host recorded and what the kiosk database kept. StartCreditHandler builds
 * the service with the chosen client and stores the hosts' URLs as settings. Submit sends one
 * transaction, waits until its row holds a final status and then stops the service. In these tests
 * a successful sale or reload leaves exactly one pending row, while declined sales leave none. The
 * MoreHeartland tests share one setup that runs an ePort Connect host and a Portico host together,
 * so they also check which host each card goes to.
 */
using DataModel;
using DataModel.Repositories;
using PaymentHosts;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.CreditHandler.HeartlandPortico;
using Service.Device;
using Service.Session;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace Kiosk.Tests
{
    public class HeartlandTests
    {
        private static (ConfigurationService, CreditHandlerService) NewServices(params (string Name, string Value)[] settings)
        {
            var repository = TestDatabase.NewRepository();
            repository.UpsertSetting(new Setting { Name = SettingNames.CREDITHANDLER_CASHCARD_PREFIX, Value = "999999" });
            foreach (var (name, value) in settings)
            {
                repository.UpsertSetting(new Setting { Name = name, Value = value });
            }
            var configuration = new ConfigurationService("KIOSK1", repository);
            configuration.LoadFromDB();
            return (configuration, new CreditHandlerService(null, configuration, repository));
        }

        /// <summary>
        /// The credit handler as the start builds it (settings from the database, then the shipped
        /// file), running the factory's client for CreditHandler.Client = client.
        /// </summary>
        private static (CreditHandlerService, IEquipmentRepository) StartCreditHandler(string client, params (string Name, string Value)[] settings)
        {
            var repository = TestDatabase.NewRepository();
            // CreditHandlerClient.Factory reads this client name below; the extra settings carry
            // each host's URL and account data.
            repository.UpsertSetting(new Setting { Name = SettingNames.CREDITHANDLER_CLIENT, Value = client });
            foreach (var (name, value) in settings)
            {
                repository.UpsertSetting(new Setting { Name = name, Value = value });
            }
            var configuration = new ConfigurationService("KIOSK1", repository);
            // Database settings are loaded before the shipped file, the order KioskGraph uses too;
            // the tests rely on the host URLs stored here being the ones the clients call.
            configuration.LoadFromDB();
            configuration.LoadFromFile("Config/Configuration.xml");
            // Only the magnetic stripe reader is registered, built with no language service, and
            // the device service is never started; swipes reach the clients through the
            // transactions instead.
            var devices = new DeviceService();
            devices.AddDevice(MagneticStripeReader.Factory(configuration, devices, null));
            var service = new CreditHandlerService(devices, configuration, repository);
            // The client is built from the loaded configuration, with a session service of its
            // own, and set before Start.
            service.SetCreditHandlerClient(CreditHandlerClient.Factory(devices, service, configuration, new SessionService(configuration)));
            service.Start();
            return (service, repository);
        }

        /// <summary>
        /// Submits as the UI does and waits until the transaction's row holds its final status
        /// (clients save it last, after the sale or reload rows).
        /// </summary>
        private static TransactionData Submit(CreditHandlerService service, IEquipmentRepository repository, TransactionData transaction)
        {
            // Every swipe goes through GetCardDataType before the submit, as in the UI; the return
            // value is dropped, so only what the call does to the swipe or the service counts.
            transaction.CardSwipes.ForEach(x => service.GetCardDataType(x));
            service.SubmitTransaction(transaction);
            // The row's Status is a string parsed back to the enum. While the row does not exist
            // yet, the null fails TryParse and the wait goes on. The pattern reads as saved being
            // SUCCESS or FAILURE.
            TestDatabase.WaitUntil(() => Enum.TryParse(repository.GetReloadTransaction(transaction.Id)?.Status, out CreditHandlerTransactionStatus saved) && saved is CreditHandlerTransactionStatus.SUCCESS or CreditHandlerTransactionStatus.FAILURE);
            // Because Submit stops the service, tests that use it need no Stop of their own.
            service.Stop();
            return transaction;
        }

        /// <summary>
        /// Two items at 2.50 make 5.00; the tests compare with GetGrandTotal rather than a fixed
        /// number, so they hold whatever the total adds to the items.
        /// </summary>
        private static Sale NewSale() => new Sale
        {
            TransactionDate = DateTime.Now,
            PaymentTypeId = PaymentTypes.CreditCard,
            SaleItems = new List<SaleItem> { new SaleItem { ProductCode = "A1", ProductName = "Water", Price = 2.50M, Quantity = 2 } }
        };

        private static TransactionData BarcodeSale(string barcode) => new TransactionData { TransactionType = TransactionType.Sale, TransactionMethod = TransactionMethod.Barcode, Barcode = barcode, Sale = NewSale() };

        /// <summary>
        /// CardSwipes is filled by a collection initializer, so the list that TransactionData
        /// already holds gets this one swipe.
        /// </summary>
        private static TransactionData SwipedSale(string track2, string masked) => new TransactionData
        {
            TransactionType = TransactionType.Sale,
            TransactionMethod = TransactionMethod.Swiped,
            Sale = NewSale(),
            CardSwipes = { new CardData { Track2 = track2, Track2Masked = masked, KeySerialNumber = "FFFF0001" } }
        };

        [Fact]
        public void Heartland_CardSale_IsApprovedByThePorticoGatewayForTheTotal()
        {
            using var hosts = new PaymentHostScope();
            var portico = hosts.Start(new PorticoHost());
            var (service, repository) = StartCreditHandler("HEARTLAND", (SettingNames.CREDITHANDLER_HEARTLAND_URI, portico.Url));

            var sale = Submit(service, repository, SwipedSale("ENCRYPTEDTRACK", ";401200******0016=2512?"));

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, sale.Status);
            // Portico.Sales is keyed by the gateway's numeric id, which the client keeps as a
            // string in TransactionId; hence the long.Parse.
            Assert.Equal(sale.GetGrandTotal(), portico.Sales[long.Parse(sale.TransactionId)]);
            // Exactly one pending sale row is kept, and it carries the same gateway id.
            Assert.Equal(sale.TransactionId, Assert.Single(repository.GetAllPendingSales()).TransactionId);
        }

        [Fact]
        public void Heartland_CardTheGatewayDeclines_Fails()
        {
            using var hosts = new PaymentHostScope();
            var portico = hosts.Start(new PorticoHost());
            var (service, repository) = StartCreditHandler("HEARTLAND", (SettingNames.CREDITHANDLER_HEARTLAND_URI, portico.Url));

            // The gateway declines the empty track: one request reaches it, no sale is recorded
            // there and no pending row is kept.
            var sale = Submit(service, repository, SwipedSale("", ";401200******0016=2512?"));

            Assert.Equal(CreditHandlerTransactionStatus.Declined, sale.Status);
            Assert.Single(portico.Requests);
            Assert.Empty(portico.Sales);
            Assert.Empty(repository.GetAllPendingSales());
        }

        [Fact]
        public void Heartland_StoredValueSale_IsChargedToTheUsConnectAccount()
        {
            using var usConnect = new UsConnectHost();
            usConnect.Start();
            var (service, repository) = StartCreditHandler("HEARTLAND", (SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI, usConnect.Url));

            var transaction = Submit(service, repository, BarcodeSale("10000000000001"));

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, transaction.Status);
            // The host account starts at 20.00, so after the sale it holds 20.00 minus the grand
            // total, and the balance the kiosk reports must equal the host's.
            Assert.Equal(20.00M - transaction.GetGrandTotal(), usConnect.Balances["10000000000001"]);
            Assert.Equal(transaction.StoredValueInfo.Balance, usConnect.Balances["10000000000001"]);
            Assert.Equal(transaction.TransactionId, Assert.Single(repository.GetAllPendingSales()).TransactionId);
        }

        [Fact]
        public void Heartland_StoredValueSaleAboveTheBalance_IsDeclined()
        {
            using var usConnect = new UsConnectHost();
            usConnect.Start();
            // The balance is lowered before the service starts; 1.00 is under the 5.00 of items,
            // so the sale is declined with InsufficientFunds set.
            usConnect.Balances["10000000000001"] = 1.00M;
            var (service, repository) = StartCreditHandler("HEARTLAND", (SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI, usConnect.Url));

            var transaction = Submit(service, repository, BarcodeSale("10000000000001"));

            Assert.Equal(CreditHandlerTransactionStatus.Declined, transaction.Status);
            Assert.True(transaction.InsufficientFunds);
            Assert.Empty(repository.GetAllPendingSales());
        }

        [Fact]
        public void Heartland_CashReload_IsAddedToTheUsConnectAccount()
        {
            using var usConnect = new UsConnectHost();
            usConnect.Start();
            var (service, repository) = StartCreditHandler("HEARTLAND", (SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI, usConnect.Url));
            // A cash reload takes no card: the amount goes to the account named by the barcode,
            // and 20.00 plus 10.00 gives the 30.00 checked on the host and on the transaction.
            var reload = new TransactionData { TransactionType = TransactionType.Reload, TransactionMethod = TransactionMethod.Cash, Barcode = "10000000000001", ReloadAmount = 10.00M };

            Submit(service, repository, reload);

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, reload.Status);
            Assert.Equal(30.00M, usConnect.Balances["10000000000001"]);
            Assert.Equal(30.00M, reload.StoredValueInfo.Balance);
            // Reloads are kept in their own pending list, apart from the sales.
            Assert.Equal(10.00M, Assert.Single(repository.GetPendingReloads()).ReloadAmount);
        }

        [Fact]
        public void Heartland_BalanceInquiry_ReadsTheUsConnectAccount()
        {
            using var usConnect = new UsConnectHost();
            usConnect.Start();
            // The inquiry reports the host's balance as it stands; no amount is charged.
            usConnect.Balances["10000000000001"] = 7.25M;
            var (service, repository) = StartCreditHandler("HEARTLAND", (SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI, usConnect.Url));

            var inquiry = Submit(service, repository, new TransactionData { TransactionType = TransactionType.InfoRequest, TransactionMethod = TransactionMethod.Barcode, Barcode = "10000000000001" });

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, inquiry.Status);
            Assert.Equal(7.25M, inquiry.StoredValueInfo.Balance);
        }

        // MoreHeartland: MORE cards on ePort Connect, credit cards on the Portico gateway.

        private const string MoreCardTrack = "7B2E00A9F1";

        /// <summary>
        /// Both hosts are started in the caller's scope and handed back through out parameters, so
        /// each test can inspect either one. The ePort URL gets "ec2" appended, and the test hosts'
        /// certificate in PEM form is stored as the token setting.
        /// </summary>
        private static (CreditHandlerService, IEquipmentRepository) StartMoreHeartland(PaymentHostScope hosts, out EPortConnectHost ePort, out PorticoHost portico)
        {
            ePort = hosts.Start(new EPortConnectHost());
            portico = hosts.Start(new PorticoHost());
            return StartCreditHandler("MOREHEARTLAND",
                (SettingNames.CREDITHANDLER_HEARTLAND_URI, portico.Url),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_URI, ePort.Url + "ec2"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME, "kiosk1"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD, "secret"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_SERIALNUMBER, "K3MT0001"),
                (SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_TOKEN, PaymentHost.Certificate.ExportCertificatePem()));
        }

        [Fact]
        public void MoreHeartland_MoreCardSale_IsChargedOnEPortConnect()
        {
            using var hosts = new PaymentHostScope();
            var (service, repository) = StartMoreHeartland(hosts, out var ePort, out var portico);
            // AddCard takes the balance in cents, so 2000 is 20.00.
            var card = ePort.AddCard(MoreCardTrack, 2000);

            var sale = Submit(service, repository, SwipedSale(MoreCardTrack, ";639621******4321=2512?"));

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, sale.Status);
            // ePort records charges in cents, so a grand total of 5.00 would show as 500. The card
            // keeps 2000 minus that charge, and dividing by 100 gives the balance the kiosk
            // reports.
            Assert.Equal(sale.GetGrandTotal() * 100, Assert.Single(ePort.Charges));
            Assert.Equal(2000 - Assert.Single(ePort.Charges), card.Balance);
            Assert.Equal(card.Balance / 100M, sale.StoredValueInfo.Balance);
            // The MORE swipe is charged on ePort only, and Portico records no sale.
            Assert.Empty(portico.Sales);
            Assert.Equal(sale.TransactionId, Assert.Single(repository.GetAllPendingSales()).TransactionId);
        }

        [Fact]
        public void MoreHeartland_MoreCardWithTooLowBalance_IsDeclined()
        {
            using var hosts = new PaymentHostScope();
            var (service, repository) = StartMoreHeartland(hosts, out var ePort, out _);
            // 100 cents is 1.00, under the 5.00 of items, so the charge is refused and no row is
            // kept.
            ePort.AddCard(MoreCardTrack, 100);

            var sale = Submit(service, repository, SwipedSale(MoreCardTrack, ";639621******4321=2512?"));

            Assert.Equal(CreditHandlerTransactionStatus.Declined, sale.Status);
            Assert.True(sale.InsufficientFunds);
            Assert.Empty(repository.GetAllPendingSales());
        }

        [Fact]
        public void MoreHeartland_CreditCardSale_IsApprovedByThePorticoGateway()
        {
            using var hosts = new PaymentHostScope();
            var (service, repository) = StartMoreHeartland(hosts, out var ePort, out var portico);

            // This track is not on the ePort host; the sale lands on Portico and ePort records no
            // charge.
            var sale = Submit(service, repository, SwipedSale("ENCRYPTEDTRACK", ";401200******0016=2512?"));

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, sale.Status);
            Assert.Equal(sale.GetGrandTotal(), portico.Sales[long.Parse(sale.TransactionId)]);
            Assert.Empty(ePort.Charges);
            Assert.Equal(sale.TransactionId, Assert.Single(repository.GetAllPendingSales()).TransactionId);
        }

        [Fact]
        public void MoreHeartland_BalanceInquiry_ReadsTheMoreCard()
        {
            using var hosts = new PaymentHostScope();
            var (service, repository) = StartMoreHeartland(hosts, out var ePort, out _);
            // 1250 cents reads back as a balance of 12.50.
            var card = ePort.AddCard(MoreCardTrack, 1250);

            var inquiry = Submit(service, repository, new TransactionData
            {
                TransactionType = TransactionType.InfoRequest,
                TransactionMethod = TransactionMethod.Swiped,
                CardSwipes = { new CardData { Track2 = MoreCardTrack, Track2Masked = ";639621******4321=2512?" } }
            });

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, inquiry.Status);
            Assert.Equal(12.50M, inquiry.StoredValueInfo.Balance);
            // The inquiry also sets AccountId to the card id and the consumerId attribute to the
            // consumer id, the same values the reload test fills in by hand.
            Assert.Equal((card.CardId.ToString(), card.ConsumerId.ToString()), (inquiry.StoredValueInfo.AccountId, inquiry.StoredValueInfo.Attributes["consumerId"]));
        }

        [Fact]
        public void MoreHeartland_CardReload_ChargesTheCreditCardThenFundsTheMoreCard()
        {
            using var hosts = new PaymentHostScope();
            var (service, repository) = StartMoreHeartland(hosts, out var ePort, out var portico);
            var card = ePort.AddCard(MoreCardTrack, 1000);
            // The account as the balance inquiry before it leaves it.
            var account = new AccountInfo { AccountId = card.CardId.ToString(), Balance = 10M };
            // The reload carries this account, while its own swipe is a credit card, not the MORE
            // card.
            account.Attributes["consumerId"] = card.ConsumerId.ToString();

            var reload = Submit(service, repository, new TransactionData
            {
                TransactionType = TransactionType.Reload,
                TransactionMethod = TransactionMethod.Swiped,
                ReloadAmount = 20M,
                StoredValueInfo = account,
                CardSwipes = { new CardData { Track2 = "ENCRYPTEDTRACK", Track2Masked = ";401200******0016=2512?" } }
            });

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, reload.Status);
            // The 20 is charged once on Portico and then added on ePort: 1000 cents plus 2000
            // gives 3000, which the kiosk reports as 30.00.
            Assert.Equal(20M, Assert.Single(portico.Sales.Values));
            Assert.Equal(3000L, card.Balance);
            Assert.Equal(30.00M, reload.StoredValueInfo.Balance);
            Assert.Equal(20M, Assert.Single(repository.GetPendingReloads()).ReloadAmount);
        }

        [Fact]
        public void VolanteHeartland_HouseAccountSale_IsPaidThroughTheVolanteChain()
        {
            using var volante = new VolanteHost();
            volante.Start();
            // The prefix setting VOL matches the start of the barcode these tests use.
            var (service, repository) = StartCreditHandler("VOLANTEHEARTLAND", (SettingNames.CREDITHANDLER_VOLANTE_URL, volante.Url), (SettingNames.CREDITHANDLER_VOLANTE_PREFIX, "VOL"));

            var transaction = Submit(service, repository, BarcodeSale("VOL1001"));

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, transaction.Status);
            // The house account starts at 50.00 on the host and is reduced by the grand total.
            Assert.Equal(50.00M - transaction.GetGrandTotal(), volante.Balances["VOL1001"]);
            Assert.Equal(transaction.TransactionId, Assert.Single(repository.GetAllPendingSales()).TransactionId);
        }

        [Fact]
        public void VolanteHeartland_SaleAboveTheBalance_IsDeclined()
        {
            using var volante = new VolanteHost();
            volante.Start();
            volante.Balances["VOL1001"] = 1.00M;
            var (service, repository) = StartCreditHandler("VOLANTEHEARTLAND", (SettingNames.CREDITHANDLER_VOLANTE_URL, volante.Url), (SettingNames.CREDITHANDLER_VOLANTE_PREFIX, "VOL"));

            var transaction = Submit(service, repository, BarcodeSale("VOL1001"));

            Assert.Equal(CreditHandlerTransactionStatus.Declined, transaction.Status);
            // A declined sale leaves the host balance untouched at 1.00.
            Assert.Equal(1.00M, volante.Balances["VOL1001"]);
            Assert.Empty(repository.GetAllPendingSales());
        }

        [Fact]
        public void OperaHeartland_RoomCharge_IsPostedToTheGuestsReservation()
        {
            using var ohip = new OhipHost();
            ohip.Start();
            var (service, repository) = StartCreditHandler("OPERAHEARTLAND", (SettingNames.CREDITHANDLER_OHIP_URL, ohip.Url), (SettingNames.CREDITHANDLER_OHIP_HOTELID, "H1"), (SettingNames.CREDITHANDLER_OHIP_TRANSACTIONCODE, "2000"));
            // Only the room and last name are set, and the type and sale are added after the
            // lookup.
            var transaction = new TransactionData { StoredValueInfo = new AccountInfo { SearchEntry = "203", LastName = "Smith" } };

            // As the checkout does: the reservation first, then the cart on the same transaction.
            ((OperaHeartland)service.Client).ReservationLookup(transaction);
            // A found reservation leaves the transaction Pending, ready to take the sale.
            Assert.Equal(CreditHandlerTransactionStatus.Pending, transaction.Status);
            transaction.TransactionType = TransactionType.Sale;
            transaction.Sale = NewSale();
            Submit(service, repository, transaction);

            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, transaction.Status);
            // The host keys charges by reservation; room 203 for Smith resolves to RSV9 there, and
            // one charge of the grand total is posted to it.
            Assert.Equal(transaction.GetGrandTotal(), Assert.Single(ohip.Charges["RSV9"]));
            Assert.Equal(transaction.TransactionId, Assert.Single(repository.GetAllPendingSales()).TransactionId);
        }

        [Fact]
        public void OperaHeartland_GuestNotInHouse_IsDeclined()
        {
            using var ohip = new OhipHost();
            ohip.Start();
            var (service, _) = StartCreditHandler("OPERAHEARTLAND", (SettingNames.CREDITHANDLER_OHIP_URL, ohip.Url), (SettingNames.CREDITHANDLER_OHIP_HOTELID, "H1"));
            var transaction = new TransactionData { StoredValueInfo = new AccountInfo { SearchEntry = "204", LastName = "Smith" } };

            ((OperaHeartland)service.Client).ReservationLookup(transaction);
            // No Submit runs here, so the service is stopped directly.
            service.Stop();

            Assert.Equal(CreditHandlerTransactionStatus.Declined, transaction.Status);
            // Room 204 has no reservation for Smith on the host, so the lookup itself declines the
            // transaction with this message.
            Assert.Equal("Reservation not found", transaction.Message);
        }
    }
}
