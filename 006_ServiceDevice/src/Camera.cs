/*
 * Builds the camera device. CAMERAENABLED is read only for the log line, and a MockCamera is
 * returned whatever it holds.
 */
using Service.Configuration;
using Service.Configuration.Enums;

namespace Service.Device
{
    /// <summary>
    /// Factory class for the camera device
    /// </summary>
    public static class Camera
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Never returns null, and deviceService is not used.
        /// </summary>
        public static IDevice Factory(IConfigurationService configurationService, IDeviceService deviceService)
        {
            logger.Info($"Camera loading config, enabled {configurationService.GetValue(SettingNames.CAMERAENABLED)}");
            return new MockCamera();
        }
    }
}
