namespace Service.Device
{
    /// <summary>
    /// A card reader that also reads chip and contactless cards for a given amount.
    /// </summary>
    public interface IEmvReader
    {
        bool IsNFCEnabled();

        void StartEmv(decimal amount);

        void StopEmv();
    }
}
