using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Service.Configuration;
using Service.Device.Helpers;

namespace Service.Device
{
    /// <summary>
    /// Serial driver for the universal control board; commands are handed to a SerialCommandRunner,
    /// which Start creates, so SubmitCommand, AddRunnerCommand and setCommandDelay must not be
    /// called before Start.
    /// </summary>
    public class VEUcb : DeviceAbstract, IUcb, IDevice
    {
        #region Property

        private SerialPort sp;

        private string serialPort;

        const string deviceName = "VE Universal Control Board";

        private static readonly NLog.Logger ucbLogger = NLog.LogManager.GetLogger("ucbLog");

        public const Int32 DefaultBaudRate = 9600;

        public const Int32 DefaultDataBits = 8;

        public const Parity DefaultParity = Parity.None;

        public const StopBits DefaultStopBits = StopBits.One;


        #region Implement SerialCommand
        public iSerialCommand CurrentCommand;

        public event EventHandler<Boolean> CommandComplete;
        #endregion

        #region Control byte codes
        public const byte STX = 0x02;

        public const byte ETX = 0x03;

        public const byte CR = 0x0D;

        public const byte LF = 0x0A;
        #endregion Control byte codes

        private byte[] buffer;

        private byte[] temp;

        #endregion

        #region implement

        /// <summary>
        /// Indicates whether the last command sent is complete
        /// </summary>
        private bool commandComplete = false;

        /// <summary>
        /// Used to wait for the command to complete before returning the response code of success or failure
        /// </summary>
        private AutoResetEvent commandTimeout;

        /// <summary>
        /// Allows to stop the background thread completely
        /// </summary>
        CancellationTokenSource cts;

        Task commandRunner;

        /// <summary>
        /// Class that issues commands asynchronously.
        /// </summary>
        SerialCommandRunner serialCommandRunner;

        #endregion

        /// <summary>
        /// holds the name of the com port that the control board is connected to.
        /// </summary>
        private string comPort = string.Empty;

        public VEUcb(string serialPort) : base()
        {
            cts = new CancellationTokenSource();
            commandTimeout = new AutoResetEvent(false);

            // The port name is upper-cased before matching the system list, so "com3" is accepted
            // when the system reports "COM3"; the original spelling is kept for the port itself.
            // Off Windows a port is a device path, which GetPortNames may not list (e.g. a pty).
            if (System.IO.Ports.SerialPort.GetPortNames().Contains(serialPort.ToUpper()) || System.IO.File.Exists(serialPort))
            {
                comPort = serialPort;
                this.serialPort = serialPort;
                ucbLogger.Info("VE Universal Control Board detected on port: " + serialPort + ", awaiting Start");
                // Fixed 9600 baud, 8 data bits, no parity, one stop bit; the constructor never
                // opens the port, Start does.
                sp = new SerialPort(serialPort, DefaultBaudRate, Parity.None, DefaultDataBits, StopBits.One);
            }
            else
            {
                // An unknown port name fails construction, so an instance always holds a non-null
                // port.
                throw new Exception("UCB - Port not recognized as valid system COM port");
            }

        }

        public override void Start()
        {
            // Calling Start on an already open port does nothing, so no second runner is created.
            if (!sp.IsOpen)
            {
                try
                {
                    // The runner is built before Open so it wraps the same port object; if Open
                    // throws, the error is only logged and the runner stays unstarted.
                    serialCommandRunner = new SerialCommandRunner(sp);
                    sp.Open();
                    serialCommandRunner.Start();
                }
                catch (UnauthorizedAccessException uaex)
                {
                    ucbLogger.Error(uaex, "An error has occurred attempting to open the VE Universal Control Board on port: " + serialPort);
                }
                catch (Exception ex)
                {
                    ucbLogger.Error(ex, "An unhandled exception has occurred while attemting to Start the VE Universal Control Board");
                }
            }
        }

        public override void Stop()
        {
            if (sp.IsOpen)
            {
                try
                {
                    // Cancelling first signals background work to stop before the port is closed
                    // underneath it; the source is not recreated, so cancellation persists after a
                    // later Start.
                    cts.Cancel();
                    sp.Close();
                    ucbLogger.Info("The VE Universal Control Board was successfully stopped");
                }
                catch (UnauthorizedAccessException uaex)
                {
                    ucbLogger.Error(uaex, "An error has occurred attempting to close the VE Universal Control Board on port: " + serialPort);
                }
                catch (Exception ex)
                {
                    ucbLogger.Error(ex, "An unhandled exception has occurred while attempting to Stop the VE Universal Control Board");
                }
            }
        }

        public override bool Status()
        {
            // Status reports true only when a recognised port was stored and the port is currently
            // open.
            if (string.IsNullOrEmpty(comPort))
            {
                return false;
            }
            if (sp == null)
            {
                return false;
            }
            return sp.IsOpen;
        }

        public void SubmitCommand(iSerialCommand command)
        {
            // Responses are routed to CurrentCommand, so submitting a new command redirects any
            // late reply from the previous one.
            CurrentCommand = command;
            serialCommandRunner.SubmitCommand(command);
        }

        public void AddRunnerCommand(string name, RunnerCommand command)
        {
            serialCommandRunner.AddRunnerCommand(name, command);
        }

        public void setCommandDelay(int commandDelayMs)
        {
            serialCommandRunner.setCommandDelay(commandDelayMs);
        }

        /// <summary>
        /// This command parses the status word into the enum UcbMachineStatus
        /// </summary>
        public static UcbMachineStatus ParseMachineStatus(string statusWord)
        {
            UcbMachineStatus status;
            // Enum.TryParse accepts enum names and numeric strings; anything else, including null
            // or empty, maps to UNKNOWN.
            if (!Enum.TryParse(statusWord, out status))
            {
                status = UcbMachineStatus.UNKNOWN;
            }
            return status;
        }

        /// <summary>
        /// This command parses the health word into the enum HealthStatus
        /// </summary>
        public static HealthStatus ParseHealthStatus(string statusWord)
        {
            HealthStatus status;
            if (!Enum.TryParse(statusWord, out status))
            {
                status = HealthStatus.UNKNOWN;
            }
            return status;
        }

        /// <summary>
        /// This command parses the motion sensor word into the enum MotionSensorStatus
        /// </summary>
        public static MotionSensorStatus ParseMotionSensorStatus(string statusWord)
        {
            MotionSensorStatus status;
            if (!Enum.TryParse(statusWord, out status))
            {
                status = MotionSensorStatus.UNKNOWN;
            }
            return status;
        }

        public byte[] GetAcknowledgement()
        {
            return null;
        }

        public void SetResponse(byte[] response)
        {
            CurrentCommand.SetResponse(response);
        }

        public int GetTimeout()
        {
            return 0;
        }

        public void Complete(bool success)
        {
            CurrentCommand.Complete(success);
        }
    }
}
