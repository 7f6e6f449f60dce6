/*
 * A device that reports each scanned barcode as text.
 */
using System;

namespace Service.Device
{
    public interface IBarcodeScanner : IDevice
    {
        event EventHandler<string> BarcodeScanned;

        void ScanBarcode(string barcode);
    }
}
