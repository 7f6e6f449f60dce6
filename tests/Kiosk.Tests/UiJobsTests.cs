using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BackOffice;
using DataModel;
using PaymentHosts;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Ui.Kiosk;
using Xunit;

namespace Kiosk.Tests
{
    /// <summary>
    /// The customer and operator jobs of the UI, each from the device event or the call its screen
    /// makes to the result, through the activities as IocContainer builds them (Demo client, mock
    /// devices, fresh database). Where a step is a screen's, the comment names the screen.
    /// </summary>
    public class UiJobsTests
    {
        /// <summary>
        /// Masked track 2 data. The Demo client approves the Visa card at checkout and declines the
        /// store card, which the stored value tests instead read as an account.
        /// </summary>
        private static CardData Visa => new CardData { Track2Masked = ";405501******1111=2512****************?" };
        private static CardData StoreCard => new CardData { Track2Masked = ";6277221234567890=2512?" };

        /// <summary>Water is scanned by its barcode; chips and candy are picked by slot at the vend keypad.</summary>
        private static KioskGraph Stocked(KioskGraph kiosk)
        {
            kiosk.Repository.UpsertProduct(new Product { Code = "W1", Name = "Water", Price = 1.25M, Category = "Drinks", Barcodes = "0123456789012" });
            kiosk.Repository.UpsertProduct(new Product { Code = "C1", Name = "Chips", Price = 1.50M, Category = "Snacks", Barcodes = "4000000000011" });
            kiosk.Repository.UpsertProduct(new Product { Code = "C2", Name = "Candy", Price = 1.00M, Category = "Snacks", Barcodes = "4000000000028" });
            kiosk.Repository.UpsertPlanogramSlot(new PlanogramSlot { SlotNum = 11, ProductCode = "C1", Par = 5, Active = true, FillDate = DateTime.Now, Created = DateTime.Now, LastUpdated = DateTime.Now });
            kiosk.Repository.UpsertPlanogramSlot(new PlanogramSlot { SlotNum = 12, ProductCode = "C2", Par = 5, Active = true, FillDate = DateTime.Now, Created = DateTime.Now, LastUpdated = DateTime.Now });
            // Products and slots are written before Start, so the started kiosk already sees them.
            return kiosk.Start();
        }

        /// <summary>The kiosk with its cash-card API at the stand-in, under the shipped Demo client or the one given.</summary>
        private static KioskGraph WithCashCards(VeCashHost veCash, string client = "DEMO") => new KioskGraph(new Dictionary<string, string>
        {
            [SettingNames.CREDITHANDLER_CLIENT] = client, [SettingNames.CREDITHANDLER_CASHCARD_URI] = veCash.Url.TrimEnd('/'),
        }).Start();

        /// <summary>A scan at the idle screen, then picks by slot at the vend keypad (VendViewModel.LookupSelection).</summary>
        private static void FillCart(KioskGraph kiosk, params int[] slots)
        {
            // Scanning the water barcode adds water to the cart, so every cart holds 1.25 before
            // any slot is picked.
            kiosk.Device<MockBarcodeScanner>().ScanBarcode("0123456789012");
            foreach (int slot in slots)
            {
                // Each slot is resolved to its product through the planogram, then added with its
                // slot number, which is what the board is later told to vend.
                var product = kiosk.Repository.GetProduct(kiosk.Repository.GetPlanogramSlot(slot, true).ProductCode);
                kiosk.Session.GetActivity<IShoppingActivity>(true).AddItem(product, string.Empty, slot);
            }
        }

        /// <summary>
        /// Decodes each key command sent to the mock board as ASCII and strips the STX and CR/LF
        /// framing, which leaves text such as "key;5".
        /// </summary>
        private static List<string> KeysSent(KioskGraph kiosk) => ((MockUcb)kiosk.Devices.GetDevice<IUcb>()).Submitted.OfType<Key>()
            .Select(x => Encoding.ASCII.GetString(x.GetCommand()).Trim('\u0002', '\r', '\n')).ToList();

        /// <summary>
        /// Reads every submitted command, not only keys, and parses its second ';' field as the
        /// slot number, so each command must carry an integer there.
        /// </summary>
        private static List<int> Vended(KioskGraph kiosk) => ((MockUcb)kiosk.Devices.GetDevice<IUcb>()).Submitted
            .Select(x => int.Parse(Encoding.ASCII.GetString(x.GetCommand()).Trim('\u0002', '\r', '\n').Split(';')[1])).ToList();

        /// <summary>Subscribes as the screen waiting for the result does, runs the step and waits for the result.</summary>
        private static TransactionData Result(Action<EventHandler<TransactionData>> subscribe, Action step)
        {
            // TrySetResult keeps only the first event, so later raises of the same event are
            // ignored.
            var result = new TaskCompletionSource<TransactionData>();
            subscribe((s, e) => result.TrySetResult(e));
            step();
            // Waits up to 15 seconds and fails with "no result" rather than blocking the run.
            Assert.True(result.Task.Wait(TimeSpan.FromSeconds(15)), "no result");
            return result.Task.Result;
        }

        /// <summary>
        /// A card swiped at the checkout screen, whose processing screen (CheckoutProcessingCreditViewModel)
        /// listens for success and failure; gives the result and whether it succeeded.
        /// </summary>
        private static (bool Success, TransactionData Transaction) PayByCard(KioskGraph kiosk, CardData card)
        {
            // Both handlers feed one completion source, so whichever event comes first decides
            // Success.
            var checkout = kiosk.Session.GetActivity<ICheckoutActivity>(true);
            var result = new TaskCompletionSource<(bool, TransactionData)>();
            checkout.CheckoutSuccess += (s, e) => result.TrySetResult((true, e));
            checkout.CheckoutFailed += (s, e) => result.TrySetResult((false, e));
            // The mock reader's manual payment stands in for the swipe, and the checkout activity
            // fetched above reacts to it.
            kiosk.Device<MockMagneticStripeReader>().ManualCreditPayment(card);
            Assert.True(result.Task.Wait(TimeSpan.FromSeconds(15)), "no result");
            return result.Task.Result;
        }

        /// <summary>What the screen shows first may be saved a moment later, on the credit handler's thread.</summary>
        [Fact]
        public void CardCheckout_VendsEachSlot_SaleWaitsForUpload_ReceiptIsQueued()
        {
            using var kiosk = Stocked(new KioskGraph());
            // The cart is water by scan, chips at slot 11 and candy at slot 12.
            FillCart(kiosk, 11, 12);

            var (success, sale) = PayByCard(kiosk, Visa);

            Assert.True(success);
            // Only the slot picks vend, in cart order, because the scanned water has no slot.
            Assert.Equal(new[] { 11, 12 }, Vended(kiosk));
            // The sale row and the return to idle come after the success event, on other threads,
            // so both are polled.
            TestDatabase.WaitUntil(() => kiosk.Repository.GetAllPendingSales().Count == 1 && kiosk.Idle.IsFocused);
            // 1.25 + 1.50 + 1.00 = 3.75.
            Assert.Equal(3.75M, kiosk.Repository.GetAllPendingSales().Single().GrandTotal);
            // The receipt screen (ReceiptEmailViewModel.Send) queues the receipt of the sale the success screen shows.
            Assert.True(kiosk.Repository.AddMessage(MessageTypes.Email, "pat@example.com", sale.TransactionId, "", sale.Sale, ""));
            // The queued message's Subject is the sale's TransactionId, as passed to AddMessage.
            Assert.Equal(sale.TransactionId, Assert.Single(kiosk.Repository.GetPendingMessages()).Subject);
        }

        [Fact]
        public void DeclinedCard_VendsNothing()
        {
            using var kiosk = Stocked(new KioskGraph());
            FillCart(kiosk, 11);

            // A store card the Demo host does not know has no funds.
            var (success, declined) = PayByCard(kiosk, StoreCard);

            Assert.False(success);
            // A decline for lack of funds arrives through CheckoutFailed with InsufficientFunds
            // set, and neither a vend nor a sale row follows.
            Assert.True(declined.InsufficientFunds);
            Assert.Empty(Vended(kiosk));
            Assert.Empty(kiosk.Repository.GetAllPendingSales());
        }

        [Fact]
        public void CashCheckout_VendsOnceTheBillsPayTheCart()
        {
            using var kiosk = Stocked(new KioskGraph());
            FillCart(kiosk, 11);
            // CheckoutViewModel.CashCheckout, then CashCheckoutViewModel.OK.
            var checkout = kiosk.Session.GetActivity<ICheckoutActivity>(true);
            var cash = kiosk.Session.GetActivity<ICashCheckoutActivity>(true);
            // The cash activity takes over the checkout's transaction before the checkout activity
            // is completed. EnableAcceptance then lets the bill validator credit it.
            cash.BeginTransaction(checkout.Transaction);
            kiosk.Session.Complete(checkout);
            cash.EnableAcceptance();
            var bills = kiosk.Device<MockBillValidator>();

            bills.CashPayment("1");
            // The cart is water 1.25 plus chips 1.50, so 2.75. One dollar is short of that, so
            // nothing vends yet.
            Assert.True(cash.GetAvailableCredit() < kiosk.ShoppingCart.GetShoppingCartTotal().Total);
            Assert.Empty(Vended(kiosk));
            bills.CashPayment("5");
            // After the 5 bill the credit is 6, which covers 2.75. Checkout runs as the OK button
            // would, and the test waits for CheckoutSuccess.
            var sale = Result(h => cash.CheckoutSuccess += h, cash.Checkout);

            Assert.Equal(new[] { 11 }, Vended(kiosk));
            Assert.Equal(PaymentTypes.Cash, Assert.Single(kiosk.Repository.GetAllPendingSales()).PaymentTypeId);
            // Each accepted bill is stored with its denomination, in the order the bills were
            // accepted.
            Assert.Equal(new[] { 1, 5 }, kiosk.Repository.GetBills().Select(x => x.Denomination));
        }

        [Fact]
        public void RoomCharge_ChargesTheGuestsReservation_AndAnUnknownGuestIsAskedAgain()
        {
            using var ohip = new OhipHost();
            ohip.Start();
            using var kiosk = Stocked(new KioskGraph(new Dictionary<string, string>
            {
                [SettingNames.CREDITHANDLER_CLIENT] = "OPERAHEARTLAND", [SettingNames.CREDITHANDLER_OHIP_URL] = ohip.Url,
                [SettingNames.CREDITHANDLER_OHIP_HOTELID] = "H1", [SettingNames.CREDITHANDLER_OHIP_TRANSACTIONCODE] = "2000",
            }));
            FillCart(kiosk, 11);
            var checkout = kiosk.Session.GetActivity<ICheckoutActivity>(true);
            // RoomChargeControl (opened by CheckoutViewModel.RoomCheckout), then CheckoutProcessingStoredValueViewModel.
            TransactionData Room(string room, string lastName) => new TransactionData { StoredValueInfo = new AccountInfo { SearchEntry = room, LastName = lastName } };

            // An unmatched room and last name fails, with the message the screen shows.
            var unknown = Result(h => checkout.CheckoutFailed += h, () => checkout.CheckReservation(Room("204", "Jones")));
            Assert.Equal("Reservation not found", unknown.Message);
            var charged = Result(h => checkout.CheckoutSuccess += h, () => checkout.CheckReservation(Room("203", "Smith")));

            // The matched guest is charged once for water and chips, 2.75, on reservation RSV9.
            Assert.Equal(new[] { 2.75M }, ohip.Charges["RSV9"]);
            TestDatabase.WaitUntil(() => kiosk.Repository.GetAllPendingSales().Count == 1);
            Assert.Equal(charged.TransactionId, kiosk.Repository.GetAllPendingSales().Single().TransactionId);
        }

        [Fact]
        public void StoredValue_SwipedCardIsLookedUp_AndAPromoCodeRedeemed()
        {
            using var kiosk = new KioskGraph().Start();
            var storedValue = kiosk.Session.GetActivity<IStoredValueActivity>(false);

            // A store card swiped at the idle screen.
            var account = Result(h => storedValue.GetInfoSuccess += h, () => kiosk.Device<MockMagneticStripeReader>().ManualCreditPayment(StoreCard));
            // A successful lookup carries the account in StoredValueInfo, and this card starts at
            // 0.
            Assert.Equal(0M, account.StoredValueInfo.Balance);
            // RedeemPromoCodeControl with the account the account screen shows.
            var promo = kiosk.Session.GetActivity<IStoredValueRedeemPromoActivity>(true);
            // Redeem takes the transaction the lookup left on the stored value activity, so the
            // code is applied to the same account.
            var redeemed = Result(h => promo.RedeemSuccess += h, () => promo.Redeem(storedValue.Transaction, "VEKIOSK"));

            // The promo code raises the balance from 0 to 0.87.
            Assert.Equal(0.87M, redeemed.StoredValueInfo.Balance);
        }

        [Fact]
        public void StoredValue_ScannedCardIsLookedUp_AndReloadedByCashAndByCard()
        {
            // Start's result is cast back to VeCashHost so the test can read the host's Holders.
            using var veCash = (VeCashHost)new VeCashHost().Start();
            using var kiosk = WithCashCards(veCash);
            var storedValue = kiosk.Session.GetActivity<IStoredValueActivity>(false);

            // The cash card's barcode scanned at the idle screen.
            var account = Result(h => storedValue.GetInfoSuccess += h, () => kiosk.Device<MockBarcodeScanner>().ScanBarcode("VE0001"));
            Assert.Equal(20M, account.StoredValueInfo.Balance);
            // AddCashControl: bills, then Done.
            var cash = kiosk.Session.GetActivity<IStoredValueCashReloadActivity>(true);
            // BeginReload takes the looked-up transaction. The 5 bill then credits the reload
            // before Reload submits it.
            cash.BeginReload(storedValue.Transaction);
            kiosk.Device<MockBillValidator>().CashPayment("5");
            var byCash = Result(h => cash.ReloadSuccess += h, cash.Reload);
            // 20 + 5 = 25.
            Assert.Equal(25M, byCash.StoredValueInfo.Balance);
            // AddCreditControl: an amount, then the card.
            var card = kiosk.Session.GetActivity<IStoredValueCreditReloadActivity>(true);
            // The amount of 10 is fixed before the swipe. The swipe alone starts the charge, and
            // the test waits for ReloadSuccess.
            card.BeginReload(storedValue.Transaction, 10M);
            var byCard = Result(h => card.ReloadSuccess += h, () => kiosk.Device<MockMagneticStripeReader>().ManualCreditPayment(Visa));

            // 25 + 10 = 35, and the host's holder shows the same balance.
            Assert.Equal(35M, byCard.StoredValueInfo.Balance);
            Assert.Equal(35M, veCash.Holders.Single(x => x.Tokens.Contains("VE0001")).Balance);
            // Both reloads are saved off the test thread, so they are polled. The cash reload
            // comes before the card reload, each with its own payment type.
            TestDatabase.WaitUntil(() => kiosk.Repository.GetPendingReloads().Count == 2);
            Assert.Equal(new[] { (5M, PaymentTypes.Cash), (10M, PaymentTypes.CreditCard) }, kiosk.Repository.GetPendingReloads().Select(x => (x.ReloadAmount, x.PaymentTypeId)));
        }

        [Fact]
        public void StoredValue_UnknownCardIsRegistered()
        {
            using var veCash = (VeCashHost)new VeCashHost().Start();
            using var kiosk = WithCashCards(veCash);
            var storedValue = kiosk.Session.GetActivity<IStoredValueActivity>(false);

            // An unknown card's lookup asks for registration (StoredValueManageProcessingViewModel opens NewAccountRegistrationControl).
            var unknown = Result(h => storedValue.RegistrationFailure += h, () => kiosk.Device<MockBarcodeScanner>().ScanBarcode("VE0002"));
            // NewAccountRegistrationViewModel.Register, then the processing screen's CreateAccount.
            var info = new AccountInfo { FirstName = "Sam", LastName = "Lee", Email = "sam@example.com", PhoneNumber = "5550100200", PinNumber = "123456", AccountId = unknown.Barcode, StoredValueTransactionType = StoredValueTransactionType.CreateAccount };
            var registered = Result(h => storedValue.RegistrationSuccess += h, () => storedValue.Register(info, true));

            // The registration screen requires the fields the cash-card API marks "2" (NewAccountRegistrationViewModel.LoadRequirements).
            Assert.Equal("2,2,2,1", kiosk.Configuration.GetValue(SettingNames.STOREDVALUE_REQUIRED_FIELDS));
            // The failed lookup marks the transaction as a registration.
            Assert.Equal(StoredValueTransactionType.Registration, unknown.StoredValueInfo.StoredValueTransactionType);
            Assert.Equal("VE0002", registered.StoredValueInfo.Barcode);
            Assert.Equal("sam@example.com", veCash.Holders.Single(x => x.Tokens.Contains("VE0002")).Email);
        }

        [Fact]
        public void StoredValue_DemoCardIsReloadedByCash()
        {
            using var kiosk = new KioskGraph().Start();
            var storedValue = kiosk.Session.GetActivity<IStoredValueActivity>(false);

            // A Demo stored-value card scanned at the idle screen.
            Result(h => storedValue.GetInfoSuccess += h, () => kiosk.Device<MockBarcodeScanner>().ScanBarcode("21200077770001"));
            // AddCashControl: bills, then Done.
            var cash = kiosk.Session.GetActivity<IStoredValueCashReloadActivity>(true);
            // Bills of 5 and 10 are credited before Reload, giving a single reload of 15 paid in
            // cash.
            cash.BeginReload(storedValue.Transaction);
            kiosk.Device<MockBillValidator>().CashPayment("5");
            kiosk.Device<MockBillValidator>().CashPayment("10");
            var reloaded = Result(h => cash.ReloadSuccess += h, cash.Reload);

            Assert.Equal(15M, reloaded.StoredValueInfo.Balance);
            TestDatabase.WaitUntil(() => kiosk.Repository.GetPendingReloads().Count == 1);
            Assert.Equal((15M, PaymentTypes.Cash), kiosk.Repository.GetPendingReloads().Select(x => (x.ReloadAmount, x.PaymentTypeId)).Single());
        }

        [Fact]
        public void StoredValue_CardRegistrationWizard_EndsOnItsResult()
        {
            using var veCash = (VeCashHost)new VeCashHost().Start();
            using var kiosk = WithCashCards(veCash);
            var storedValue = kiosk.Session.GetActivity<IStoredValueActivity>(true);
            // SVCConfirmationViewModel.Submit, with what the wizard's steps gathered.
            TransactionData Confirmed() => new TransactionData { CardRegistration = new CardRegistration { CardNumber = "VE0003", FirstName = "Kim", LastName = "Ray", EmailAddress = "kim@example.com", CommunicationType = CardRegistrationCommunicationType.Email, Password = "123456" } };

            // Success is reported through GetInfoSuccess, after which the host has a holder with
            // the wizard's e-mail on card VE0003.
            Result(h => storedValue.GetInfoSuccess += h, () => storedValue.RegisterMoreCard(Confirmed()));
            Assert.Equal("kim@example.com", veCash.Holders.Single(x => x.Tokens.Contains("VE0003")).Email);
            // The same card again is already registered.
            Result(h => storedValue.GetInfoFailure += h, () => storedValue.RegisterMoreCard(Confirmed()));
        }

        [Fact]
        public void StoredValue_CashCardApiRejection_IsToldApartForTheConfigurationErrorScreen()
        {
            using var veCash = (VeCashHost)new VeCashHost().Start();
            using var kiosk = WithCashCards(veCash);
            var storedValue = kiosk.Session.GetActivity<IStoredValueActivity>(false);
            // The client is cast to Demo so the test can read is400Error, which reflects the last
            // reply from the cash card API.
            var demo = (Demo)kiosk.CreditHandler.Client;
            var account = Result(h => storedValue.GetInfoSuccess += h, () => kiosk.Device<MockBarcodeScanner>().ScanBarcode("VE0001"));

            // StoredValueAccountEditPINViewModel reads the account with the PIN entered: the API answers 401 to a wrong one.
            Result(h => storedValue.GetInfoFailure += h, () => storedValue.Register(new AccountInfo { AccountHolderId = account.StoredValueInfo.AccountHolderId, PinNumber = "0000" }, false));
            // The 401 reply to the wrong PIN sets the flag, and the next successful read with the
            // right PIN clears it.
            Assert.True(demo.is400Error);
            Result(h => storedValue.GetInfoSuccess += h, () => storedValue.Register(new AccountInfo { AccountHolderId = account.StoredValueInfo.AccountHolderId, PinNumber = "1234" }, false));
            Assert.False(demo.is400Error);
        }

        [Fact]
        public void StoredValue_CashCardAccount_CarriesItsAccountId_AndAFingerprintIsRegisteredAndUnregistered()
        {
            using var veCash = (VeCashHost)new VeCashHost().Start();
            // This test uses client VECASHCARD instead of the Demo client.
            using var kiosk = WithCashCards(veCash, "VECASHCARD");
            var storedValue = kiosk.Session.GetActivity<IStoredValueActivity>(false);

            // Login with e-mail and PIN (StoredValueManageProcessingViewModel), then the card scanned.
            var loggedIn = Result(h => storedValue.GetInfoSuccess += h, () => storedValue.AccountSearch(new AccountInfo { SearchEntry = "VE0001@example.com", PinNumber = "1234", StoredValueTransactionType = StoredValueTransactionType.LOGIN }, true));
            // The card scanned after login must resolve to the same, non-empty account id that the
            // login returned.
            var account = Result(h => storedValue.GetInfoSuccess += h, () => kiosk.Device<MockBarcodeScanner>().ScanBarcode("VE0001"));
            string accountId = account.StoredValueInfo.AccountId;
            Assert.False(string.IsNullOrEmpty(accountId));
            Assert.Equal(accountId, loggedIn.StoredValueInfo.AccountId);

            // FingerprintRegistrationViewModel: the scanner's scans, then Register; the account screen's unregister.
            var fingerprint = kiosk.Session.GetActivity<IStoredValueFingerprintRegistrationActivity>(true);
            // The registration activity works on the account transaction from the lookup.
            fingerprint.SetInfoTransaction(storedValue.Transaction);
            var scans = new List<FingerprintData>();
            // Scans are collected from the scanner's event, then passed to RegisterFingerprint.
            kiosk.Device<MockFingerprintScanner>().FingerprintScanned += (s, f) => scans.Add(f);
            kiosk.Device<MockFingerprintScanner>().OnFingerprintScanned(new FingerprintData { Fmd = "FMD-VE0001" });
            // One semaphore serves both steps. FingerprintRegistrationSuccess is raised for
            // register and again for unregister, and each release ends one wait.
            var done = new SemaphoreSlim(0);
            fingerprint.FingerprintRegistrationSuccess += (s, e) => done.Release();
            fingerprint.RegisterFingerprint(scans, null);
            Assert.True(done.Wait(TimeSpan.FromSeconds(15)));
            // The stored FMD is found by the account id, and after unregistering nothing is stored
            // for it.
            Assert.Equal("FMD-VE0001", kiosk.Repository.GetAccountFingerprint(accountId).FmdData);
            fingerprint.UnregisterFingerprint();
            Assert.True(done.Wait(TimeSpan.FromSeconds(15)));
            Assert.Null(kiosk.Repository.GetAccountFingerprint(accountId));
        }

        [Fact]
        public void Operator_UcbConsole_KeysAndTheMenuToggleReachTheBoard()
        {
            using var kiosk = new KioskGraph().Start();
            // UcbConsoleControl in the operator menu: a key, then the menu switched on and off.
            var console = new UcbConsoleViewModel(kiosk.UcbMonitor, null);
            console.SelectNumberCommand.Execute("5");
            console.ToggleMenuCommand.Execute(null);
            console.ToggleMenuCommand.Execute(null);
            // The number is sent as a key, and each menu toggle sends a '~' key.
            Assert.Equal(new[] { "key;5", "key;~", "key;~" }, KeysSent(kiosk));

            // Switching off goes on until the board's display shows SELECT again.
            console.Display = "SERVICE MENU";
            // A display other than SELECT after the toggles makes the console send one more key,
            // for four in all.
            Assert.Equal(4, KeysSent(kiosk).Count);
            console.Display = "SELECT";
            // SELECT stops it: no further key is sent, and the display keeps that value.
            Assert.Equal(4, KeysSent(kiosk).Count);
            Assert.Equal("SELECT", console.Display);
        }

        [Fact]
        public void Operator_DataSyncAndCollection_ReachTheBackOffice()
        {
            using var backOffice = new BackOfficeServer();
            // Start returns the address the kiosk's middleware URI setting points at.
            string address = backOffice.Start();
            var settings = new Dictionary<string, string>
            {
                [SettingNames.MIDDLEWARE_MIDDLEWAREURI] = address,
                [SettingNames.MIDDLEWARE_MIDDLEWAREAPIKEY] = backOffice.ApiKey,
                [SettingNames.MIDDLEWARE_MIDDLEWARESENDCOLLECTIONS] = "1",
            };
            // Every periodic worker is switched off so that only the calls below reach the back
            // office. Sending collections stays on with "1".
            foreach (var worker in new[] { SettingNames.MIDDLEWARE_MIDDLEWARESENDHEARTBEAT, SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPRODUCTS, SettingNames.MIDDLEWARE_MIDDLEWAREUPDATELOCATION,
                SettingNames.MIDDLEWARE_MIDDLEWARESENDSALES, SettingNames.MIDDLEWARE_MIDDLEWARESENDMESSAGES, SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEADVERTISEMENTS,
                SettingNames.MIDDLEWARE_MIDDLEWARESENDRELOADS, SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPROMOTIONS, SettingNames.MIDDLEWARE_MIDDLEWAREUPDATENETWORKUSAGE })
            {
                settings[worker] = "0";
            }
            using var kiosk = new KioskGraph(settings).Start();
            kiosk.Middleware.Start();
            // One 5 bill is stored so PostCollection has a collection to send.
            kiosk.Repository.UpsertBills(new List<Bill> { new Bill { Denomination = 5, AcceptedDate = DateTime.Now } });

            // LogInViewModel opens the operator menu; its Data Sync and Send Collections buttons (OperatorMenuViewModel).
            var menu = kiosk.Session.GetActivity<IOperatorMenuActivity>(true);
            // Runs the calls the Data Sync and Send Collections buttons make, directly.
            kiosk.Middleware.UpdateProducts();
            kiosk.Middleware.UpdateAdvertisements();
            kiosk.Middleware.UpdateMetadata();
            kiosk.Middleware.UpdateWeather();
            kiosk.Middleware.PostCollection();

            // The operator menu keeps focus through the sync.
            Assert.True(menu.IsFocused);
            Assert.Equal(new[] { "A1", "B2" }, kiosk.Repository.GetProducts().Select(x => x.Code).OrderBy(x => x));
            // The collection reaches the back office off the test thread, so the back office is
            // polled until its cash record appears, and its one denomination must be 5.
            TestDatabase.WaitUntil(() => backOffice.Get("cash").Any());
            Assert.Equal(5, (int)backOffice.Get("cash").Single()["Denominations"].Single()["Denomination"]);
        }
    }
}
