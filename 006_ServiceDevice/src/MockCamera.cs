namespace Service.Device
{
    /// <summary>
    /// The camera as a device: the picture itself is taken by the UI's camera control.
    /// </summary>
    public class MockCamera : DeviceAbstract
    {
    }
}
