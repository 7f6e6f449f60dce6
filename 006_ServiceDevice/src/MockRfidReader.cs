/*
 * Simulated RFID reader: tags come in only through ScanRFID and go to RfidScanned subscribers,
 * while a null or empty tag is logged and dropped, so subscribers never receive one.
 */
using System;

namespace Service.Device
{
    /// <summary>
    /// The RFID reader; tags arrive only through ScanRFID.
    /// </summary>
    public class MockRfidReader : DeviceAbstract, IRfidReader
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public event EventHandler<string> RfidScanned;

        public void ScanRFID(string rfid)
        {
            if (!string.IsNullOrEmpty(rfid))
            {
                logger.Info($"Manual RFID Scan: {rfid}");
                // The null-conditional call skips the raise when nothing has subscribed.
                RfidScanned?.Invoke(this, rfid);
            }
            else
            {
                logger.Info("Error - Manual RFID Scan - Empty tag");
            }
        }
    }
}
