namespace Service.Device.Helpers
{
    /// <summary>
    /// Frame control bytes of the serial devices.
    /// </summary>
    public enum CommDeviceConstants : byte
    {
        STX = 0x02,
        ETX = 0x03,
    }
}
