/*
 * Runs the middleware service against an in-process BackOfficeServer that records what the kiosk
 * posts under names such as sales or heartbeat and replies with fixed data. NewService writes the
 * settings to a fresh SQLite store and builds the configuration. It then wires the temperature
 * monitor, credit handler and middleware together, leaving on only the worker a test names. Tests
 * either start the service and wait, through TestDatabase.WaitUntil, on the store, an event or the
 * server's records, or call PostMessages and PostCollection directly. The cases cover
 * provisioning, product, advertisement and promotion updates, uploads of sales, messages, reloads
 * and cash, heartbeat commands, an unauthorized reply and metadata.
 */
using BackOffice;
using DataModel;
using DataModel.Repositories;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Middleware;
using Service.TemperatureMonitor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Kiosk.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own back office server and
    /// repository, and Dispose runs after each one.
    /// </summary>
    public class MiddlewareTests : IDisposable
    {
        private readonly BackOfficeServer backOffice = new BackOfficeServer();
        private readonly string address;
        private readonly EquipmentRepositorySqlite repository = TestDatabase.NewRepository();
        private IConfigurationService configuration;
        private CreditHandlerService creditHandlerService;
        private MiddlewareService service;

        public MiddlewareTests()
        {
            // Start returns the address the server listens on, which becomes the middleware URI
            // setting.
            address = backOffice.Start();
        }

        public void Dispose()
        {
            // Stop runs only when the service has a cancellation source; the server is disposed in
            // every case.
            if (service?.cts != null) service.Stop();
            backOffice.Dispose();
        }

        // Builds the service as IoCContainer does; every worker is off unless the test sets its interval.
        private MiddlewareService NewService(string apiKey, string intervalSetting = null, string interval = null)
        {
            var settings = new Dictionary<string, string>
            {
                [SettingNames.MIDDLEWARE_MIDDLEWAREURI] = address,
                [SettingNames.MIDDLEWARE_MIDDLEWAREPROVISIONING] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWARESENDHEARTBEAT] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPRODUCTS] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWAREUPDATELOCATION] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWARESENDSALES] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWARESENDCOLLECTIONS] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWARESENDMESSAGES] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEADVERTISEMENTS] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWARESENDRELOADS] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPROMOTIONS] = "0",
                [SettingNames.MIDDLEWARE_MIDDLEWAREUPDATENETWORKUSAGE] = "0",
            };
            // A null apiKey writes no key setting; the provisioning test relies on starting
            // without one.
            if (apiKey != null) settings[SettingNames.MIDDLEWARE_MIDDLEWAREAPIKEY] = apiKey;
            // The named interval overwrites its "0" entry in the dictionary, so only that worker
            // is switched on.
            if (intervalSetting != null) settings[intervalSetting] = interval;
            // Settings go into the store before the configuration is built, because LoadFromDB
            // below reads them.
            foreach (var setting in settings) repository.UpsertSetting(new Setting { Name = setting.Key, Value = setting.Value });

            // The equipment name is built from the current date, so it differs from one day to the
            // next.
            configuration = new ConfigurationService("DISCOVER" + DateTime.Now.ToString("yyyyMMdd") + "1", repository);
            configuration.LoadFromDB();
            // The XML path is anchored to the test binary's folder rather than to the working
            // directory.
            configuration.LoadFromFile(Path.Combine(AppContext.BaseDirectory, "Config", "Configuration.xml"));
            IDeviceService deviceService = new DeviceService();
            var temperatureMonitorService = new TemperatureMonitorService(deviceService, configuration, repository);
            creditHandlerService = new CreditHandlerService(deviceService, configuration, repository);
            // 19 is the equipment type the service sends; the provisioning test finds it in the
            // request body.
            service = new MiddlewareService(deviceService, temperatureMonitorService, creditHandlerService, configuration, repository, 19);
            // The sensor board is added after the middleware is built but before any test calls
            // Start.
            deviceService.AddDevice(SensorBoard.Factory(configuration, deviceService));
            return service;
        }

        [Fact]
        public void ProvisioningWithNoApiKeyStoresTheKeyAndNameTheBackOfficeGives()
        {
            NewService(null, SettingNames.MIDDLEWARE_MIDDLEWAREPROVISIONING, "900");
            bool softReboot = false;
            // SoftReboot marks the end of provisioning, so the test waits on it before reading the
            // stored key, the kiosk name and the activation code, all taken from the server's
            // reply.
            service.SoftReboot += (s, e) => softReboot = true;
            service.Start();

            TestDatabase.WaitUntil(() => softReboot);
            var stored = repository.GetAllSettings();
            Assert.Equal(backOffice.ApiKey, stored.Single(x => x.Name == SettingNames.MIDDLEWARE_MIDDLEWAREAPIKEY).Value);
            Assert.Equal("KIOSK-STUB-1", stored.Single(x => x.Name == SettingNames.NAME).Value);
            Assert.Equal("246810", service.ActivationCode);
            Assert.Equal(19, (int)backOffice.Get("provision").Single()["equipmentTypeId"]);
        }

        [Fact]
        public void ProductUpdateBringsProductsAndPlanogramAndRaisesProductUpdate()
        {
            NewService(backOffice.ApiKey, SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPRODUCTS, "3600");
            bool productUpdate = false;
            service.ProductUpdate += (s, e) => productUpdate = true;
            service.Start();

            TestDatabase.WaitUntil(() => productUpdate);
            Assert.Equal(new[] { "A1", "B2" }, repository.GetProducts().Select(x => x.Code).OrderBy(x => x));
            Assert.Equal("0123456789012", repository.GetProduct("A1").Barcodes);
            // The slots the update brings are read back with active set to false rather than true.
            var pending = repository.GetPlanogramSlots(false);
            Assert.Equal(8, pending.Single(x => x.SlotNum == 10 && x.ProductCode == "A1").Par);
            Assert.Single(pending, x => x.SlotNum == 11 && x.ProductCode == "B2");
        }

        [Fact]
        public void PendingSaleIsPostedWithItsItemsAndMarkedComplete()
        {
            NewService(backOffice.ApiKey, SettingNames.MIDDLEWARE_MIDDLEWARESENDSALES, "120");
            // SaveSalesToDB writes the sale as a pending row. The check before Start shows the row
            // exists, so the later wait on an empty list proves it was posted rather than never
            // saved.
            creditHandlerService.SaveSalesToDB(new TransactionData
            {
                TransactionId = "T100",
                Sale = new Sale
                {
                    TransactionDate = DateTime.Now,
                    GrandTotal = 4.25M,
                    PaymentTypeId = PaymentTypes.CreditCard,
                    SaleItems = new List<SaleItem>
                    {
                        new SaleItem { ProductCode = "A1", ProductName = "Water", Quantity = 1, Price = 1.25M, TaxRate1 = 0.07M, TaxId1 = "ST" },
                        new SaleItem { ProductCode = "B2", ProductName = "Chips", Quantity = 2, Price = 1.50M }
                    }
                }
            });
            Assert.Single(repository.GetAllPendingSales());
            service.Start();

            TestDatabase.WaitUntil(() => !repository.GetAllPendingSales().Any());
            var sale = backOffice.Get("sales").Single();
            Assert.Equal("T100", (string)sale["TransactionId"]);
            Assert.Equal(4.25M, (decimal)sale["GrandTotal"]);
            Assert.Equal(new[] { "A1", "B2" }, sale["SaleItems"].Select(x => (string)x["ProductCode"]));
            // The posted item field is named TaxID1, not the property's TaxId1 spelling.
            Assert.Equal("ST", (string)sale["SaleItems"][0]["TaxID1"]);
        }

        [Fact]
        public void MessageAndEventArePostedAndOnlyWhatTheBackOfficeAcceptsIsMarked()
        {
            // No worker interval is set; PostMessages is called directly and posts messages and
            // events in one pass.
            NewService(backOffice.ApiKey);
            repository.AddMessage(MessageTypes.EMAIL, "ops@example.com", "Low stock", "Slot 10");
            // An EQUIPMENTALERT with no recipient is queued as an event, not as a message.
            repository.AddMessage(MessageTypes.EQUIPMENTALERT, "", "DoorOpen", "Door open 5 min");
            // The server refuses the events post, so only the message row is marked complete and
            // the event stays pending.
            backOffice.Refused.Add("events");

            service.PostMessages();
            Assert.Equal("Low stock", (string)backOffice.Get("messages").Single()["Subject"]);
            Assert.Empty(repository.GetPendingMessages());
            Assert.Single(repository.GetPendingEvents());

            backOffice.Refused.Clear();
            // The second pass posts the event alone. The message already marked complete is not
            // sent again, so the server still holds just one.
            service.PostMessages();
            Assert.Equal("DoorOpen", (string)backOffice.Get("events").Single()["Subject"]);
            Assert.Empty(repository.GetPendingEvents());
            Assert.Single(backOffice.Get("messages"));
        }

        [Fact]
        public void HeartbeatCommandDataSyncRunsTheProductUpdate()
        {
            NewService(backOffice.ApiKey, SettingNames.MIDDLEWARE_MIDDLEWARESENDHEARTBEAT, "1");
            // A command queued before Start is handed back in a heartbeat reply. DataSync runs the
            // product update even though that worker's own interval is 0, which the two stored
            // products show.
            backOffice.Commands.Enqueue("DataSync");
            service.Start();

            TestDatabase.WaitUntil(() => repository.GetProducts().Count == 2);
            Assert.Equal(configuration.GetValue(SettingNames.NAME), (string)backOffice.Get("heartbeat").First()["Name"]);
            // LastHeartbeat starts at its minimum value and is set once a heartbeat has gone
            // through.
            TestDatabase.WaitUntil(() => service.LastHeartbeat > DateTime.MinValue);
        }

        [Fact]
        public void UnauthorizedReplySuspendsTheService()
        {
            // A key the server does not know gets an unauthorized reply, which sets Unauthorized
            // and cancels the service's token. Dispose still calls Stop because cts is set.
            NewService("not-the-key", SettingNames.MIDDLEWARE_MIDDLEWARESENDHEARTBEAT, "1");
            service.Start();

            TestDatabase.WaitUntil(() => service.Unauthorized);
            Assert.True(service.cts.IsCancellationRequested);
        }

        [Fact]
        public void PendingReloadIsPostedAndMarkedComplete()
        {
            NewService(backOffice.ApiKey, SettingNames.MIDDLEWARE_MIDDLEWARESENDRELOADS, "120");
            // SaveReloadToDB writes a cash reload of 20 as a pending reload row.
            creditHandlerService.SaveReloadToDB(new TransactionData { TransactionId = "R7", TransactionDate = DateTime.Now, ReloadAmount = 20M, TransactionMethod = TransactionMethod.Cash });
            service.Start();

            TestDatabase.WaitUntil(() => !repository.GetPendingReloads().Any());
            var reload = backOffice.Get("reloads").Single();
            Assert.Equal("R7", (string)reload["TransactionId"]);
            Assert.Equal(20M, (decimal)reload["ReloadAmount"]);
        }

        [Fact]
        public void CollectedBillsArePostedAsOneCountPerDenomination()
        {
            NewService(backOffice.ApiKey, SettingNames.MIDDLEWARE_MIDDLEWARESENDCOLLECTIONS, "120");
            var accepted = DateTime.Now.AddHours(-1);
            // Three bills, two of 5 and one of 20, all accepted within the last hour.
            repository.UpsertBills(new List<Bill> { new Bill { Denomination = 5, AcceptedDate = accepted }, new Bill { Denomination = 5, AcceptedDate = accepted.AddMinutes(1) }, new Bill { Denomination = 20, AcceptedDate = accepted.AddMinutes(2) } });
            // PostCollection is called once before Start. The worker started afterwards posts
            // whatever is still pending, and the wait ends when nothing is left.
            service.PostCollection();
            service.Start();

            TestDatabase.WaitUntil(() => !repository.GetPendingCollections().Any());
            // The bills are sent grouped by denomination: the two fives become one entry with a
            // quantity of 2, and the twenty one entry with a quantity of 1.
            var denominations = backOffice.Get("cash").Single()["Denominations"];
            Assert.Equal(2, (int)denominations.Single(x => (int)x["Denomination"] == 5)["Quantity"]);
            Assert.Equal(1, (int)denominations.Single(x => (int)x["Denomination"] == 20)["Quantity"]);
        }

        [Fact]
        public void AdvertisementsAreStoredWithTheirFiles()
        {
            NewService(backOffice.ApiKey, SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEADVERTISEMENTS, "3600");
            bool advertisementUpdate = false;
            service.AdvertisementUpdate += (s, e) => advertisementUpdate = true;
            service.Start();

            TestDatabase.WaitUntil(() => advertisementUpdate);
            var advertisement = repository.GetAdvertisements().Single();
            Assert.Equal("Stay hydrated", advertisement.Title);
            // The file behind the advertisement may arrive after AdvertisementUpdate fires, so a
            // second wait checks its data. It uses null checks because the row may not exist yet.
            TestDatabase.WaitUntil(() => repository.GetDataFile(advertisement.DataFileGuid)?.Data?.Length > 0);
        }

        [Fact]
        public void PromotionsAreStoredWithTheirProducts_AndOnesNoLongerSentAreRemoved()
        {
            NewService(backOffice.ApiKey, SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPROMOTIONS, "1800");
            // Promotion 555 is one the server no longer sends, so the update removes it, and only
            // 501 is left afterwards.
            repository.UpsertPromos(new Promotion { PromotionCode = 555, PromotionTypeId = PromotionTypes.XYoffY, Title = "Stale", LastUpdated = DateTime.Now, PromotionProducts = new List<PromotionProduct> { new PromotionProduct { ProductCode = "A1" } } });
            // A stored promotion that the back office still sends loses the product it no longer lists.
            repository.UpsertPromos(new Promotion { PromotionCode = 501, PromotionTypeId = PromotionTypes.XYoffY, Title = "Kept", LastUpdated = DateTime.Now, PromotionProducts = new List<PromotionProduct> { new PromotionProduct { ProductCode = "A1" }, new PromotionProduct { ProductCode = "B2" } } });
            bool promotionUpdate = false;
            service.PromotionUpdate += (s, e) => promotionUpdate = true;
            service.Start();

            TestDatabase.WaitUntil(() => promotionUpdate);
            var promotion = repository.GetPromos().Single();
            Assert.Equal(501, promotion.PromotionCode);
            Assert.Equal(PromotionTypes.XYoffY, promotion.PromotionTypeId);
            Assert.Equal("B2", promotion.PromotionProducts.Single().ProductCode);
        }

        [Fact]
        public void MetadataIsPostedOnceWithTheMacAddress()
        {
            // No worker is switched on, yet starting the service still posts metadata once, tagged
            // with the MAC address.
            NewService(backOffice.ApiKey);
            service.Start();

            TestDatabase.WaitUntil(() => backOffice.Get("metadata").Any());
            Assert.Equal(Common.SerialNumber.GetMacAddress(), (string)backOffice.Get("metadata").Single()["Tag"]);
        }
    }
}
