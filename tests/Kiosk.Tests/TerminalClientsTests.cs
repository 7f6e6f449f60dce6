using System;
using System.Collections.Generic;
using System.Linq;
using DataModel;
using DataModel.Repositories;
using PaymentHosts;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using Xunit;

namespace Kiosk.Tests
{
    /// <summary>
    /// The terminal clients (Swipe, Adaria, CastlesPay) and Demo's cash cards,
    /// chosen by the factory as the start chooses them, against the mock Castles terminal the device
    /// factory gives and the payment host stand-ins.
    /// </summary>
    public class TerminalClientsTests
    {
        /// <summary>
        /// Holds what the tests inspect after a run. Disposing it stops the credit handler service
        /// that Start began, so each using block ends its own service.
        /// </summary>
        private sealed class Kiosk : IDisposable
        {
            public IEquipmentRepository Repository;
            public CreditHandlerService Service;
            public MockCastlesTerminal Terminal;

            public void Dispose() => Service.Stop();
        }

        /// <summary>
        /// Callers pass only their extra settings, such as host URLs, as name and value pairs. The
        /// CREDITHANDLER_CLIENT pair is appended to them here, so every kiosk gets the client it
        /// names.
        /// </summary>
        private static Kiosk Start(string client, params (string Name, string Value)[] settings)
        {
            var repository = TestDatabase.NewRepository();
            var configuration = ServicesTests.NewConfiguration(repository, settings.Append((SettingNames.CREDITHANDLER_CLIENT, client)).ToArray());
            IDeviceService devices = new DeviceService();
            // The service is built first, the devices are then added and started, and only after
            // StartAll is the client built from the running device service and set on the service
            // before Start.
            var service = new CreditHandlerService(devices, configuration, repository);
            devices.AddDevice(CastlesTerminal.Factory(configuration, devices));
            devices.AddDevice(MagneticStripeReader.Factory(configuration, devices, new LanguageService(Iso639languages.TWO_LETTER, repository)));
            devices.StartAll();
            service.SetCreditHandlerClient(CreditHandlerClient.Factory(devices, service, configuration, new SessionService(configuration)));
            service.Start();
            // Tests set MaxAmount and read LastSaleAmount through this cast, so the Castles
            // terminal the device service holds must be the mock.
            return new Kiosk { Repository = repository, Service = service, Terminal = (MockCastlesTerminal)devices.GetDevice<ICastlesTerminal>() };
        }

        /// <summary>
        /// Two units at the given price, so GrandTotal is price * 2. With the default 2.50 that is
        /// 5.00, the total AssertApprovedAndSaved expects when none is given.
        /// </summary>
        private static TransactionData NewSale(TransactionType type, decimal price = 2.50M) => new TransactionData
        {
            TransactionType = type,
            TransactionMethod = TransactionMethod.Swiped,
            Sale = new Sale
            {
                TransactionDate = DateTime.Now,
                PaymentTypeId = PaymentTypes.CreditCard,
                GrandTotal = price * 2,
                SaleItems = new List<SaleItem> { new SaleItem { ProductCode = "A1", ProductName = "Water", Price = price, Quantity = 2 } }
            }
        };

        private static void WaitForEnd(Kiosk kiosk, TransactionData transaction)
        {
            // Polls until the client sets a final status on the submitted object itself, before
            // the saved row is checked.
            TestDatabase.WaitUntil(() => transaction.Status == CreditHandlerTransactionStatus.SUCCESS || transaction.Status == CreditHandlerTransactionStatus.FAILURE);
            // The client sets the status, then saves the sale or reload and, last, the transaction.
            TestDatabase.WaitUntil(() => kiosk.Repository.GetTransaction(transaction.Id)?.Status == transaction.Status.ToString());
        }

        /// <summary>
        /// An approved sale must show in three places: the transaction's status, the amount the
        /// mock terminal charged, and exactly one pending sale whose total and TransactionId match
        /// the transaction.
        /// </summary>
        private static void AssertApprovedAndSaved(Kiosk kiosk, TransactionData transaction, decimal total = 5.00M)
        {
            WaitForEnd(kiosk, transaction);
            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, transaction.Status);
            Assert.Equal(total, kiosk.Terminal.LastSaleAmount);
            var sale = Assert.Single(kiosk.Repository.GetAllPendingSales());
            Assert.Equal(total, sale.GrandTotal);
            Assert.Equal(transaction.TransactionId, sale.TransactionId);
        }

        /// <summary>The amount goes to the terminal as six BCD bytes, so 246.90 is sent whole.</summary>
        [Theory]
        [InlineData("2.50")]
        [InlineData("123.45")]
        public void Swipe_SaleIsApprovedByTheTerminal_AndSaved(string price)
        {
            using var kiosk = Start("SWIPE");
            // The limit is raised above the largest case, 123.45 * 2 = 246.90, so the terminal
            // approves both data rows.
            kiosk.Terminal.MaxAmount = 500.00M;
            var transaction = NewSale(TransactionType.Sale, decimal.Parse(price));

            kiosk.Service.SubmitTransaction(transaction);

            AssertApprovedAndSaved(kiosk, transaction, decimal.Parse(price) * 2);
        }

        [Theory]
        [InlineData("2.50")]
        [InlineData("123.45")]
        public void Adaria_ReloadIsChargedAsATerminalSale_AndSaved(string price)
        {
            // The reload is built like a sale with items. The expected result is that the Adaria
            // client charges its grand total on the terminal and saves it as a pending sale.
            using var kiosk = Start("ADARIA");
            kiosk.Terminal.MaxAmount = 500.00M;
            var transaction = NewSale(TransactionType.Reload, decimal.Parse(price));

            kiosk.Service.SubmitTransaction(transaction);

            AssertApprovedAndSaved(kiosk, transaction, decimal.Parse(price) * 2);
        }

        [Fact]
        public void CastlesPay_CardSaleIsApprovedByTheTerminal_AndSaved()
        {
            // No MaxAmount is set, so this test depends on the mock's own limit admitting the 5.00
            // total.
            using var kiosk = Start("CASTLES_PAY");
            var transaction = NewSale(TransactionType.Sale);

            kiosk.Service.SubmitTransaction(transaction);

            AssertApprovedAndSaved(kiosk, transaction);
        }

        [Fact]
        public void CastlesPay_CardReload_IsChargedOnTheTerminal_ThenLoadedAtUsConnect()
        {
            using var usConnect = new UsConnectHost();
            usConnect.Start();
            using var kiosk = Start("CASTLES_PAY", (SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI, usConnect.Url));
            // The reload carries no sale items. The terminal charges ReloadAmount 5.00, and the
            // barcode names the card that the host loads.
            var reload = new TransactionData { TransactionType = TransactionType.Reload, TransactionMethod = TransactionMethod.Swiped, ReloadAmount = 5.00M, Barcode = "10000000000001" };

            kiosk.Service.SubmitTransaction(reload);

            WaitForEnd(kiosk, reload);
            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, reload.Status);
            Assert.Equal(5.00M, kiosk.Terminal.LastSaleAmount);
            Assert.Equal(25.00M, usConnect.Balances["10000000000001"]);
            Assert.Equal(25.00M, reload.StoredValueInfo.Balance);
            // The reload row links to the terminal charge: its PaymentTransactionId must equal the
            // TransactionId of reload.ReloadTransaction.
            var row = Assert.Single(kiosk.Repository.GetPendingReloads());
            Assert.Equal(5.00M, row.ReloadAmount);
            Assert.Equal(reload.ReloadTransaction.TransactionId, row.PaymentTransactionId);
        }

        [Theory]
        [InlineData("SWIPE", TransactionType.Sale)]
        [InlineData("ADARIA", TransactionType.Reload)]
        [InlineData("CASTLES_PAY", TransactionType.Sale)]
        public void SaleAboveTheTerminalLimit_IsDeclined_AndNotSaved(string client, TransactionType type)
        {
            using var kiosk = Start(client);
            // A limit of 4.00 is below the default total of 5.00 (2 x 2.50), so the terminal
            // declines for each client in the data.
            kiosk.Terminal.MaxAmount = 4.00M;
            var transaction = NewSale(type);

            kiosk.Service.SubmitTransaction(transaction);

            WaitForEnd(kiosk, transaction);
            Assert.Equal(CreditHandlerTransactionStatus.Failure, transaction.Status);
            Assert.Contains("DECLINED", transaction.TransactionResult);
            // A declined sale leaves no pending sale row.
            Assert.Empty(kiosk.Repository.GetAllPendingSales());
        }

        private static Kiosk StartDemo(VeCashHost veCash) => Start("DEMO",
            (SettingNames.CREDITHANDLER_CASHCARD_URI, veCash.Url.TrimEnd('/')),
            (SettingNames.CREDITHANDLER_CASHCARD_PREFIX, "VE"),
            (SettingNames.DEMO_STOREDVALUECARD_WEBTOKEN, "demo-token"));

        [Fact]
        public void Demo_CashCardSale_IsPaidAtTheCashCardHost_AndSaved()
        {
            using var veCash = new VeCashHost();
            veCash.Start();
            // The holder starts at 20.00, so the 5.00 sale should leave 15.00.
            var holder = veCash.AddHolder("VE1001", 20.00M);
            using var kiosk = StartDemo(veCash);
            var transaction = NewSale(TransactionType.Sale);
            // The sale is paid with a scanned cash card barcode instead of a swipe.
            transaction.TransactionMethod = TransactionMethod.Barcode;
            transaction.Barcode = "VE1001";

            kiosk.Service.SubmitTransaction(transaction);

            WaitForEnd(kiosk, transaction);
            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, transaction.Status);
            Assert.Equal(15.00M, holder.Balance);
            var sale = Assert.Single(kiosk.Repository.GetAllPendingSales());
            Assert.Equal(transaction.TransactionId, sale.TransactionId);
        }

        [Fact]
        public void Demo_CashCardSaleOverTheBalance_IsDeclinedForInsufficientFunds()
        {
            using var veCash = new VeCashHost();
            veCash.Start();
            // A balance of 1.00 is below the 5.00 total, so the sale ends Declined with
            // InsufficientFunds set.
            veCash.AddHolder("VE1003", 1.00M);
            using var kiosk = StartDemo(veCash);
            var transaction = NewSale(TransactionType.Sale);
            transaction.TransactionMethod = TransactionMethod.Barcode;
            transaction.Barcode = "VE1003";

            kiosk.Service.SubmitTransaction(transaction);

            WaitForEnd(kiosk, transaction);
            Assert.Equal(CreditHandlerTransactionStatus.Declined, transaction.Status);
            Assert.True(transaction.InsufficientFunds);
            Assert.Empty(kiosk.Repository.GetAllPendingSales());
        }

        [Fact]
        public void Demo_CashCardCashReload_IsLoadedAtTheCashCardHost()
        {
            using var veCash = new VeCashHost();
            veCash.Start();
            var holder = veCash.AddHolder("VE1002", 4.00M);
            using var kiosk = StartDemo(veCash);
            // A cash reload needs no terminal. StoredValueInfo names the card, and 10.00 is added
            // to the 4.00 balance, giving 14.00 at the host and on the transaction.
            var reload = new TransactionData
            {
                TransactionType = TransactionType.Reload, TransactionMethod = TransactionMethod.Cash, Barcode = "VE1002",
                StoredValueInfo = new AccountInfo { Barcode = "VE1002" }, ReloadAmount = 10.00M
            };

            kiosk.Service.SubmitTransaction(reload);

            WaitForEnd(kiosk, reload);
            Assert.Equal(CreditHandlerTransactionStatus.SUCCESS, reload.Status);
            Assert.Equal(14.00M, holder.Balance);
            Assert.Equal(14.00M, reload.StoredValueInfo.Balance);
            var row = Assert.Single(kiosk.Repository.GetPendingReloads());
            // Comparing a tuple checks the amount and the cash payment type in one assertion.
            Assert.Equal((10.00M, PaymentTypes.Cash), (row.ReloadAmount, row.PaymentTypeId));
        }
    }
}
