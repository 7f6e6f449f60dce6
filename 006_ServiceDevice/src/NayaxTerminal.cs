using Service.Configuration;
using Service.Configuration.Enums;

namespace Service.Device
{
    /// <summary>
    /// Factory class for building the Nayax payment terminal
    /// </summary>
    public static class NayaxTerminal
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// No Nayax terminal driver is held, so every setting gives the simulator.
        /// </summary>
        public static INayaxTerminal Factory(IConfigurationService configurationService, IDeviceService deviceService)
        {
            logger.Info($"NayaxTerminal loading config, selecting device {configurationService.GetValue(SettingNames.DEVICES_NAYAXTERMINAL)}");
            return new MockNayaxTerminal();
        }
    }
}
