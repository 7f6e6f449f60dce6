using Service.Configuration;
using Service.Configuration.Enums;

namespace Service.Device
{
    /// <summary>
    /// Factory class for building the fingerprint scanner
    /// </summary>
    public static class FingerprintScanner
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// No fingerprint scanner driver is held (the DigitalPersona 4500 needs its vendor SDK), so
        /// every setting gives the simulator.
        /// </summary>
        public static IFingerprintScanner Factory(IConfigurationService configurationService, IDeviceService deviceService)
        {
            logger.Info($"FingerprintScanner loading config, selecting device {configurationService.GetValue(SettingNames.DEVICES_FINGERPRINTSCANNER)}");
            return new MockFingerprintScanner();
        }
    }
}
