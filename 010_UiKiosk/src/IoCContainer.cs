/*
 * Builds the kiosk's whole runtime at startup and hands back a dependency-injection provider. The
 * core objects are built by hand in dependency order: the SQLite equipment repository first, then
 * configuration and language loaded from it and from files, then the devices and the services that
 * take them as constructor arguments. Each of these is registered as a ready-made singleton.
 * Devices are then attached and started, session activities are added, and each long-running
 * service gets its ServiceStarted handler before its Start is queued on a task. View models are
 * registered by type last, so the built provider can create them from those instances; start
 * events become ServiceMessage broadcasts, and middleware reboot events end the app or restart the
 * machine.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;
using System.Threading.Tasks;
using Common;
using CommunityToolkit.Mvvm.Messaging;
using DataModel.Repositories;
using NLog;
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
using System.Windows;

namespace Ui.Kiosk
{
    /// <summary>
    /// Static holder for startup wiring; it keeps no state between calls apart from the logger, and
    /// the event handlers below are static so they stay attached for the life of the services that
    /// raise them.
    /// </summary>
    static class IocContainer
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Must run once at startup: each call constructs a fresh repository, fresh services and
        /// fresh devices and starts them all again. The returned provider holds only the instances
        /// registered here plus view models it creates on demand.
        /// </summary>
        public static IServiceProvider ConfigureServices()
        {
            var services = new ServiceCollection();


            // CONFIGURATIONS

            // Following is the Equipment Repository.  It is the main repository to store all the equipment level information accross the KIOSK.  Examples include, Language, Configuration and the Events and Alerts

            IEquipmentRepository equipmentRepository = new EquipmentRepositorySqlite("Data Source=Database/EquipmentDB.sqlite");
            // The generic AddSingleton infers its service type from the variable's declared type,
            // so this registers the instance as IEquipmentRepository rather than as the concrete
            // SQLite class.
            services.AddSingleton(equipmentRepository);

            // load configuration

            var rnd = new Random();
            // The first constructor argument is the text "DISCOVER", then the current date as
            // eight digits in yyyyMMdd form, then rnd.Next(9999). That last part is an integer
            // from 0 to 9998 with no zero padding, so a draw of 42 adds "42" and not "0042", and
            // the total length varies.
            IConfigurationService configurationService = new ConfigurationService("DISCOVER" + DateTime.Now.ToString("yyyyMMdd") + rnd.Next(9999).ToString(), equipmentRepository);
            // Both sources are loaded before configurationService is passed to any other
            // constructor, so every later consumer sees the loaded settings; the database load
            // comes first and the file load second.
            configurationService.LoadFromDB();
            configurationService.LoadFromFile("Config/Configuration.xml");
            services.AddSingleton(configurationService);

            // load language
            ILanguageService languageServiceForMess = new LanguageService(Iso639languages.TWO_LETTER, equipmentRepository);
            // The folder path is relative to the process working directory. GetFiles throws if the
            // Languages folder is missing and returns an empty array when no file matches the
            // pattern.
            languageServiceForMess.LoadFromFile(Directory.GetFiles("Languages", "Language.*.xml"));


            // ENGLISH is passed as the fallback argument for this setting; the chosen value
            // decides which ISO 639 variant the registered language service is built with.
            defaultLanguages defaulth = configurationService.GetValue<defaultLanguages>(SettingNames.MULTILANGUAGE_DEFAULT, defaultLanguages.ENGLISH);

            // Starts as the file-loaded instance, which is kept only when the setting matches none
            // of the three cases below. For ENGLISH, FRENCH or SPANISH, a new instance replaces
            // it, built with the matching Iso639languages value and the same repository.
            ILanguageService languageService = languageServiceForMess;
            switch (defaulth)
            {
                case (defaultLanguages.ENGLISH):
                    languageService = new LanguageService(Iso639languages.TWO_LETTER, equipmentRepository);
                    break;
                case (defaultLanguages.FRENCH):
                    languageService = new LanguageService(Iso639languages.THREE_LETTER, equipmentRepository);
                    break;
                case (defaultLanguages.SPANISH):
                    languageService = new LanguageService(Iso639languages.SPANISH_LETTER, equipmentRepository);
                    break;
            }

            // LoadFromDB is called only on the instance chosen above, and only that instance is
            // registered; languageServiceForMess is not registered with the container.
            languageService.LoadFromDB();


            // Registered before any device factory runs, because the magnetic stripe reader
            // factory further down takes this same instance.
            services.AddSingleton(languageService);

            // DEVICES

            IDeviceService deviceService = new DeviceService();
            // The device service is registered while still empty; devices are added to the same
            // instance later, so anything that resolves it sees them once they are added.
            services.AddSingleton(deviceService);

            // SERVICES

            var sessionService = new SessionService(configurationService);
            // The explicit type argument is needed here because sessionService is declared with
            // var as the concrete class. Without it, the instance would be registered only as
            // SessionService, and resolving ISessionService would fail.
            services.AddSingleton<ISessionService>(sessionService);

            // Created before the temperature monitor, middleware, alert and shopping cart
            // services, all of which take this instance in their constructors.
            var creditHandlerService = new CreditHandlerService(deviceService, configurationService, equipmentRepository);
            services.AddSingleton<ICreditHandlerService>(creditHandlerService);

            var temperatureMonitorService = new TemperatureMonitorService(deviceService, configurationService, equipmentRepository);
            services.AddSingleton<ITemperatureMonitorService>(temperatureMonitorService);

            IMiddlewareService middlewareService;
            // The last constructor argument is 19 when either work-area dimension is under 1080
            // and 16 otherwise. A 1920 by 1040 work area takes the first branch because its height
            // is under 1080, and 1080 by 1920 takes the second. WorkArea excludes the taskbar, so
            // on a 1080-high screen the taskbar alone can push the height below the limit.
            if (SystemParameters.WorkArea.Width < 1080 || SystemParameters.WorkArea.Height < 1080)
            {
                middlewareService = new MiddlewareService(deviceService, temperatureMonitorService, creditHandlerService, configurationService, equipmentRepository, 19);
                services.AddSingleton<IMiddlewareService>(middlewareService);
            }
            else
            {
                middlewareService = new MiddlewareService(deviceService, temperatureMonitorService, creditHandlerService, configurationService, equipmentRepository, 16);
                services.AddSingleton<IMiddlewareService>(middlewareService);
            }
            // This service gets only the configuration; it is passed to CheckoutActivity below and
            // started on its own task.
            IUdpMessageService udpMessageService = new UdpMessageService(configurationService);
            services.AddSingleton(udpMessageService);

            // The alert service takes the concrete sessionService instance, the same object
            // registered as ISessionService.
            IAlertService alertService = new AlertService(deviceService, temperatureMonitorService, sessionService, creditHandlerService, equipmentRepository);
            services.AddSingleton(alertService);

            IUcbMonitorService UCBMonitorService = new UcbMonitorService(deviceService, configurationService);
            services.AddSingleton(UCBMonitorService);

            // Depends on the middleware instance chosen by the screen-size branch above, so it
            // must stay after that branch.
            IShoppingCartService shoppingCartService = new ShoppingCartService(configurationService, middlewareService, creditHandlerService, equipmentRepository);
            services.AddSingleton(shoppingCartService);

            IFingerprintService fingerprintService = new FingerprintService(equipmentRepository, configurationService);
            services.AddSingleton(fingerprintService);

            // Sets the NLog variable named serialNumber to the MAC address returned by
            // SerialNumber.GetMacAddress. Layouts that reference this variable pick it up for
            // events logged from here on, not for anything logged earlier in this method.
            NLog.LogManager.Configuration.Variables["serialNumber"] = SerialNumber.GetMacAddress();

            // Add all devices to the service

            deviceService.AddDevice(BarcodeScanner.Factory(configurationService, deviceService));

            // Each Factory receives the configuration and the device service itself, and its
            // result is added to the one shared device service; every add happens before StartAll,
            // and the order here is the order the devices are added.
            deviceService.AddDevice(BillValidator.Factory(configurationService, deviceService));

            deviceService.AddDevice(Camera.Factory(configurationService, deviceService));

            deviceService.AddDevice(CastlesTerminal.Factory(configurationService, deviceService));

            deviceService.AddDevice(FingerprintScanner.Factory(configurationService, deviceService));

            // This is the only device factory that also takes the language service.
            deviceService.AddDevice(MagneticStripeReader.Factory(configurationService, deviceService, languageService));

            deviceService.AddDevice(NayaxTerminal.Factory(configurationService, deviceService));

            deviceService.AddDevice(RfidReader.Factory(configurationService, deviceService));

            deviceService.AddDevice(SensorBoard.Factory(configurationService, deviceService));

            deviceService.AddDevice(UCB.Factory(configurationService, deviceService));

            // The handler is attached before StartAll so that a start event raised during that
            // call is not missed.
            deviceService.ServiceStarted += DeviceService_ServiceStarted; ;
            deviceService.StartAll();


            //
            // Session
            //

            sessionService.AddActivity(new CheckoutActivity(equipmentRepository, sessionService, deviceService, creditHandlerService, shoppingCartService, udpMessageService, configurationService, fingerprintService, UCBMonitorService));
            // The same IdleActivity instance is both added to the activity list and stored as the
            // session's IdleActivity, so both refer to one object.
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
            // Every activity is added before sessionService.Start is queued below, so they are all
            // present when the session service starts.
            sessionService.AddActivity(new CashCheckoutActivity(sessionService, deviceService, creditHandlerService, shoppingCartService,UCBMonitorService, configurationService,equipmentRepository));

            alertService.ServiceStarted += AlertService_ServiceStarted;
            // Task.Factory.StartNew runs each Start on the thread pool and returns without
            // waiting. These services therefore start in parallel, their completion order is not
            // fixed, and an exception thrown by a Start stays in the discarded Task instead of
            // reaching this method.
            Task.Factory.StartNew(alertService.Start);

            temperatureMonitorService.ServiceStarted += TemperatureMonitorService_ServiceStarted;
            Task.Factory.StartNew(temperatureMonitorService.Start);

            // The client is built from the session and device services and set before Start is
            // queued, so it is already in place when the credit handler starts.
            creditHandlerService.SetCreditHandlerClient(CreditHandlerClient.Factory(deviceService, creditHandlerService, configurationService, sessionService));
            creditHandlerService.ServiceStarted += CreditHandlerService_ServiceStarted;
            Task.Factory.StartNew(creditHandlerService.Start);

            middlewareService.ServiceStarted += MiddlewareService_ServiceStarted;
            // Reboot restarts the machine through Reboot below, while SoftReboot only shuts down
            // this application; both handlers are attached before Start.
            middlewareService.Reboot += MiddlewareService_Reboot;
            middlewareService.SoftReboot += MiddlewareService_SoftReboot;
            Task.Factory.StartNew(middlewareService.Start);

            sessionService.ServiceStarted += SessionService_ServiceStarted;
            Task.Factory.StartNew(sessionService.Start);

            udpMessageService.ServiceStarted += UdpMessageService_ServiceStarted;
            Task.Factory.StartNew(udpMessageService.Start);

            shoppingCartService.ServiceStarted += ShoppingCartService_ServiceStarted;
            Task.Factory.StartNew(shoppingCartService.Start);

            fingerprintService.ServiceStarted += FingerprintService_ServiceStarted;
            Task.Factory.StartNew(fingerprintService.Start);

            UCBMonitorService.ServiceStarted += UCBMonitorService_ServiceStarted;
            Task.Factory.StartNew(UCBMonitorService.Start);


            // Runs right after the start tasks are queued, not after they finish, so the alert
            // service's Start may not have completed when this alert is created.
            alertService.CreateNewAlert("ApplicationStartup", null);


            //
            // View Models and Data Contracts are registered as singletons
            //
            services.AddSingleton<AdminMainMenuViewModel>();
            // Registered by type only, so the provider builds each view model the first time it is
            // resolved, filling constructor parameters from the instances registered above. After
            // that, every resolve from this provider returns that same object.
            services.AddSingleton<AdminConfigurationViewModel>();
            services.AddSingleton<AdminDeviceTestsViewModel>();
            services.AddSingleton<AdminChangesNotSavedViewModel>();
            services.AddSingleton<AdminConfigInfoViewModel>();
            services.AddSingleton<AdminLogOutViewModel>();
            services.AddSingleton<AdminSendTestsReportViewModel>();
            services.AddSingleton<AdBannerViewModel>();
            services.AddSingleton<AddCashViewModel>();
            services.AddSingleton<AddCashProcessingViewModel>();
            services.AddSingleton<AddCashFailureViewModel>();
            services.AddSingleton<AddCreditViewModel>();
            services.AddSingleton<AddCreditProcessingViewModel>();
            services.AddSingleton<AddCreditFailureViewModel>();
            services.AddSingleton<AddCreditSuccessViewModel>();
            services.AddSingleton<AddCreditPresentCardViewModel>();
            services.AddSingleton<AdminLogInViewModel>();
            services.AddSingleton<AdvertisementDetailsViewModel>();
            services.AddSingleton<AgeRestrictionsViewModel>();
            services.AddSingleton<AgeRestrictionsPinFailedViewModel>();
            services.AddSingleton<CameraViewModel>();
            services.AddSingleton<CashBoxRemovedViewModel>();
            services.AddSingleton<CashCheckoutViewModel>();
            services.AddSingleton<ChangePinViewModel>();
            services.AddSingleton<CheckoutProcessingCreditViewModel>();
            services.AddSingleton<CheckoutProcessingStoredValueViewModel>();
            services.AddSingleton<CheckoutViewModel>();
            services.AddSingleton<CheckoutFailureViewModel>();
            services.AddSingleton<CheckoutFailureInsufficientFundsViewModel>();
            services.AddSingleton<CheckoutFailureNotRegisteredBarcodeViewModel>();
            services.AddSingleton<CheckoutSuccessViewModel>();
            services.AddSingleton<CheckoutProcessingVendingViewModel>();
            services.AddSingleton<ConvertCardProcessingViewModel>();
            services.AddSingleton<ConvertCardToVeCashCardPinViewModel>();
            services.AddSingleton<CurrentControlViewModel>();
            services.AddSingleton<DialogMessageViewModel>();
            services.AddSingleton<DebugStatusViewModel>();
            services.AddSingleton<FingerprintRegistrationViewModel>();
            services.AddSingleton<FingerprintRegistrationProcessingViewModel>();
            services.AddSingleton<ForgetPinViewModel>();
            services.AddSingleton<HelpViewModel>();
            services.AddSingleton<HeaderViewModel>();
            services.AddSingleton<HotButtonsViewModel>();
            services.AddSingleton<HorizontalButtonMenuViewModel>();
            services.AddSingleton<ImportExportViewModel>();
            services.AddSingleton<KeyboardViewModel>();
            services.AddSingleton<LogInViewModel>();
            services.AddSingleton<LogInAccountViewModel>();
            services.AddSingleton<LogInAccountToAddNewCardViewModel>();
            services.AddSingleton<LandscapeViewModel>();
            services.AddSingleton<LanguageViewModel>();
            services.AddSingleton<MainViewModel>();
            services.AddSingleton<MainMenuViewModel>();
            services.AddSingleton<ManualEntryViewModel>();
            services.AddSingleton<NewAccountRegistrationViewModel>();
            services.AddSingleton<OperatorMenuViewModel>();
            services.AddSingleton<PotraitViewModel>();
            // Fully qualified with Ui.Kiosk.ViewModel, the namespace that also qualifies
            // AdminDataUsageViewModel below; the other view models are named without a namespace.
            services.AddSingleton<Ui.Kiosk.ViewModel.ProductButtonViewModel>();
            services.AddSingleton<ProductInfoViewModel>();
            services.AddSingleton<ProductListViewModel>();
            services.AddSingleton<ProductSearchViewModel>();
            services.AddSingleton<PendingTransactionViewModel>();
            services.AddSingleton<ReceiptEmailViewModel>();
            services.AddSingleton<ReceiptEmailSentSuccessfullyViewModel>();
            services.AddSingleton<ReceiptEmailValidationFailedViewModel>();
            services.AddSingleton<ReceiptSMSViewModel>();
            services.AddSingleton<ReceiptSMSSentSuccessfullyViewModel>();
            services.AddSingleton<ReceiptSMSValidationFailedViewModel>();
            services.AddSingleton<RedeemPromoCodeViewModel>();
            services.AddSingleton<RedeemPromoCodeProcessingViewModel>();
            services.AddSingleton<RedeemPromoCodeFailureViewModel>();
            services.AddSingleton<RedeemPromoCodeSuccessViewModel>();
            services.AddSingleton<RemoveProductConfirmationViewModel>();
            services.AddSingleton<RestartingServicesViewModel>();
            services.AddSingleton<RestartConfirmationViewModel>();
            services.AddSingleton<ResolveConflictsViewModel>();
            services.AddSingleton<RoomChargeViewModel>();
            services.AddSingleton<ScreenSaverViewModel>();
            services.AddSingleton<SelectionViewModel>();
            services.AddSingleton<ShoppingCartViewModel>();
            services.AddSingleton<ShowSnapshotViewModel>();
            services.AddSingleton<StoredValueAddingCardViewModel>();
            services.AddSingleton<StoredValueAccountEditPINViewModel>();
            services.AddSingleton<StoredValueExistingAccountViewModel>();
            services.AddSingleton<StoredValueManageProcessingViewModel>();
            services.AddSingleton<StoredValueManageUserInputViewModel>();
            services.AddSingleton<SVCCardInfoViewModel>();
            services.AddSingleton<SVCConfirmationViewModel>();
            services.AddSingleton<SVCSwipeCardViewModel>();
            services.AddSingleton<SVCUserInfoViewModel>();
            services.AddSingleton<TimeAndWeatherViewModel>();
            services.AddSingleton<TieredPricingOptViewModel>();
            services.AddSingleton<UcbConsoleViewModel>();
            services.AddSingleton<UserAccountFailureViewModel>();
            services.AddSingleton<UserAccountViewModel>();
            services.AddSingleton<UserAccountConfigurationFailViewModel>();
            services.AddSingleton<WelcomeMessageViewModel>();
            services.AddSingleton<VendViewModel>();
            services.AddSingleton<ViewPlanogramViewModel>();
            services.AddSingleton<Ui.Kiosk.ViewModel.AdminDataUsageViewModel>();
            //
            //  End Services, Subviews & Data Contracts
            //
            return services.BuildServiceProvider();
        }

        /// <summary>
        /// Each start handler turns its service's ServiceStarted event into a ServiceMessage with a
        /// fixed notification text and broadcasts it through the shared WeakReferenceMessenger.
        /// </summary>
        private static void UCBMonitorService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Ucb Monitor Service Starts.." };
            // Only recipients registered for ServiceMessage receive it, and the messenger holds
            // them weakly, so it does not keep them alive. The send runs on whatever thread raised
            // the event, which may not be the UI thread.
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);


        }

        /// <summary>
        /// Same pattern as the UCB handler; only the notification text differs.
        /// </summary>
        private static void FingerprintService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Fingerprint Service Starts.." };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);


        }

        /// <summary>
        /// Same pattern; the shopping cart text is broadcast once per ServiceStarted event raised.
        /// </summary>
        private static void ShoppingCartService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Shopping Cart Service Starts.." };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);
        }

        /// <summary>
        /// Same pattern, for the UDP message service started on its own task above.
        /// </summary>
        private static void UdpMessageService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Udp Message Service Starts.." };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);


        }

        /// <summary>
        /// Same pattern; it fires after the session activities were added, since those are added
        /// before Start is queued.
        /// </summary>
        private static void SessionService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Session Service Starts.." };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);


        }

        /// <summary>
        /// Same pattern; it is attached alongside the Reboot and SoftReboot handlers on the
        /// middleware service.
        /// </summary>
        private static void MiddlewareService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Middleware Service Starts.." };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);


        }

        /// <summary>
        /// Same pattern, for the credit handler service, which starts after its client has been
        /// set.
        /// </summary>
        private static void CreditHandlerService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Credit Handler Service Starts.." };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);


        }

        /// <summary>
        /// Same pattern, for the temperature monitor service.
        /// </summary>
        private static void TemperatureMonitorService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Temperature Monitor Service Starts.." };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);


        }

        /// <summary>
        /// Attached before StartAll, unlike the other handlers, which are attached before a queued
        /// Start.
        /// </summary>
        private static void DeviceService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Device Service Starts.." };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);


        }

        /// <summary>
        /// Same pattern, for the alert service that also receives the ApplicationStartup alert.
        /// </summary>
        private static void AlertService_ServiceStarted(object sender, EventArgs e)
        {
            ServiceMessage serviceMessage = new ServiceMessage { Notification = $"Alert Service Starts.." };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(serviceMessage);


        }

        #region Privates
        /// <summary>
        /// Ends this application only, not the operating system.
        /// </summary>
        private static void MiddlewareService_SoftReboot(object sender, EventArgs e)
        {
            // Dispatcher.Invoke moves the shutdown onto the UI thread, which Application.Shutdown
            // needs because the event may be raised on another thread. Invoke also blocks the
            // raising thread until the delegate has run.
            Application.Current.Dispatcher.Invoke(delegate
           {
               Application.Current.Shutdown();
           });
        }

        /// <summary>
        /// Restarts the whole machine by delegating to the public Reboot method.
        /// </summary>
        private static void MiddlewareService_Reboot(object sender, EventArgs e)
        {
            Reboot();
        }

        /// <summary>
        /// Public, so callers outside this class can restart the machine as well.
        /// </summary>
        public static void Reboot()
        {
            // Runs shutdown.exe with -r to restart and -t 1 for a one-second delay, with no
            // console window. The returned Process is not kept or waited on.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                CreateNoWindow = true,
                FileName = "shutdown.exe",
                Arguments = "-r -t 1"
            });
        }

        #endregion
    }
}
