/*
 * Chooses and builds the single credit handler client the service will use, based on the
 * CREDITHANDLER_CLIENT setting. Factory reads that setting twice: once as raw text for logging,
 * and once as a creditHandlerClientTypes value that defaults to DEMO. It then constructs the
 * matching client, taking any terminal or stripe reader it needs from the device service. Several
 * clients are built from others: most of the Heartland variants get a freshly created Heartland,
 * and VeCashCard combines a Heartland with an ELBENEX reader client.
 */
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using Service.Session;

namespace Service.CreditHandler
{
    public static class CreditHandlerClient
    {
        private const string serviceName = "CreditHandler";
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Every branch, including the default, assigns a client, so the method returns null only
        /// if a constructor or lookup throws first.
        /// </summary>
        public static ICreditHandlerClient Factory(IDeviceService deviceService, ICreditHandlerService creditHandlerService, IConfigurationService configurationService, ISessionService sessionService)
        {
            ICreditHandlerClient client = null;
            // The raw text is used only in log messages, so an unrecognized value still appears
            // word for word in the error below.
            string clientSetting = configurationService.GetValue(SettingNames.CREDITHANDLER_CLIENT);
            logger.Info($"CreditHandler client loading config, selecting client {clientSetting}");

            // DEMO is the fallback passed to GetValue, and the case list below picks the concrete
            // client type.
            switch (configurationService.GetValue<creditHandlerClientTypes>(SettingNames.CREDITHANDLER_CLIENT, creditHandlerClientTypes.DEMO))
            {
                case creditHandlerClientTypes.SWIPE:
                    client = new Swipe(deviceService.GetDevice<ICastlesTerminal>(), creditHandlerService, configurationService, sessionService);
                    break;

                case creditHandlerClientTypes.ELBENEX:
                    client = new ELBENEX(deviceService.GetDevice<IMagneticStripeReader>(), creditHandlerService, configurationService);
                    break;

                case creditHandlerClientTypes.HEARTLAND:
                    client = new Heartland(configurationService, creditHandlerService);
                    break;
                case creditHandlerClientTypes.CASTLES_PAY:
                    // CastlesPay gets the Castles terminal plus its own new Heartland instance,
                    // built here and not shared with any other client.
                    client = new CastlesPay(deviceService.GetDevice<ICastlesTerminal>(), creditHandlerService, new Heartland(configurationService, creditHandlerService), configurationService);
                    break;
                case creditHandlerClientTypes.ONECARD:
                    client = new OneCard(creditHandlerService, new Heartland(configurationService, creditHandlerService), configurationService);
                    break;
                case creditHandlerClientTypes.DEMO:
                    // Demo wraps a VeCashCard, which itself wraps a Heartland and a ELBENEX client
                    // that uses the magnetic stripe reader.
                    client = new Demo(creditHandlerService, configurationService, new VeCashCard(creditHandlerService, new Heartland(configurationService, creditHandlerService), new ELBENEX(deviceService.GetDevice<IMagneticStripeReader>(), creditHandlerService, configurationService), configurationService));
                    break;
                case creditHandlerClientTypes.NAYAX:
                    client = new Nayax(deviceService.GetDevice<INayaxTerminal>(), creditHandlerService, configurationService);
                    break;
                case creditHandlerClientTypes.VECASHCARD:
                    // This is the same composition as inside the Demo case, only without the Demo
                    // wrapper.
                    client = new VeCashCard(creditHandlerService, new Heartland(configurationService, creditHandlerService), new ELBENEX(deviceService.GetDevice<IMagneticStripeReader>(), creditHandlerService, configurationService), configurationService);
                    break;
                case creditHandlerClientTypes.ADARIA:
                    client = new Adaria(deviceService.GetDevice<ICastlesTerminal>(), creditHandlerService, configurationService);
                    break;
                case creditHandlerClientTypes.MOREHEARTLAND:
                    client = new MoreHeartland(deviceService.GetDevice<IMagneticStripeReader>(), creditHandlerService, configurationService, new Heartland(configurationService, creditHandlerService));
                    break;
                case creditHandlerClientTypes.OPERAHEARTLAND:
                    client = new OperaHeartland(creditHandlerService, new Heartland(configurationService, creditHandlerService), configurationService);
                    break;
                case creditHandlerClientTypes.VOLANTEHEARTLAND:
                    client = new VolanteHeartland(creditHandlerService, new Heartland(configurationService, creditHandlerService), configurationService);
                    break;
                default:
                    // Reached when the parsed value matches none of the cases above.
                    // OnClientFailure builds the message that is logged, and the mock client is
                    // still returned to the caller.
                    client = new MockCreditHandlerClient(deviceService.GetDevice<IMagneticStripeReader>(), creditHandlerService);
                    string invalidClientError = $"CreditHandler ConfigFailure - Configuration unrecognized {clientSetting}";
                    logger.Error(creditHandlerService.OnClientFailure(invalidClientError));
                    break;
            }

            return client;
        }
    }
}
