using System;
using Service.Configuration;
using Service.Configuration.Enums;

namespace Service.Device
{
    /// <summary>
    /// Factory class for building the sensor board (temperatures and door)
    /// </summary>
    public static class SensorBoard
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Never returns null: no board configured, or a board that fails to initialize, gives a
        /// MockSensorBoard.
        /// </summary>
        public static ISensorBoard Factory(IConfigurationService configurationService, IDeviceService deviceService)
        {
            ISensorBoard sensorBoard;
            var type = configurationService.GetValue(SettingNames.DEVICES_SENSORBOARD);
            logger.Info($"SensorBoard loading config, selecting device {type}");
            try
            {
                switch (configurationService.GetValue(SettingNames.DEVICES_SENSORBOARD, sensorBoardTypes.None))
                {
                    case sensorBoardTypes.VE1015234:
                        sensorBoard = new VE1015234(configurationService);
                        break;
                    default:
                        sensorBoard = new MockSensorBoard();
                        break;
                }
            }
            catch (Exception ex)
            {
                sensorBoard = new MockSensorBoard();
                logger.Error(ex, deviceService.CreateDeviceServiceAlert("DeviceAlert", $"SensorBoard Failure - Failed to initialize {type}"));
            }
            return sensorBoard;
        }
    }
}
