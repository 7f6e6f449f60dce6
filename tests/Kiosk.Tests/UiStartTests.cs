using System.IO;
using System.Linq;
using DataModel;
using DataModel.Repositories;
using Service.Alert;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Fingerprint;
using Service.Language;
using Service.Middleware;
using Service.Session;
using Service.ShoppingCart;
using Service.TemperatureMonitor;
using Service.UcbMonitor;
using Service.UdpMessage;
using Ui.Kiosk;
using Xunit;

namespace Kiosk.Tests
{
    public class UiStartTests
    {
        /// <summary>
        /// The kiosk as IocContainer.ConfigureServices builds it, without its WPF lines (screen size,
        /// view models); only the session and the cart are started.
        /// </summary>
        [Fact]
        public void IdleScanOfKnownProduct_StartsShopping_AndPutsProductInCart()
        {
            IEquipmentRepository equipmentRepository = TestDatabase.NewRepository();
            equipmentRepository.UpsertProduct(new Product { Code = "W1", Name = "Water", Price = 1.25M, Category = "Drinks", Barcodes = "0123456789012, 555" });

            IConfigurationService configurationService = new ConfigurationService("TESTKIOSK", equipmentRepository);
            configurationService.LoadFromDB();
            configurationService.LoadFromFile("Config/Configuration.xml");
            ILanguageService languageService = new LanguageService(Iso639languages.TWO_LETTER, equipmentRepository);
            languageService.LoadFromFile(Directory.GetFiles("Languages", "Language.*.xml"));

            IDeviceService deviceService = new DeviceService();
            var sessionService = new SessionService(configurationService);
            var creditHandlerService = new CreditHandlerService(deviceService, configurationService, equipmentRepository);
            var temperatureMonitorService = new TemperatureMonitorService(deviceService, configurationService, equipmentRepository);
            IMiddlewareService middlewareService = new MiddlewareService(deviceService, temperatureMonitorService, creditHandlerService, configurationService, equipmentRepository, 19);
            IUdpMessageService udpMessageService = new UdpMessageService(configurationService);
            IAlertService alertService = new AlertService(deviceService, temperatureMonitorService, sessionService, creditHandlerService, equipmentRepository);
            IUcbMonitorService ucbMonitorService = new UcbMonitorService(deviceService, configurationService);
            IShoppingCartService shoppingCartService = new ShoppingCartService(configurationService, middlewareService, creditHandlerService, equipmentRepository);
            IFingerprintService fingerprintService = new FingerprintService(equipmentRepository, configurationService);

            deviceService.AddDevice(BarcodeScanner.Factory(configurationService, deviceService));
            deviceService.AddDevice(BillValidator.Factory(configurationService, deviceService));
            deviceService.AddDevice(Camera.Factory(configurationService, deviceService));
            deviceService.AddDevice(CastlesTerminal.Factory(configurationService, deviceService));
            deviceService.AddDevice(FingerprintScanner.Factory(configurationService, deviceService));
            deviceService.AddDevice(MagneticStripeReader.Factory(configurationService, deviceService, languageService));
            deviceService.AddDevice(NayaxTerminal.Factory(configurationService, deviceService));
            deviceService.AddDevice(RfidReader.Factory(configurationService, deviceService));
            deviceService.AddDevice(SensorBoard.Factory(configurationService, deviceService));
            deviceService.AddDevice(UCB.Factory(configurationService, deviceService));
            deviceService.StartAll();

            sessionService.AddActivity(new CheckoutActivity(equipmentRepository, sessionService, deviceService, creditHandlerService, shoppingCartService, udpMessageService, configurationService, fingerprintService, ucbMonitorService));
            var idleActivity = new IdleActivity(sessionService, deviceService, creditHandlerService, shoppingCartService);
            sessionService.AddActivity(idleActivity);
            sessionService.IdleActivity = idleActivity;
            sessionService.AddActivity(new DeviceTestsActivity(sessionService, deviceService, creditHandlerService));
            sessionService.AddActivity(new OperatorMenuActivity());
            sessionService.AddActivity(new ShoppingActivity(equipmentRepository, sessionService, deviceService, creditHandlerService, shoppingCartService, fingerprintService, configurationService));
            sessionService.AddActivity(new StoredValueActivity(sessionService, deviceService, creditHandlerService, fingerprintService, configurationService));
            sessionService.AddActivity(new StoredValueCashReloadActivity(sessionService, deviceService, creditHandlerService, equipmentRepository));
            sessionService.AddActivity(new StoredValueCreditReloadActivity(sessionService, deviceService, creditHandlerService));
            sessionService.AddActivity(new StoredValueRedeemPromoActivity(sessionService, creditHandlerService, deviceService));
            sessionService.AddActivity(new StoredValueFingerprintRegistrationActivity(sessionService, deviceService, creditHandlerService, fingerprintService));
            sessionService.AddActivity(new SVCRegistrationActivity(sessionService, deviceService, creditHandlerService));
            sessionService.AddActivity(new CashCheckoutActivity(sessionService, deviceService, creditHandlerService, shoppingCartService, ucbMonitorService, configurationService, equipmentRepository));
            creditHandlerService.SetCreditHandlerClient(CreditHandlerClient.Factory(deviceService, creditHandlerService, configurationService, sessionService));

            shoppingCartService.Start();
            sessionService.Start();
            Assert.True(idleActivity.IsFocused);

            var scanner = Assert.IsType<MockBarcodeScanner>(deviceService.GetDevice<IBarcodeScanner>());
            scanner.ScanBarcode("555");

            Assert.True(sessionService.GetActivity<IShoppingActivity>(false).IsFocused);
            var item = Assert.Single(shoppingCartService.GetShoppingCart());
            Assert.Equal("W1", item.Product.Code);
            Assert.Equal(1, item.Quantity);
            Assert.Equal("555", item.ScannedBarcode);
            sessionService.Stop();
        }
    }
}
