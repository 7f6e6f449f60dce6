namespace Service.Device
{
    /// <summary>
    /// A piece of kiosk hardware that DeviceService holds and starts.
    /// </summary>
    public interface IDevice
    {
        void Start();

        void Stop();

        bool Status();
    }
}
