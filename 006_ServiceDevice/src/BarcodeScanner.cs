/*
 * Picks and builds the barcode scanner named by the DEVICES_BARCODESCANNER setting, and falls back
 * to MockBarcodeScanner when the setting is UNKNOWN, is not recognised, or when building the real
 * device throws. Every path assigns a scanner, so callers always get a non-null IBarcodeScanner.
 * Failures are written to the error log as a device service alert instead of being thrown to the
 * caller.
 */
namespace Service.Device
{
    using Service.Configuration;
    using Service.Configuration.Enums;
    using System;

    /// <summary>
    /// Factory class for building a Barcode scanner service
    /// </summary>
    public static class BarcodeScanner
    {
        /// <summary>
        /// The service name
        /// </summary>
        private const string serviceName = "BarcodeScanner";

        /// <summary>
        /// NLog logger
        /// </summary>
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public static IBarcodeScanner Factory(IConfigurationService configurationService, IDeviceService deviceService)
        {
            //get type
            IBarcodeScanner barcodeScanner = null;
            // The raw setting text is read on its own only so that the log line and the
            // unrecognised-configuration alert can show the value as it was configured.
            var type = configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER);

            logger.Info("BarcodeScannerService loading config, selecting device " + type);
            try
            {
                // The typed read passes UNKNOWN as its fallback, and the switch maps each known
                // enum member to its device class; UNKNOWN leads to the mock without raising an
                // alert.
                switch (configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER, barcodeScannerTypes.UNKNOWN))
                {
                    case barcodeScannerTypes.NEWLAND_FM430:
                        barcodeScanner = new NewlandFM430(configurationService);
                        break;
                    case barcodeScannerTypes.MOTOROLA:
                        barcodeScanner = new Motorola(configurationService);
                        break;
                    case barcodeScannerTypes.JADAK:
                        barcodeScanner = new Jadak(configurationService);
                        break;
                    case barcodeScannerTypes.UNKNOWN:
                        barcodeScanner = new MockBarcodeScanner();
                        break;
                    default:
                        barcodeScanner = new MockBarcodeScanner();
                        logger.Error(deviceService.CreateDeviceServiceAlert("DeviceAlert", $"BarcodeScanner ConfigFailure - Configuration unrecognized {type}"));
                        break;
                }
            }
            catch (Exception exp)
            {
                // Device constructors throw when no matching USB device or COM port is found, or
                // when int.Parse fails on the time-between-scans setting, so the mock stands in
                // and the service keeps running.
                barcodeScanner = new MockBarcodeScanner();
                logger.Error(exp, deviceService.CreateDeviceServiceAlert("DeviceAlert", "BarcodeScanner Failure - Failed to initialize"));
            }

            return barcodeScanner;
        }
    }
}
