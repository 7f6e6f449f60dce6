/*
 * Chooses which UCB implementation the service uses. Factory reads the configured UCB port. A
 * non-empty value builds a VEUcb on that port, and an empty one gives a MockUcb. If building VEUcb
 * throws, Factory also falls back to MockUcb, so a missing or failing port still yields an IUcb.
 */
using System;
using System.Linq;
using System.Net.WebSockets;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using Service.Device.Helpers;

namespace Service.Device
{
    public static class UCB
    {

        private const string serviceName = "UCB";
        /// <summary>
        /// Local storage of logger
        /// </summary>
        private static readonly Logger ucbLogger = LogManager.GetLogger("ucbLog");

        public static IUcb Factory(IConfigurationService configurationService, IDeviceService deviceService)
        {
            IUcb ucbDevice = null;

            //Gets port from config
            var port = configurationService.GetValue(SettingNames.DEVICES_UCBPORT);

            ucbLogger.Info("UCB loading config, checking COM Port " + port);

            try
            {
                if (!String.IsNullOrEmpty(port))
                {
                    ucbDevice = new VEUcb(port);
                }
                else
                {
                    ucbDevice = new MockUcb();
                }
            }
            catch (Exception ex)
            {
                // The failure is logged together with the alert text from CreateDeviceServiceAlert
                // before falling back.
                ucbLogger.Error(ex, deviceService.CreateDeviceServiceAlert("DeviceAlert", "UCB failed to initialize"));

                ucbDevice = new MockUcb();
            }

            return ucbDevice;
        }
    }
}
