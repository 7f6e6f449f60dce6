using Service.Configuration;
using Service.Configuration.Enums;

namespace Service.Device
{
    /// <summary>
    /// Factory class for building the bill validator
    /// </summary>
    public static class BillValidator
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// No bill validator driver is held, so every setting gives the simulator.
        /// </summary>
        public static IBillValidator Factory(IConfigurationService configurationService, IDeviceService deviceService)
        {
            logger.Info($"BillValidator loading config, selecting device {configurationService.GetValue(SettingNames.DEVICES_BILLVALIDATORREADER)}");
            return new MockBillValidator();
        }
    }
}
