using Service.Configuration;

namespace Service.Device
{
    /// <summary>
    /// Factory class for the RFID reader
    /// </summary>
    public static class RfidReader
    {
        /// <summary>
        /// No RFID reader driver or setting exists, so this is always the simulator.
        /// </summary>
        public static IRfidReader Factory(IConfigurationService configurationService, IDeviceService deviceService)
        {
            return new MockRfidReader();
        }
    }
}
