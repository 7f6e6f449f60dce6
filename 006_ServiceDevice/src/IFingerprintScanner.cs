using System;

namespace Service.Device
{
    public interface IFingerprintScanner : IDevice
    {
        event EventHandler<FingerprintData> FingerprintScanned;
    }

    public class FingerprintData
    {
        /// <summary>
        /// The fingerprint minutiae data (FMD) of the scan, serialized.
        /// </summary>
        public string Fmd { get; set; }
    }
}
