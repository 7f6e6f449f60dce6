/*
 * Drives one or more Motorola/Symbol scanners, each on its own serial port. The constructor builds
 * a closed 9600-8-N-1 port for every Plug and Play entry that has the matching USB id and a COM
 * port. Start attaches one shared data handler to each port, opens the ports, and launches a
 * poller that reopens any closed port every 10 seconds. Stop cancels the poller and closes the
 * ports. Stop relies on the cancellation source that Start creates, so Start must run first. Reads
 * are cut at CR/LF and raised through BarcodeScanned, subject to one debounce window shared by all
 * ports.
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

    public class Motorola : DeviceAbstract, IBarcodeScanner
    {
        private static readonly NLog.Logger logger =
         NLog.LogManager.GetCurrentClassLogger();

        private TimeSpan timeoutBetweenScans;
        //CancellationSource and TaskScheduler Dedicated ThreadPool
        private CancellationTokenSource cts;
        /// <summary>
        /// Both this and cts are set in Start. The scheduler is the default thread-pool one, and
        /// LongRunning asks it for a dedicated thread for the poller; cts is cancelled by Stop to
        /// end the poller loop.
        /// </summary>
        private TaskScheduler scheduler;
        //serialport
        private List<SerialPort> serialPorts;

        #region Device Consts
        private const string deviceName = "Motorola/Symbol Barcode Scanner";
        private const int DefaultBaudRate = 9600;
        private const int DefaultDataBits = 8;
        private const Parity DefaultParity = Parity.None;
        private const StopBits DefaultStopBits = StopBits.One;
        #endregion

        #region Events
        public event EventHandler<string> BarcodeScanned;
        #endregion

        /// <summary>
        /// Shared by every port, so a scan on one scanner inside the window suppresses a scan on
        /// another scanner.
        /// </summary>
        private DateTime lastBarcodeScanned = DateTime.MinValue;

        public Motorola(IConfigurationService configurationService)
        {
            serialPorts = new List<SerialPort>();

            //device config for debounce
            int scanDelay = 2000; //default to 2000ms
            if (!string.IsNullOrEmpty(configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER_TIMEBETWEENSCANS)))
            {
                // A non-integer setting makes int.Parse throw out of the constructor. Example: 750
                // gives a 0.75 s window.
                scanDelay = int.Parse(configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER_TIMEBETWEENSCANS));
            }
            this.timeoutBetweenScans = new TimeSpan(0, 0, 0, 0, scanDelay); //time to elapse between scans before sending event

            List<Dictionary<string, object>> pnpDevices = DeviceService.FindPnPDevice("DeviceID", $@"USB\VID_05E0&PID_1701");
            if (pnpDevices.Any())
            {
                // Entries with no Port, or an empty one, are dropped. If matches exist but none
                // has a port, nothing is thrown and the list stays empty, so Start opens nothing
                // and Status reports false.
                List<Dictionary<string, object>> pnpDeviceList = pnpDevices.Where(x => x.ContainsKey("Port") && !string.IsNullOrEmpty(x["Port"].ToString())).ToList();
                if (pnpDeviceList.Any())
                {
                    foreach (Dictionary<string, object> pnpDevice in pnpDeviceList)
                    {
                        if (pnpDevice.TryGetValue("Port", out object port))
                        {
                            string PortNumber = port.ToString();
                            if (!string.IsNullOrEmpty(PortNumber))
                            {
                                logger.Info("Motorola/Symbol Barcode Scanner detected on port: " + PortNumber + ", awaiting Start");
                                // One closed port per detected scanner; each is opened in Start.
                                serialPorts.Add(new SerialPort(PortNumber, DefaultBaudRate, DefaultParity, DefaultDataBits, DefaultStopBits));
                            }
                        }
                    }
                }
            }
            else
            {
                // Thrown only when no entry matches the USB id at all.
                throw new Exception("No available Motorola/Symbol Barcode Scanners detected, please connect scanner");
            }
        }

        public override void Start()
        {
            //task management
            this.cts = new CancellationTokenSource();
            this.scheduler = TaskScheduler.Default;

            foreach (var sp in serialPorts)
            {
                // The same handler serves every port, and it uses the sender to read from
                // whichever port fired.
                sp.DataReceived += this.SerialPort_DataReceived;
                if (!sp.IsOpen)
                {
                    // A failed open is logged and does not stop the other ports. The poller
                    // retries that port on its next pass.
                    try
                    {
                        sp.Open();
                    }
                    catch (UnauthorizedAccessException exp)
                    {
                        logger.Error(exp, "An error has occurred attempting to open the Motorola/Symbol Barcode Scanner on port: " + sp.PortName);
                    }
                    catch (Exception exp)
                    {
                        logger.Error(exp, "An unhandled exception has occurred while attemting to Start the Motorola/Symbol Barcode Scanner");
                    }
                }
            }
            // The token passed here only prevents the task from starting if it is already
            // cancelled; the loop itself checks cts on each pass.
            Task.Factory.StartNew(() => this.StatusPoller(), cts.Token, TaskCreationOptions.LongRunning, this.scheduler);
        }

        private void StatusPoller()
        {
            // Each pass tries to reopen every closed port, then waits 10 s. WaitOne on the token's
            // wait handle returns at once when Stop cancels, so shutdown does not wait out the
            // interval. An exception on one port ends that pass, and the ports after it wait until
            // the next pass.
            while (!cts.IsCancellationRequested)
            {
                try
                {
                    foreach (var sp in serialPorts)
                    {
                        if (!sp.IsOpen)
                        {
                            logger.Error("The Motorola/Symbol Barcode Scanner has become disconnected, attempting to reopen");
                            sp.Open();
                        }
                    }
                } catch (Exception exp)
                {
                    logger.Error(exp, "An error has occurred attempting to reopen the Motorola/Symbol Barcode Scanner");
                }


                cts.Token.WaitHandle.WaitOne(10000);//10sec
            }
        }

        public override void Stop()
        {
            // Cancelling first keeps the poller from reopening ports that the loop below is about
            // to close.
            this.cts.Cancel();

            foreach (var sp in serialPorts)
            {
                sp.DataReceived -= this.SerialPort_DataReceived;
                if (sp.IsOpen)
                {
                    try
                    {
                        sp.Close();
                        logger.Info("The Motorola/Symbol Barcode Scanner was successfully stopped");
                    }
                    catch (UnauthorizedAccessException exp)
                    {
                        logger.Error(exp, "An error has occurred attempting to close the Motorola/Symbol Barcode Scanner on port: " + sp.PortName);
                    }
                    catch (Exception exp)
                    {
                        logger.Error(exp, "An unhandled exception has occurred while attempting to Stop the Motorola/Symbol Barcode Scanner");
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
                // ReadTo blocks this event thread until the terminator arrives, up to the port's
                // ReadTimeout, and returns the text without the terminator. Example: buffered
                // "0123" followed by "4567\r\n" gives "01234567".
                if (!received.EndsWith("\r\n"))
                {
                    received += serialPort.ReadTo("\r\n");
                }
                var barcode = received.Replace("\r\n", string.Empty);
                var now = DateTime.Now;
                logger.Info("The Motorola/Symbol Barcode Scanner read: " + barcode + " @ " + now.ToLongDateString());
                // Debounce: the scan is raised only if more than timeoutBetweenScans has passed
                // since the last accepted scan from any port. A dropped read does not move the
                // window.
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
                logger.Error(exp, "An unhandled exception has occurred with the Motorola/Symbol Barcode Scanner while scanning a barcode");
            }
        }

        public override bool Status()
        {
            // True as soon as any one port is open; false when none is open or the list is empty.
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
            // Manual entries skip the debounce and leave lastBarcodeScanned unchanged; null or
            // empty input is only logged.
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
