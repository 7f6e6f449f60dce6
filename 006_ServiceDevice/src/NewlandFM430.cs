/*
 * Drives one or more Newland FM430 scanners, each on its own serial port. The constructor builds a
 * closed 9600-8-N-1 port for every Plug and Play entry with the matching USB id and a COM port,
 * and throws if no such port exists. Start hooks one shared data handler to each port, opens them,
 * and starts a background poller that reopens closed ports every 10 seconds until Stop cancels it.
 * Stop then closes the ports, and it needs the cancellation source made by Start. Each read is cut
 * at CR/LF and raised through BarcodeScanned, with one debounce window across all ports.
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
    using System.Threading;
    using System.Threading.Tasks;

    public class NewlandFM430 : DeviceAbstract, IBarcodeScanner
    {
        private static readonly NLog.Logger logger =
          NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Gap that must pass between accepted hardware scans; 2000 ms unless the
        /// time-between-scans setting holds an integer.
        /// </summary>
        private TimeSpan timeoutBetweenScans;
        //CancellationSource and TaskScheduler Dedicated ThreadPool
        private CancellationTokenSource cts;
        /// <summary>
        /// Set in Start together with cts. The default scheduler plus LongRunning gives the poller
        /// its own thread; cts ends the poller loop when Stop cancels it.
        /// </summary>
        private TaskScheduler scheduler;
        //serialport
        private List<SerialPort> serialPorts;

        #region Device Consts
        private const string deviceName = "Newland FM430 Barcode Scanner";
        private const int DefaultBaudRate = 9600;
        private const int DefaultDataBits = 8;
        private const Parity DefaultParity = Parity.None;
        private const StopBits DefaultStopBits = StopBits.One;
        #endregion

        #region Events
        public event EventHandler<string> BarcodeScanned;
        #endregion

        /// <summary>
        /// One timestamp for all ports: an accepted scan on any scanner opens a window in which
        /// scans from every scanner are dropped.
        /// </summary>
        private DateTime lastBarcodeScanned = DateTime.MinValue;

        public NewlandFM430(IConfigurationService configurationService)
        {
            serialPorts = new List<SerialPort>();

            //device config for debounce
            int scanDelay = 2000; //default to 2000ms
            if (!string.IsNullOrEmpty(configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER_TIMEBETWEENSCANS)))
            {
                // A setting that is not an integer makes int.Parse throw, so construction fails.
                // Example: 3000 gives a 3 s window.
                scanDelay = int.Parse(configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER_TIMEBETWEENSCANS));
            }
            this.timeoutBetweenScans = new TimeSpan(0, 0, 0, 0, scanDelay); //time to elapse between scans before sending event

            List<Dictionary<string, object>> pnpDevices = DeviceService.FindPnPDevice("DeviceID", $@"USB\VID_1EAB&PID_1D06");
            if (pnpDevices.Any())
            {
                // Keeps only entries with a non-empty Port. Unlike the case of no match at all, an
                // empty result here means the device is present but has no COM port, and that
                // raises the first exception below.
                List<Dictionary<string, object>> pnpDeviceList = pnpDevices.Where(x => x.ContainsKey("Port") && !string.IsNullOrEmpty(x["Port"].ToString())).ToList();
                if (pnpDeviceList.Any())
                {
                    foreach (var pnpDevice in pnpDeviceList)
                    {
                        if (pnpDevice.TryGetValue("Port", out object port))
                        {
                            string PortNumber = port.ToString();
                            if (!string.IsNullOrEmpty(PortNumber))
                            {
                                logger.Info("Newland FM430 Barcode Scanner detected on port: " + PortNumber + ", awaiting Start");
                                // Every detected scanner gets its own port, kept closed until
                                // Start.
                                serialPorts.Add(new SerialPort(PortNumber, DefaultBaudRate, DefaultParity, DefaultDataBits, DefaultStopBits));
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception("Newland FM430 Barcode Scanner detected, unable to determine COM port, please reconnect the device");
                }
            }
            else
            {
                // Thrown when no entry matches the USB id at all; the factory catches constructor
                // exceptions and uses the mock instead.
                throw new Exception("No available Newland FM430 Barcode Scanners detected, please connect scanner");
            }
        }

        public override void Start()
        {
            //task management
            this.cts = new CancellationTokenSource();
            this.scheduler = TaskScheduler.Default;

            foreach (var sp in serialPorts)
            {
                // One handler serves all ports and reads from the port passed as sender.
                sp.DataReceived += this.SerialPort_DataReceived;
                if (!sp.IsOpen)
                {
                    // Open errors are logged per port and the loop carries on. Ports that failed
                    // stay closed until the poller reopens them.
                    try
                    {
                        sp.Open();
                    }
                    catch (UnauthorizedAccessException exp)
                    {
                        logger.Error(exp, "An error has occurred attempting to open the Newland FM430 Barcode Scanner on port: " + sp.PortName);
                    }
                    catch (Exception exp)
                    {
                        logger.Error(exp, "An unhandled exception has occurred while attemting to Start the Newland FM430 Barcode Scanner");
                    }
                }
            }
            //run the statuspoller
            Task.Factory.StartNew(() => this.StatusPoller(), cts.Token, TaskCreationOptions.LongRunning, this.scheduler);
        }

        private void StatusPoller()
        {
            // Every 10 s, tries to reopen each closed port; a throw from one port skips the rest
            // until the next pass. Waiting on the token's handle lets Stop end the wait at once
            // instead of after up to 10 s.
            while (!cts.IsCancellationRequested)
            {
                try
                {
                    foreach (var sp in serialPorts)
                    {
                        if (!sp.IsOpen)
                        {
                            logger.Error("The Newland FM430 Barcode Scanner has become disconnected, attempting to reopen");
                            sp.Open();
                        }
                    }
                } catch (Exception exp)
                {
                    logger.Error(exp, "An error has occurred attempting to reopen the Newland FM430 Barcode Scanner");
                }
                

                cts.Token.WaitHandle.WaitOne(10000);//10sec
            }
        }

        public override void Stop()
        {
            // Cancel runs before the closes, so the poller does not reopen a port Stop has just
            // closed.
            this.cts.Cancel();

            foreach (var sp in serialPorts)
            {
                // Detaching before Close means no barcode events are raised during shutdown, even
                // if Close throws.
                sp.DataReceived -= this.SerialPort_DataReceived;
                if (sp.IsOpen)
                {
                    try
                    {
                        sp.Close();
                        logger.Info("The Newland FM430 Barcode Scanner was successfully stopped");
                    }
                    catch (UnauthorizedAccessException exp)
                    {
                        logger.Error(exp, "An error has occurred attempting to close the Newland FM430 Barcode Scanner on port: " + sp.PortName);
                    }
                    catch (Exception exp)
                    {
                        logger.Error(exp, "An unhandled exception has occurred while attempting to Stop the Newland FM430 Barcode Scanner");
                    }
                }
            }
        }

        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                SerialPort serialPort = (SerialPort)sender;
                // Reading continues up to the line terminator, so a code split across events is joined.
                byte[] bytes = new byte[serialPort.BytesToRead];
                serialPort.Read(bytes, 0, bytes.Length);
                var received = Encoding.ASCII.GetString(bytes);
                // If the buffered bytes do not end with CR/LF, ReadTo waits on this event thread
                // for the terminator, within the port's ReadTimeout, and returns the text before
                // it. Example: "ABC" read first, then "DEF\r\n", gives barcode "ABCDEF".
                if (!received.EndsWith("\r\n"))
                {
                    received += serialPort.ReadTo("\r\n");
                }
                var barcode = received.Replace("\r\n", string.Empty);
                var now = DateTime.Now;
                logger.Info("The Newland FM430 Barcode Scanner read: " + barcode + " @ " + now.ToLongDateString());
                // Debounce against the shared timestamp. Example: with 2000 ms, scans at 0 s, 1 s
                // and 2.5 s raise events at 0 s and 2.5 s, and the one at 1 s is only logged.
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
            catch (Exception exp)
            {
                logger.Error(exp, "An unhandled exception has occurred with the Newland FM430 Barcode Scanner while scanning a barcode");
            }
        }

        public override bool Status()
        {
            // Reports true if at least one port is open, so one working scanner is enough; with no
            // ports it stays false.
            bool Status = false;
            foreach (var sp in serialPorts)
            {
                if (sp.IsOpen)
                {
                    Status = true;
                }
            }
            return Status;
        }

        public void ScanBarcode(string barcode)
        {
            // Manual codes go straight to subscribers without debounce and do not move
            // lastBarcodeScanned; null or empty input raises nothing.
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
