/*
 * Builds the full kiosk service graph on a new repository, for tests that need services working
 * together. The constructor stores the given settings and then loads the configuration and
 * language texts. It then builds the services and the devices, starts the devices, registers the
 * activities and sets the credit handler client last. Start brings up the credit handler, the UCB
 * monitor, the cart and the session. Dispose stops the session, the credit handler when it was
 * started, and the middleware when its cts field is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DataModel;
using DataModel.Repositories;
using Service.Alert;
using Service.Configuration;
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

namespace Kiosk.Tests
{
    /// <summary>
    /// The kiosk as IocContainer.ConfigureServices builds it, without its WPF lines (screen size,
    /// view models), on a fresh database. Settings given here are stored before the configuration
    /// loads, so they win over the shipped file.
    /// </summary>
    public sealed class KioskGraph : IDisposable
    {
        /// <summary>
        /// The repository is created as the field initializes, before the constructor body stores
        /// settings in it.
        /// </summary>
        public readonly EquipmentRepositorySqlite Repository = TestDatabase.NewRepository();
        public readonly IConfigurationService Configuration;
        public readonly IDeviceService Devices = new DeviceService();
        public readonly SessionService Session;
        public readonly CreditHandlerService CreditHandler;
        public readonly MiddlewareService Middleware;
        public readonly IUcbMonitorService UcbMonitor;
        public readonly IShoppingCartService ShoppingCart;
        public readonly IdleActivity Idle;
        /// <summary>
        /// Set right after CreditHandler.Start, so Dispose stops the credit handler only when it
        /// was actually started.
        /// </summary>
        private bool started;

        public KioskGraph(IDictionary<string, string> settings = null)
        {
            // A null settings argument counts as none.
            foreach (var setting in settings ?? new Dictionary<string, string>())
            {
                Repository.UpsertSetting(new Setting { Name = setting.Key, Value = setting.Value });
            }
            Configuration = new ConfigurationService("TESTKIOSK", Repository);
            Configuration.LoadFromDB();
            // Database first, then the shipped file; the path is relative to the working folder.
            Configuration.LoadFromFile("Config/Configuration.xml");
            ILanguageService languageService = new LanguageService(Iso639languages.TWO_LETTER, Repository);
            // Every Language.*.xml file under Languages is loaded in one call, from the working
            // folder, whereas LanguageTests looks in the test assembly's folder.
            languageService.LoadFromFile(Directory.GetFiles("Languages", "Language.*.xml"));

            Session = new SessionService(Configuration);
            CreditHandler = new CreditHandlerService(Devices, Configuration, Repository);
            var temperatureMonitorService = new TemperatureMonitorService(Devices, Configuration, Repository);
            Middleware = new MiddlewareService(Devices, temperatureMonitorService, CreditHandler, Configuration, Repository, 19);
            IUdpMessageService udpMessageService = new UdpMessageService(Configuration);
            IAlertService alertService = new AlertService(Devices, temperatureMonitorService, Session, CreditHandler, Repository);
            UcbMonitor = new UcbMonitorService(Devices, Configuration);
            ShoppingCart = new ShoppingCartService(Configuration, Middleware, CreditHandler, Repository);
            IFingerprintService fingerprintService = new FingerprintService(Repository, Configuration);

            // Devices are built after the services, in the order DeviceTests uses. StartAll runs
            // in the constructor, so the devices run even if Start is never called.
            Devices.AddDevice(BarcodeScanner.Factory(Configuration, Devices));
            Devices.AddDevice(BillValidator.Factory(Configuration, Devices));
            Devices.AddDevice(Camera.Factory(Configuration, Devices));
            Devices.AddDevice(CastlesTerminal.Factory(Configuration, Devices));
            Devices.AddDevice(FingerprintScanner.Factory(Configuration, Devices));
            Devices.AddDevice(MagneticStripeReader.Factory(Configuration, Devices, languageService));
            Devices.AddDevice(NayaxTerminal.Factory(Configuration, Devices));
            Devices.AddDevice(RfidReader.Factory(Configuration, Devices));
            Devices.AddDevice(SensorBoard.Factory(Configuration, Devices));
            Devices.AddDevice(UCB.Factory(Configuration, Devices));
            Devices.StartAll();

            Session.AddActivity(new CheckoutActivity(Repository, Session, Devices, CreditHandler, ShoppingCart, udpMessageService, Configuration, fingerprintService, UcbMonitor));
            Idle = new IdleActivity(Session, Devices, CreditHandler, ShoppingCart);
            Session.AddActivity(Idle);
            // The idle activity is registered and also set as the session's idle activity before
            // Start can focus it.
            Session.IdleActivity = Idle;
            Session.AddActivity(new DeviceTestsActivity(Session, Devices, CreditHandler));
            Session.AddActivity(new OperatorMenuActivity());
            Session.AddActivity(new ShoppingActivity(Repository, Session, Devices, CreditHandler, ShoppingCart, fingerprintService, Configuration));
            Session.AddActivity(new StoredValueActivity(Session, Devices, CreditHandler, fingerprintService, Configuration));
            Session.AddActivity(new StoredValueCashReloadActivity(Session, Devices, CreditHandler, Repository));
            Session.AddActivity(new StoredValueCreditReloadActivity(Session, Devices, CreditHandler));
            Session.AddActivity(new StoredValueRedeemPromoActivity(Session, CreditHandler, Devices));
            Session.AddActivity(new StoredValueFingerprintRegistrationActivity(Session, Devices, CreditHandler, fingerprintService));
            Session.AddActivity(new SVCRegistrationActivity(Session, Devices, CreditHandler));
            Session.AddActivity(new CashCheckoutActivity(Session, Devices, CreditHandler, ShoppingCart, UcbMonitor, Configuration, Repository));
            // The client is set last, once every activity holding the credit handler exists, using
            // the configuration loaded above.
            CreditHandler.SetCreditHandlerClient(CreditHandlerClient.Factory(Devices, CreditHandler, Configuration, Session));
        }

        /// <summary>
        /// Looks up a registered device by its interface.
        /// </summary>
        public T Device<T>() => Devices.GetDevice<T>();

        /// <summary>
        /// Starts what a customer job runs on: the credit handler, the UCB monitor, the cart and the
        /// session (which focuses the idle activity).
        /// </summary>
        public KioskGraph Start()
        {
            // The credit handler starts first and the flag is set at once, so if a later start
            // throws, Dispose still stops it.
            CreditHandler.Start();
            started = true;
            UcbMonitor.Start();
            ShoppingCart.Start();
            Session.Start();
            return this;
        }

        public void Dispose()
        {
            // The session is stopped first, then the credit handler and the middleware, each
            // behind its own check.
            Session.Stop();
            if (started) CreditHandler.Stop();
            if (Middleware.cts != null) Middleware.Stop();
        }
    }
}
