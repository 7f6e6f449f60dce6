using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Service.Device.Helpers;

namespace Service.Device
{
    /// <summary>
    /// Serial transport of the Castles UPT1000 payment terminal. The credit clients build the
    /// terminal's frames (Swipe, CastlesPay, Adaria commands); this hands them to a
    /// SerialCommandRunner on the configured port and keeps the terminal state they report.
    /// </summary>
    public class UPT1000 : DeviceAbstract, ICastlesTerminal
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public const int DefaultBaudRate = 115200;

        public const int DefaultDataBits = 8;

        private readonly SerialPort sp;

        private readonly SerialCommandRunner serialCommandRunner;

        public string SerialNumber { get; set; }

        public string Version { get; set; }

        public bool Offline { get; set; }

        public string IpAddress { get; set; }

        public int CellularReception { get; set; }

        public int PendingTransactions { get; set; }

        /// <summary>
        /// Throws when the port is not a serial port of this system, so the factory falls back to
        /// the mock. The port is opened by Start.
        /// </summary>
        public UPT1000(string serialPort) : base()
        {
            if (string.IsNullOrEmpty(serialPort) || !(SerialPort.GetPortNames().Contains(serialPort.ToUpper()) || File.Exists(serialPort)))
            {
                throw new Exception($"UPT1000 - Port {serialPort} not recognized as valid system COM port");
            }
            logger.Info("Castles UPT1000 detected on port: " + serialPort + ", awaiting Start");
            sp = new SerialPort(serialPort, DefaultBaudRate, Parity.None, DefaultDataBits, StopBits.One);
            serialCommandRunner = new SerialCommandRunner(sp);
        }

        public override void Start()
        {
            if (!sp.IsOpen)
            {
                try
                {
                    sp.Open();
                    serialCommandRunner.Start();
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An error has occurred attempting to open the Castles UPT1000 on port: " + sp.PortName);
                }
            }
        }

        public override void Stop()
        {
            if (sp.IsOpen)
            {
                try
                {
                    sp.Close();
                    logger.Info("The Castles UPT1000 was successfully stopped");
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An error has occurred attempting to close the Castles UPT1000 on port: " + sp.PortName);
                }
            }
        }

        public override bool Status()
        {
            return sp.IsOpen;
        }

        public void SubmitCommand(iSerialCommand command)
        {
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
    }
}
