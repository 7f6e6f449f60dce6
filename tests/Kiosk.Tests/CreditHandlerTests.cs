/*
 * Drives the credit handler end to end against a fresh SQLite store. The Payments fixture writes
 * settings to the store, builds the configuration from the store and the XML file, registers the
 * card devices and starts the service. Checkout then prices a fixed two-line cart and submits it.
 * Processing runs apart from the test thread, so every outcome is awaited through
 * TestDatabase.WaitUntil, either on the statuses heard or on rows read back from the repository.
 * The cases cover a card sale, a decline, stored-value inquiry and reload, a cash-card reload paid
 * by card, offline sales and their retry limits, and the tiered-pricing arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel;
using DataModel.Repositories;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Session;
using Ui.Kiosk;
using Xunit;

namespace Kiosk.Tests
{
    public class CreditHandlerTests
    {
        /// <summary>
        /// The payment part of the kiosk as IocContainer builds it: the client is set, then the
        /// service started. The cash-card host (cards starting VE) is a closed local port.
        /// </summary>
        private sealed class Payments : IDisposable
        {
            /// <summary>
            /// Created once per fixture. Start may run more than once over this same repository,
            /// which is how a restart keeps the rows already saved.
            /// </summary>
            public EquipmentRepositorySqlite Repository = TestDatabase.NewRepository();
            public IConfigurationService Configuration;
            public IDeviceService Devices = new DeviceService();
            public SessionService Session;
            public CreditHandlerService CreditHandler;

            /// <summary>
            /// Settings are written to the store before the configuration is built, because
            /// LoadFromDB reads them just below. The cash-card URI is appended after the caller's
            /// pairs, so every fixture has it.
            /// </summary>
            public Payments(params (string Name, string Value)[] settings)
            {
                foreach (var (name, value) in settings.Append((SettingNames.CREDITHANDLER_CASHCARD_URI, "http://127.0.0.1:1")))
                {
                    Repository.UpsertSetting(new Setting { Name = name, Value = value });
                }
                Configuration = new ConfigurationService("TESTKIOSK", Repository);
                Configuration.LoadFromDB();
                Configuration.LoadFromFile("Config/Configuration.xml");
                // The devices are registered in the constructor so they exist before Start hands
                // Devices to the service and to the client factory.
                Devices.AddDevice(CastlesTerminal.Factory(Configuration, Devices));
                Devices.AddDevice(MagneticStripeReader.Factory(Configuration, Devices, null));
                Devices.AddDevice(NayaxTerminal.Factory(Configuration, Devices));
                Session = new SessionService(Configuration);
            }

            /// <summary>
            /// Each call builds a new CreditHandlerService over the same repository and
            /// configuration, so calling it again after Stop acts as a restart. It returns the
            /// fixture so a test can write new Payments().Start().
            /// </summary>
            public Payments Start()
            {
                CreditHandler = new CreditHandlerService(Devices, Configuration, Repository);
                CreditHandler.SetCreditHandlerClient(CreditHandlerClient.Factory(Devices, CreditHandler, Configuration, Session));
                CreditHandler.Start();
                return this;
            }

            /// <summary>
            /// The null check lets a fixture that was never started be disposed without calling
            /// Stop.
            /// </summary>
            public void Dispose() => CreditHandler?.Stop();
        }

        /// <summary>
        /// Two lines and three units in all: two taxed waters and one untaxed chips. The payment
        /// type is the only part that differs between callers, and the tiered-pricing theory shows
        /// it decides whether the total changes.
        /// </summary>
        private static Sale Cart(PaymentTypes paymentType) => new Sale
        {
            TransactionDate = DateTime.Now,
            PaymentTypeId = paymentType,
            SaleItems = new List<SaleItem>
            {
                new SaleItem { ProductCode = "W1", ProductName = "Water", Price = 2.50M, Quantity = 2, TaxRate1 = 0.07M },
                new SaleItem { ProductCode = "C1", ProductName = "Chips", Price = 1.00M, Quantity = 1 }
            }
        };

        /// <summary>
        /// As CheckoutActivity.Checkout: the cart becomes the sale, tiered pricing is applied, the
        /// statuses are heard through PropertyChanged and the transaction is submitted.
        /// </summary>
        private static List<CreditHandlerTransactionStatus> Checkout(Payments kiosk, TransactionData transaction)
        {
            var statuses = new List<CreditHandlerTransactionStatus>();
            // A transaction that already carries a stored-value card number pays by stored value,
            // and any other pays by credit card. The cart is built here, after any card data has
            // been set, so the choice sees it.
            transaction.Sale = Cart(string.IsNullOrEmpty(transaction.GetStoredValueCardNumber()) ? PaymentTypes.CreditCard : PaymentTypes.StoredValue);
            transaction.ApplyTieredPricing(kiosk.Configuration);
            // Subscribing before SubmitTransaction keeps the first status change from being
            // missed. The status is recorded on every property change, so the list can hold
            // repeats and entries caused by other properties.
            transaction.PropertyChanged += (s, e) => statuses.Add(transaction.Status);
            kiosk.CreditHandler.SubmitTransaction(transaction);
            return statuses;
        }

        /// <summary>
        /// Starts a transaction as a scanned barcode would, with no card swipe attached.
        /// </summary>
        private static TransactionData Barcode(string barcode) => new TransactionData { TransactionType = TransactionType.Initialize, TransactionMethod = TransactionMethod.Barcode, Barcode = barcode };

        [Fact]
        public void CardSale_EndsSuccess_AndSaleAwaitsUpload()
        {
            using var kiosk = new Payments().Start();
            var reader = (MockMagneticStripeReader)kiosk.Devices.GetDevice<IMagneticStripeReader>();
            var transaction = new TransactionData { TransactionType = TransactionType.Initialize };
            // The handler does what the kiosk does on a swipe: the card's data type is worked out
            // first, then the swipe is added and the method set, all before Checkout builds the
            // sale.
            reader.CardRead += (s, card) =>
            {
                kiosk.CreditHandler.GetCardDataType(card);
                transaction.CardSwipes.Add(card);
                transaction.TransactionMethod = TransactionMethod.Swipe;
            };
            reader.OnMagstripeScanned();

            var statuses = Checkout(kiosk, transaction);

            // Both conditions are needed. Pending alone does not show the sale row was written,
            // and a count of exactly one shows it was not saved twice.
            TestDatabase.WaitUntil(() => statuses.Contains(CreditHandlerTransactionStatus.Pending) && kiosk.Repository.GetAllPendingSales().Count == 1);
            Assert.Equal(2, kiosk.Repository.GetAllPendingSales()[0].SaleItems.Count);
            // The stored status is a string, so it is compared with the enum's name.
            TestDatabase.WaitUntil(() => kiosk.Repository.GetTransaction(transaction.Id).Status == CreditHandlerTransactionStatus.SUCCESS.ToString());
        }

        [Fact]
        public void DeclinedSale_EndsDeclined_AndNothingAwaitsUpload()
        {
            using var kiosk = new Payments().Start();

            // A stored-value card Demo does not know has no funds.
            var statuses = Checkout(kiosk, Barcode("21200012345678"));

            TestDatabase.WaitUntil(() => statuses.Contains(CreditHandlerTransactionStatus.Declined));
            // A declined payment leaves no sale for the middleware to upload.
            Assert.Empty(kiosk.Repository.GetAllPendingSales());
        }

        [Fact]
        public void StoredValue_InquiryReloadInquiry_ShowsBalanceBeforeAndAfter()
        {
            using var kiosk = new Payments().Start();
            var account = new StoredValueActivity(kiosk.Session, kiosk.Devices, kiosk.CreditHandler, null, kiosk.Configuration);
            var balances = new List<decimal>();
            // GetInfoSuccess records the balance each completed inquiry reports.
            account.GetInfoSuccess += (s, t) => balances.Add(t.StoredValueInfo.Balance);
            var storedValueCard = new CardData { Track2Masked = ";6277221234567890=2512?" };

            // The scan handler is called directly with a stored-value track, which starts the
            // first balance inquiry without going through the reader.
            account.MagneticStripeReader_MagstripeScanned(this, storedValueCard);
            TestDatabase.WaitUntil(() => balances.Count == 1);

            var reload = new StoredValueCreditReloadActivity(kiosk.Session, kiosk.Devices, kiosk.CreditHandler);
            var reloaded = false;
            reload.ReloadSuccess += (s, t) => reloaded = true;
            // The reload reuses the inquiry's transaction as the account to credit and adds 20.
            // Focus is called before the simulated swipe that pays for it by card.
            reload.BeginReload(account.Transaction, 20M);
            reload.Focus();
            ((MockMagneticStripeReader)kiosk.Devices.GetDevice<IMagneticStripeReader>()).OnMagstripeScanned();
            TestDatabase.WaitUntil(() => reloaded);

            // A new CardData with the same track is passed, so the second inquiry does not reuse
            // the object the first one handled.
            account.MagneticStripeReader_MagstripeScanned(this, new CardData { Track2Masked = storedValueCard.Track2Masked });
            TestDatabase.WaitUntil(() => balances.Count == 2);
            // The balance reads 0 before the reload and 20 after it, which shows the reload of 20
            // reached the account.
            Assert.Equal(new[] { 0M, 20M }, balances);
        }

        [Fact]
        public void CashCardReloadByCard_SavesItsCardSaleInItsOwnRow()
        {
            using var kiosk = new Payments().Start();
            var reload = new StoredValueCreditReloadActivity(kiosk.Session, kiosk.Devices, kiosk.CreditHandler);
            reload.BeginReload(new TransactionData { Barcode = "VE0000000001", StoredValueInfo = new AccountInfo { Barcode = "VE0000000001" } }, 20M);
            reload.Focus();

            ((MockMagneticStripeReader)kiosk.Devices.GetDevice<IMagneticStripeReader>()).OnMagstripeScanned();

            // ReloadTransactionId turns non-zero once the card payment has been saved. The reload
            // and its card sale are then two rows with their own ids: the parent typed Reload and
            // the payment typed Sale.
            TestDatabase.WaitUntil(() => reload.Transaction.ReloadTransactionId != 0);
            var parent = kiosk.Repository.GetTransaction(reload.Transaction.Id);
            var payment = kiosk.Repository.GetTransaction(reload.Transaction.ReloadTransactionId);
            Assert.Equal(TransactionType.Reload.ToString(), parent.TransactionType);
            Assert.NotEqual(parent.Id, payment.Id);
            Assert.Equal(TransactionType.Sale.ToString(), payment.TransactionType);
        }

        [Fact]
        public void OfflineSale_IsSaved_FoundAsOffline_AndRetriedAfterRestart()
        {
            using var kiosk = new Payments((SettingNames.CREDITHANDLER_OFFLINESALES, "true"), (SettingNames.CREDITHANDLER_OFFLINESALESDEFAULTBALANCE, "50")).Start();
            var transaction = Barcode("VE0000000001");

            Checkout(kiosk, transaction);
            // The first attempt cannot reach the cash-card host, so the wait ends once the stored
            // row shows one attempt.
            TestDatabase.WaitUntil(() => kiosk.Repository.GetTransaction(transaction.Id)?.NumberOfAttempts == 1);
            // The processing screen times out: the sale goes offline as the view model sends it.
            Assert.True(kiosk.CreditHandler.CanRunOffline(transaction));
            Assert.True(kiosk.CreditHandler.PurchaseOffline(transaction));
            transaction.Offline = true;
            // Stopping leaves the offline sale saved, and GetOfflineSales must return exactly it.
            // A new Start then picks it up and tries again, which raises the attempt count to 2.
            kiosk.CreditHandler.Stop();

            Assert.Equal(transaction.Id, Assert.Single(kiosk.Repository.GetOfflineSales()).Id);
            kiosk.Start();
            TestDatabase.WaitUntil(() => kiosk.Repository.GetTransaction(transaction.Id).NumberOfAttempts == 2);
        }

        [Theory]
        [InlineData(40, 0)]
        [InlineData(0, 4)]
        public void OfflineSale_PastMaxLifetimeOrAttempts_FailsWithoutRetry(int daysOld, int attempts)
        {
            // This fixture is not started yet. The transaction is saved straight to the store
            // first, so the service finds it when it starts.
            using var kiosk = new Payments((SettingNames.CREDITHANDLER_OFFLINESALES, "true"), (SettingNames.CREDITHANDLER_MAXNUMBEROFATTEMPTS, "3"));
            var transaction = Barcode("VE0000000001");
            transaction.Sale = Cart(PaymentTypes.StoredValue);
            // One data row makes the sale 40 days old with no attempts; the other makes it current
            // with 4 attempts against a maximum of 3.
            transaction.TransactionDate = DateTime.Now.AddDays(-daysOld);
            transaction.NumberOfAttempts = attempts;
            transaction.Status = CreditHandlerTransactionStatus.SUBMITTED;
            // A separate CreditHandlerService is used only for SaveToDB; the id it returns is the
            // row the started service later loads.
            int id = new CreditHandlerService(kiosk.Devices, kiosk.Configuration, kiosk.Repository).SaveToDB(transaction);

            kiosk.Start();

            TestDatabase.WaitUntil(() => kiosk.Repository.GetTransaction(id).Status == CreditHandlerTransactionStatus.FAILURE.ToString());
            // The attempt count is unchanged, so the row was failed without another try.
            Assert.Equal(attempts, kiosk.Repository.GetTransaction(id).NumberOfAttempts);
        }

        [Fact]
        public void StoredRowWithoutItsSaleAndCardData_IsNotLoadedHalfFilled()
        {
            // A stored Sale row with a status but with no sale or card data.
            var row = new DataModel.Transaction { TransactionType = TransactionType.Sale.ToString(), Status = TransactionStatus.SUBMITTED.ToString() };

            // LoadFromData drops such a row rather than returning a transaction with those parts
            // empty.
            Assert.Empty(new List<DataModel.Transaction> { row }.LoadFromData());
        }

        [Theory]
        [InlineData("CASH_ONLY", PaymentTypes.CreditCard, "FIXED", "0.10", "6.04")]
        [InlineData("CASHLESS_ONLY", PaymentTypes.Cash, "FIXED", "0.10", "6.66")]
        [InlineData("CASHLESS_ONLY", PaymentTypes.Cash, "PERCENT", "4", "6.60")]
        public void TieredPricing_ChangesTheTotalOfTheOtherPayment(string tieredPricingType, PaymentTypes paymentType, string feeType, string fee, string total)
        {
            using var kiosk = new Payments((SettingNames.TIEREDPRICING_TIEREDPRICINGTYPE, tieredPricingType), (SettingNames.TIEREDPRICING_TIEREDPRICINGFEETYPE, feeType), (SettingNames.TIEREDPRICING_TIEREDPRICINGFEE, fee));
            var transaction = new TransactionData { TransactionType = TransactionType.Initialize, Sale = Cart(paymentType) };

            // 2 × 2.50 taxed at 7 % and 1 × 1.00 give 6.35; 0.10 a unit comes off or on (4 % is
            // 0.10 and 0.04), and the tax is rounded once on the sum.
            transaction.ApplyTieredPricing(kiosk.Configuration);

            // The card pays less under CASH_ONLY and cash pays more under CASHLESS_ONLY. At FIXED
            // 0.10 for the card, 2 × 2.40 + 0.90 is 5.70, and tax of 0.336 rounds to 0.34, giving
            // 6.04. At FIXED 0.10 for cash, 2 × 2.60 + 1.10 is 6.30, and 0.364 rounds to 0.36,
            // giving 6.66. At 4 % for cash, 2 × 2.60 + 1.04 is 6.24, plus 0.36, giving 6.60.
            Assert.Equal(decimal.Parse(total, System.Globalization.CultureInfo.InvariantCulture), transaction.Sale.GrandTotal);
        }
    }
}
