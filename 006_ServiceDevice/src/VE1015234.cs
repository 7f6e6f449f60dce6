/*
 * Reads door state and five temperatures from a sensor board on a serial port. The constructor
 * finds the port, by USB device search first and configuration second, and prepares the port plus
 * an unstarted polling task. Start opens the port and runs the task, which writes one request byte
 * every pollingInterval until cancelled. Replies reach the DataReceived handler, which appends
 * them to a 100-byte rolling buffer. Each 13-byte frame found there updates CurrentDoorState,
 * which raises change events, and the temperatures read by GetTemperatures. Stop cancels the
 * poller and closes the port.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading.Tasks;
using System.Threading;
using NLog;
using Service.Device;
using Service.Configuration;
using Service.Configuration.Enums;
using System.Runtime.CompilerServices;

namespace Service.Device
{
    /// <summary>
    /// VE Custom Sensor Board
    /// </summary>
    public class VE1015234 : DeviceAbstract, ISensorBoard
    {
        #region Logger

        /// <summary>
        /// Local storage of logger
        /// </summary>
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler DoorOpened;

        public event EventHandler DoorClosed;

        #endregion

        #region Properties
        private bool currentDoorState;
        public bool CurrentDoorState
        {
            get
            {
                return this.currentDoorState;
            }
            set
            {

                // Events fire only on a real change. The field starts false, so a first frame
                // showing the door open raises DoorOpened, while a door closed at start raises
                // nothing.
                if (this.currentDoorState != value)
                {
                    this.currentDoorState = value;
                    OnPropertyChanged("CurrentDoorState");
                    (value ? DoorOpened : DoorClosed)?.Invoke(this, EventArgs.Empty);
                }

            }
        }
        /// <summary>
        /// Latest reading per sensor id 1 to 5; null until a valid reading arrives, and again
        /// whenever the board sends 65535.
        /// </summary>
        private Dictionary<int, decimal?> temperatures;

        /// <summary>
        /// Local Storage of Serial Port
        /// </summary>
        SerialPort sp;

        /// <summary>
        /// The local storage serial port - must be passed in.
        /// </summary>
        private string serialPort;

        /// <summary>
        /// Transitioning hardware properties
        /// </summary>
        private const string deviceName = "VE Sensor Board";

        /// <summary>
        /// Pause between poll requests, passed to WaitOne, which takes milliseconds.
        /// </summary>
        private const int pollingInterval = 750;

        private const int DefaultBaudRate = 9600;

        private const int DefaultDataBits = 8;

        private const Parity DefaultParity = Parity.None;

        private const StopBits DefaultStopBits = StopBits.One;

        /// <summary>
        /// Rolling receive buffer; indexes below currentIndex hold received bytes not yet consumed
        /// as a frame.
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// Count of held bytes and the next write position; it stays within 0 to 100.
        /// </summary>
        private int currentIndex;
        #endregion
        private CancellationTokenSource cts;
        private Task poller;
        /// <summary>
        /// Default c'tor
        /// </summary>
        /// <param name="configurationService">Configuration Service</param>
        public VE1015234(IConfigurationService configurationService)
        {
            // All five sensor ids exist from the start, so GetTemperatures always returns five
            // entries and SetTemperatureState ignores any other id.
            this.temperatures = new Dictionary<int, decimal?>() { { 1, null }, { 2, null }, { 3, null }, { 4, null }, { 5, null } };
            this.buffer = new byte[100];

            var port = configurationService.GetValue(SettingNames.DEVICES_SENSORBOARDPORT);
            // A matching USB device wins over the configured port; the configured value is used
            // only when no match is found.
            List<Dictionary<string, object>> deviceList = DeviceService.FindPnPDevice("DeviceID", "FTDIBUS\\VID_0403+PID_6001+VESB1A\\0000");
            cts = new CancellationTokenSource();
            if (deviceList.Any())
            {
                if (deviceList.Count > 1)
                {
                    logger.Warn("Multiple VE Sensor Boards detected, Selecting the first available device from the list");
                }
                // Of the matches, the first with a non-empty Port is used. If none has one, the
                // constructor throws even when a port is configured.
                var device = deviceList.Where(x => { return x.ContainsKey("Port") && !String.IsNullOrEmpty(x["Port"].ToString()); }).FirstOrDefault();

                object value;
                if (device != null && device.TryGetValue("Port", out value))
                {
                    this.serialPort = value.ToString();
                    logger.Info("VE Sensor Board detected on port: " + this.serialPort + ", awaiting Start");
                    this.sp = new SerialPort(this.serialPort, DefaultBaudRate, DefaultParity, DefaultDataBits, DefaultStopBits);
                    // The task is created but not started; Start runs it once the port opens.
                    this.poller = new Task(x => { SensorBoardPoller(); }, cts.Token, TaskCreationOptions.LongRunning);
                }
                else
                {
                    throw new Exception("VE Sensor Board detected, unable to determine COM port, please reconnect the device");
                }
            }
            else
            {
                // Fallback to the configured port; if that is empty too, construction throws.
                if (!string.IsNullOrEmpty(port))
                {
                    this.serialPort = port;
                    logger.Info("VE Sensor Board detected on port: " + this.serialPort + ", awaiting Start");
                    this.sp = new SerialPort(this.serialPort, DefaultBaudRate, DefaultParity, DefaultDataBits, DefaultStopBits);
                    this.poller = new Task(x => { SensorBoardPoller(); }, cts.Token, TaskCreationOptions.LongRunning);
                }
                else
                {
                    throw new Exception("No available VE Sensor Boards detected, please connect scanner");
                }
            }
        }

        /// <summary>
        /// Property changed - raises event on change.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns a new dictionary, so callers never hold the live readings. A sensor with a
        /// reading and an offset gets reading plus offset: 21.5 with offset -1.0 gives 20.5. Null
        /// readings stay null, and a null offset value also yields null through lifted addition.
        /// </summary>
        public Dictionary<int, decimal?> GetTemperatures(Dictionary<int, decimal?> offsets)
        {
            var retVal = new Dictionary<int, decimal?>();
            foreach (KeyValuePair<int, decimal?> data in temperatures)
            {
                var _temp = data.Value;
                if (_temp.HasValue && offsets != null && offsets.ContainsKey(data.Key))
                {
                    _temp = _temp + offsets[data.Key];
                }
                retVal.Add(data.Key, _temp);
            }
            return retVal;
        }

        /// <summary>
        /// Task for polling SensorBoard
        /// </summary>
        private void SensorBoardPoller()
        {
            byte[] sendBuffer = new byte[] { 0x41 };

            while (!cts.IsCancellationRequested)
            {
                try
                {
                    sp.Write(sendBuffer, 0, sendBuffer.Length);

                    // Waiting on the token's handle instead of sleeping lets Stop's Cancel end the
                    // pause at once.
                    cts.Token.WaitHandle.WaitOne(pollingInterval);
                }
                catch (Exception e)
                {
                    // A write failure, such as writing to a closed port, ends the loop for good;
                    // nothing here restarts it.
                    logger.Error(e, "VE Sensor Board - Error when attempting to poll SensorBoard - exiting poller");
                    break;
                }
            }
        }
        #region iDevice Implementation
        public override void Start()
        {
            // Attached before the port is opened, so the first replies reach the handler.
            sp.DataReceived += SerialPort_DataReceived;

            if (!sp.IsOpen)
            {
                try
                {
                    // The poller starts only if Open succeeds; an open failure is logged and
                    // leaves Status returning false.
                    sp.Open();

                    //Starting poller
                    this.poller.Start();
                }
                catch (UnauthorizedAccessException e)
                {
                    logger.Error(e, "An error has occurred attempting to open the VE Sensor Board on port: " + this.serialPort);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled exception has occurred while attemting to Start the VE Sensor Board");
                }
            }
        }

        public override void Stop()
        {
            sp.DataReceived -= SerialPort_DataReceived;

            if (sp.IsOpen)
            {
                try
                {

                    // Signals the poller to leave its loop before the port it writes to is closed.
                    cts.Cancel();

                    sp.Close();
                    logger.Info("The VE Sensor Board was successfully stopped");
                }
                catch (UnauthorizedAccessException e)
                {
                    logger.Error(e, "An error has occurred attempting to close the VE Sensor Board on port: " + this.serialPort);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled exception has occurred while attempting to Stop the VE Sensor Board");
                }
            }
        }

        public override bool Status()
        {
            // False whenever no port name was found; otherwise true only while the serial port is
            // open.
            if (string.IsNullOrEmpty(this.serialPort))
            {
                return false;
            }

            return this.sp != null && this.sp.IsOpen;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Receiving serial port data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Nothing is read until 13 bytes, one frame's worth, are waiting. Each event reads
                // 13 bytes and extracts at most one frame, leaving any further bytes for later
                // events.
                if (sp.BytesToRead >= 13)
                {
                    byte[] rx = new byte[13];

                    sp.Read(rx, 0, 13);

                    WriteToBuffer(rx);

                    if (TryGetMessageFromBuffer(out rx))
                    {
                        UpdateSensorBoardState(rx);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred with the VE Sensor Board while receiving data from sensorboard");
            }
        }

        private void WriteToBuffer(byte[] data)
        {
            int dataLen = data.Length;
            // Example: currentIndex 95 plus 13 new bytes reaches 108, past the 100-byte buffer.
            // The oldest 8 bytes are shifted out and writing resumes at index 87.
            int currentEnd = currentIndex + data.Length;
            int bufferSize = buffer.Length;

            if (currentEnd > bufferSize)
            {
                int offSet = currentEnd - bufferSize;
                this.ShiftBytesInBuffer(offSet);
            }

            for (int i = 0; i < dataLen; i++)
            {
                buffer[currentIndex] = data[i];
                currentIndex++;
            }
        }

        private void ShiftBytesInBuffer(int offset)
        {
            int buffLen = buffer.Length;

            // Offsets outside 0 to length minus 1 leave the buffer and currentIndex unchanged.
            if (offset >= 0 && offset < buffLen)
            {
                // With 13 or fewer bytes held, the offsets the callers pass drop everything held,
                // so no copy is needed and only the index moves.
                if (this.currentIndex > 13)
                {
                    for (int i = 0; i < this.currentIndex - offset; i++)
                    {
                        buffer[i] = buffer[offset + i];
                    }
                }
                // The bytes before the offset are discarded: either the oldest overflow, or a
                // consumed frame and any bytes ahead of it.
                currentIndex -= offset;
            }
        }

        private bool TryGetMessageFromBuffer(out byte[] message)
        {
            message = new byte[13];

            if (this.currentIndex >= 13)
            {
                int buffLen = buffer.Length;

                // Tries each start i whose 13-byte frame would end inside the held data, that is i
                // + 12 < currentIndex.
                for (int i = 0, maxIndex = currentIndex - 12; i < maxIndex; i++)
                {
                    // A frame is 13 bytes with 0x02 first and 0x03 last; the earliest match wins.
                    if (buffer[i] == 0x02 && buffer[i + 12] == 0x03)
                    {
                        for (int j = 0; j < 13; j++)
                        {
                            message[j] = buffer[i + j];
                        }
                        // Removes the frame and every byte ahead of it: with 20 bytes held and a
                        // frame at i = 4, 17 bytes go and 3 remain.
                        ShiftBytesInBuffer(i + 13);
                        return true;
                    }
                }
            }


            return false;
        }

        private bool IsBitSet(byte b, int pos)
        {
            return (b & (1 << pos)) != 0;
        }

        private void UpdateSensorBoardState(byte[] buffer)
        {

            // A clear bit 0 in byte 11 means the door is open; a set bit reports it closed.
            this.CurrentDoorState = !this.IsBitSet(buffer[11], 0);

            // Bytes 1 to 10 hold five high-byte-first pairs, one per sensor, for sensors 1 to 5 in
            // order.
            SetTemperatureState(1, new byte[] { buffer[1], buffer[2] });
            SetTemperatureState(2, new byte[] { buffer[3], buffer[4] });
            SetTemperatureState(3, new byte[] { buffer[5], buffer[6] });
            SetTemperatureState(4, new byte[] { buffer[7], buffer[8] });
            SetTemperatureState(5, new byte[] { buffer[9], buffer[10] });

        }

        private void SetTemperatureState(int temperatureSensorId, byte[] bytes)
        {
            try
            {
                if (this.temperatures.ContainsKey(temperatureSensorId))
                {
                    // High byte first: bytes 0x01, 0x2C give 300.
                    ushort b = (ushort)((bytes[0] << 8) | bytes[1]);

                    // The all-ones value 65535 is stored as null instead of being converted.
                    if ((int)b != 65535)
                    {
                        // Divided by ten, then reduced by 10: a raw 300 stores 20.0, and a raw 0
                        // stores -10.0.
                        this.temperatures[temperatureSensorId] = (decimal)b / 10M - 10M;
                    }
                    else
                    {
                        this.temperatures[temperatureSensorId] = null;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has ocurred");
            }
        }
        #endregion
    }
}
