/*
 * Builds the card reader chosen by configuration and returns a mock when the setting is DISABLED
 * or unrecognized, or when construction throws. The setting is read twice: once as raw text for
 * log and alert messages, and once as a typed value, defaulting to DISABLED, that drives the
 * switch. For the hardware reader, the factory also fills both prompt texts from language strings.
 * Because those setters call EnableCardSwipes, this sends commands to the terminal before Start.
 * Failures become device-service alerts written to the log rather than exceptions.
 */
using System;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Language;

namespace Service.Device
{
    public static class MagneticStripeReader
    {
        private const string serviceName = "MagneticStripeReader";

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public static IMagneticStripeReader Factory(IConfigurationService configurationService, IDeviceService deviceService, ILanguageService languageService)
        {
            var result = default(IMagneticStripeReader);
            var config = configurationService.GetValue(SettingNames.DEVICES_MAGNETICSTRIPEREADER);
            logger.Info($"MagneticStripeReader loading config, selecting device {config}");
            try
            {
                switch (configurationService.GetValue(SettingNames.DEVICES_MAGNETICSTRIPEREADER, magneticStripeReaderTypes.DISABLED))
                {
                    case magneticStripeReaderTypes.DISABLED:
                        result = new MockMagneticStripeReader();
                        break;
                    case magneticStripeReaderTypes.INGENICO_UC285:
                        // This constructor throws when no device or port is found; the catch below
                        // turns that into a mock plus an alert.
                        result = new IngenicoUC285();

                        var clientType = configurationService.GetValue(SettingNames.CREDITHANDLER_CLIENT, creditHandlerClientTypes.DEMO);
                        string clientName = "Loyalty";
                        // The stored-value name fills the swipe prompt. DEMO uses a fixed name,
                        // two client types read their own configured name, and any other type uses
                        // its enum name. The language string is the format and the name is its
                        // argument.
                        switch (clientType)
                        {
                            case creditHandlerClientTypes.DEMO: clientName = "Demo Loyalty"; break;
                            case creditHandlerClientTypes.ELBENEX: clientName = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_STOREDVALUENAME); break;
                            case creditHandlerClientTypes.HEARTLAND: clientName = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_STOREDVALUENAME); break;
                            default: clientName = clientType.ToString(); break;
                        }
                        ((IngenicoUC285)result).CardSwipeText = string.Format(languageService.GetValue("INGENICO_SWIPE_STOREDVALUE"), clientName);
                        if (configurationService.GetValue(SettingNames.THEME, themeTypes.DEFAULT) != themeTypes.GIVING_MACHINE)
                        {
                            ((IngenicoUC285)result).CheckoutText = languageService.GetValue("INGENICO_CHECKOUT");
                        }
                        else
                        {
                            ((IngenicoUC285)result).CheckoutText = languageService.GetValue("INGENICO_CHECKOUT_GIVINGMACHINE");
                        }
                        break;
                    default:
                        result = new MockMagneticStripeReader();
                        logger.Error(deviceService.CreateDeviceServiceAlert("DeviceAlert", $"MagneticStripeReader ConfigFailure - Configuration unrecognized {config}"));
                        break;
                }
            }
            catch (Exception ex)
            {
                result = new MockMagneticStripeReader();
                logger.Error(ex, deviceService.CreateDeviceServiceAlert("DeviceAlert", $"MagneticStripeReader Failure - Failed to initialize {config}"));
            }
            return result;
        }
    }
}
