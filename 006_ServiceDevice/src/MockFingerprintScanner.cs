using System;

namespace Service.Device
{
    /// <summary>
    /// Used when no fingerprint scanner driver is available. Scans arrive only through
    /// OnFingerprintScanned.
    /// </summary>
    public class MockFingerprintScanner : DeviceAbstract, IFingerprintScanner
    {
        public event EventHandler<FingerprintData> FingerprintScanned;

        public void OnFingerprintScanned(FingerprintData fingerprintData)
        {
            FingerprintScanned?.Invoke(this, fingerprintData);
        }
    }
}
