using System;
using Service.Configuration;
using Service.Configuration.Enums;

namespace Service.Device
{
    /// <summary>
    /// Factory class for building the Castles payment terminal
    /// </summary>
    public static class CastlesTerminal
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Never returns null: no terminal configured, or one that fails to initialize (e.g. its
        /// port is unknown), gives a MockCastlesTerminal.
        /// </summary>
        public static ICastlesTerminal Factory(IConfigurationService configurationService, IDeviceService deviceService)
        {
            ICastlesTerminal castlesTerminal;
            var type = configurationService.GetValue(SettingNames.DEVICES_CASTLESTERMINAL);
            logger.Info($"CastlesTerminal loading config, selecting device {type}");
            try
            {
                switch (configurationService.GetValue(SettingNames.DEVICES_CASTLESTERMINAL, castlesTerminalTypes.None))
                {
                    case castlesTerminalTypes.UPT1000:
                        castlesTerminal = new UPT1000(configurationService.GetValue(SettingNames.DEVICES_UPT1000PORT));
                        break;
                    default:
                        castlesTerminal = new MockCastlesTerminal();
                        break;
                }
            }
            catch (Exception ex)
            {
                castlesTerminal = new MockCastlesTerminal();
                logger.Error(ex, deviceService.CreateDeviceServiceAlert("DeviceAlert", $"CastlesTerminal Failure - Failed to initialize {type}"));
            }
            return castlesTerminal;
        }
    }
}
