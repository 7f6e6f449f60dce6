/*
 * Stands in for a real scanner when none is configured or one fails to start. It opens no hardware
 * and raises BarcodeScanned only when code calls OnBarcodeScanned or ScanBarcode, so it suits
 * testing event handling without a device.
 */
namespace Service.Device
{
    using System;

    public class MockBarcodeScanner : DeviceAbstract, IBarcodeScanner

    {
        /// <summary>
        /// NLog logger
        /// </summary>
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region Events

        public event EventHandler<string> BarcodeScanned;

        #endregion Events

        #region Internal

        /// <summary>
        /// Raises the event directly, with no empty check and no logging. Called with no argument,
        /// it sends a fixed 13-digit sample code.
        /// </summary>
        public void OnBarcodeScanned(string barcode = "0123456789101")
        {
            this.BarcodeScanned?.Invoke(this, barcode);
        }

        #endregion Internal

        #region IBarcodeScanner Implementation

        #region Constructors

        public MockBarcodeScanner() : base()
        {
        }

        #endregion Constructors

        //expecting Event emission and receiving UPC barcodes
        public void ScanBarcode(string barcode)
        {
            // Null or empty input is logged and no event is raised; anything else is passed on
            // unchanged.
            if (!string.IsNullOrEmpty(barcode))
            {
                logger.Info($"Manual Barcode Scan: {barcode}");
                this.BarcodeScanned?.Invoke(this, barcode);
            }
            else
            {
                logger.Info($"Error - Manual Barcode Scan - Empty UPC");
            }
        }

        #endregion IBarcoceScanner Implementation
    }
}
