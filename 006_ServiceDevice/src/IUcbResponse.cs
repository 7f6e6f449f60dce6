namespace Service.Device
{
    /// <summary>
    /// Parsed reply of a universal control board command.
    /// </summary>
    public interface IUcbResponse
    {
        string Response { get; set; }
    }
}
