/*
 * Drives a Jadak scanner over one serial port. The constructor finds the scanner among Plug and
 * Play entries by its USB id, takes the first entry that has a COM port, and builds a 9600-8-N-1
 * port without opening it. Start attaches the data handler and opens the port, and Stop detaches
 * the handler and closes the port. Incoming text is buffered until a CR/LF pair arrives, then
 * raised through BarcodeScanned, with a debounce window that drops reads arriving too soon after
 * the last accepted one. ScanBarcode raises the same event for codes typed in by hand.
 */
namespace Service.Device
{
    using Service.Configuration;
    using Service.Configuration.Enums;
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Linq;
    using System.Text;

    public class Jadak : DeviceAbstract, IBarcodeScanner
    {
        /// <summary>
        /// NLog logger
        /// </summary>
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Minimum gap between accepted hardware scans. It is fixed in the constructor: 2000 ms
        /// unless the time-between-scans setting holds an integer.
        /// </summary>
        private TimeSpan timeoutBetweenScans;
        // text received since the last CR/LF pair
        private string pendingData = string.Empty;
        //serialport
        private SerialPort sp;
        /// <summary>
        /// COM port name taken from the Plug and Play entry; used in log messages and checked by
        /// Status.
        /// </summary>
        private string serialPort;

        #region Device Consts
        private const string deviceName = "Jadak Barcode Scanner";
        private const int DefaultBaudRate = 9600;
        private const int DefaultDataBits = 8;
        private const Parity DefaultParity = Parity.None;
        private const StopBits DefaultStopBits = StopBits.One;
        #endregion

        #region Events
        public event EventHandler<string> BarcodeScanned;
        #endregion

        /// <summary>
        /// Time of the last scan passed on to subscribers. Because it starts at MinValue, the first
        /// scan always gets through, whatever the window.
        /// </summary>
        private DateTime lastBarcodeScanned = DateTime.MinValue;

        public Jadak(IConfigurationService configurationService)
        {
            string vidPid = @"USB\VID_0C2E&PID_096A\";
            //device config for debounce
            int scanDelay = 2000; //default to 2000ms
            // A non-integer value makes int.Parse throw out of the constructor. Example: a setting
            // of 500 gives a 0.5 s window.
            if (!string.IsNullOrEmpty(configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER_TIMEBETWEENSCANS)))
            {
                scanDelay = int.Parse(configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER_TIMEBETWEENSCANS));
            }
            this.timeoutBetweenScans = new TimeSpan(0, 0, 0, 0, scanDelay); //time to elapse between scans before sending event

            // Each match is a dictionary of device properties; the search compares the DeviceID
            // property against the scanner's USB id.
            List<Dictionary<string, object>> pnpDevices = DeviceService.FindPnPDevice("DeviceID", vidPid);
            if (pnpDevices.Any())
            {
                if (pnpDevices.Count > 1)
                {
                    logger.Warn("Multiple Jadak Barcode Scanners detected, Selecting the first available device from the list");
                }
                // With several scanners connected, only the first entry that carries a non-empty
                // Port is used; entries without a port are skipped.
                var pnpDevice = pnpDevices.Where(x => x.ContainsKey("Port") && !string.IsNullOrEmpty(x["Port"].ToString())).FirstOrDefault();
                if (pnpDevice != null && pnpDevice.TryGetValue("Port", out object port))
                {
                    this.serialPort = port.ToString();
                    logger.Info("Jadak Barcode Scanner detected on port: " + this.serialPort + ", awaiting Start");
                    // The port is only constructed here and stays closed until Start.
                    this.sp = new System.IO.Ports.SerialPort(this.serialPort, DefaultBaudRate, DefaultParity, DefaultDataBits, DefaultStopBits);
                }
                else
                {
                    throw new Exception("Jadak Barcode Scanner detected, unable to determine COM port, please reconnect the device");
                }
            }
            else
            {
                throw new Exception("No available Jadak Barcode Scanners detected, please connect scanner");
            }
        }

        public override void Start()
        {
            sp.DataReceived += this.SerialPort_DataReceived;

            if (!this.sp.IsOpen)
            {
                // Open failures, such as access being denied because another process holds the
                // port, are logged and swallowed. Start then returns normally and Status reports
                // false.
                try
                {
                    this.sp.Open();
                }
                catch (UnauthorizedAccessException exp)
                {
                    logger.Error(exp, "An error has occurred attempting to open the Jadak Barcode Scanner on port: " + serialPort);
                }
                catch (Exception exp)
                {
                    logger.Error(exp, "An unhandled exception has occurred while attemting to Start the Jadak Barcode Scanner");
                }
            }
        }

        public override void Stop()
        {
            // The handler is detached first, so no further barcode events are raised even if Close
            // fails.
            this.sp.DataReceived -= this.SerialPort_DataReceived;

            if (this.sp.IsOpen)
            {
                try
                {
                    this.sp.Close();
                    logger.Info("The Jadak Barcode Scanner was successfully stopped");
                }
                catch (UnauthorizedAccessException exp)
                {
                    logger.Error(exp, "An error has occurred attempting to close the Jadak Barcode Scanner on port: " + serialPort);
                }
                catch (Exception exp)
                {
                    logger.Error(exp, "An unhandled exception has occurred while attempting to Stop the Jadak Barcode Scanner");
                }
            }
        }

        /// <summary>
        /// ReadExisting may deliver a partial code, so text is held until a CR/LF pair arrives;
        /// CR/LF pairs are stripped but a lone CR or LF remains in the text.
        /// </summary>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // The new chunk is appended to text left from earlier events. Everything up to and
                // including the last CR/LF pair is taken out, and the rest waits for the next
                // event. Example: pending "12" plus chunk "34\r\n56" gives end 4, barcode "1234",
                // and "56" kept as pending text.
                pendingData += sp.ReadExisting();
                int end = pendingData.LastIndexOf("\r\n", StringComparison.Ordinal);
                if (end < 0)
                {
                    return;
                }
                byte[] bytes = Encoding.ASCII.GetBytes(pendingData.Substring(0, end + 2));
                pendingData = pendingData.Substring(end + 2);
                if (bytes.Length > 0)
                {
                    var barcode = Encoding.ASCII.GetString(bytes).Replace("\r\n", string.Empty);
                    var now = DateTime.Now;
                    logger.Info("The Jadak Barcode Scanner read: " + barcode + " @ " + now.ToLongDateString());
                    // Debounce: a read is passed on only if more than timeoutBetweenScans has
                    // passed since the last accepted scan. Example: with 2000 ms, a read 1.5 s
                    // after the last accepted one is logged and dropped, and it does not restart
                    // the window.
                    if (lastBarcodeScanned.Add(this.timeoutBetweenScans) < now)
                    {
                        lastBarcodeScanned = DateTime.Now;
                        this.BarcodeScanned?.Invoke(this, barcode);
                    }
                    else
                    {
                        logger.Warn($"Scan event fired before timeout {this.timeoutBetweenScans}, not passing event");
                    }
                }
            }
            catch (Exception exp)
            {
                logger.Error(exp, "An unhandled exception has occurred with the Jadak Barcode Scanner while scanning a barcode");
            }
        }

        public override bool Status()
        {
            // Returns false when no port name is known; otherwise returns whether the port is open
            // right now.
            if (string.IsNullOrEmpty(serialPort))
            {
                return false;
            }
            else
            {
                return this.sp != null && this.sp.IsOpen;
            }
        }

        public void ScanBarcode(string barcode)
        {
            // Manual entries skip the debounce check and leave lastBarcodeScanned unchanged, so
            // they never suppress a following hardware scan.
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
    }
}
