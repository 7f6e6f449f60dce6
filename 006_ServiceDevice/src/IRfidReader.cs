/*
 * A device that reports each scanned RFID tag as text.
 */
using System;

namespace Service.Device
{
    public interface IRfidReader : IDevice
    {
        event EventHandler<string> RfidScanned;

        void ScanRFID(string rfid);
    }
}
