using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Service.Device.Helpers
{
    /// <summary>
    /// Owns a serial port and runs one command on it at a time: writes the command, hands each
    /// chunk the device sends to the command until it completes or its timeout passes, then writes
    /// the command's acknowledgement back. Runner commands are run again each time their interval
    /// has passed, for as long as the port is open.
    /// </summary>
    public class SerialCommandRunner
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly SerialPort serialPort;

        /// <summary>
        /// Held while a command runs. A command's completion handler may submit the next command:
        /// it runs on the thread that holds the lock, so the lock lets it in.
        /// </summary>
        private readonly object commandLock = new object();

        private readonly BlockingCollection<byte[]> received = new BlockingCollection<byte[]>();

        private readonly ConcurrentDictionary<string, RunnerCommand> runnerCommands = new ConcurrentDictionary<string, RunnerCommand>();

        private int commandDelayMs;

        public SerialCommandRunner(SerialPort serialPort)
        {
            this.serialPort = serialPort;
        }

        /// <summary>
        /// Called once the port is open.
        /// </summary>
        public void Start()
        {
            serialPort.DataReceived -= SerialPort_DataReceived;
            serialPort.DataReceived += SerialPort_DataReceived;
            Task.Factory.StartNew(RunRunnerCommands, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Runs the command and returns when it has completed or timed out.
        /// </summary>
        public void SubmitCommand(iSerialCommand command)
        {
            lock (commandLock)
            {
                Run(command);
                if (commandDelayMs > 0)
                {
                    Thread.Sleep(commandDelayMs);
                }
            }
        }

        public void AddRunnerCommand(string name, RunnerCommand command)
        {
            runnerCommands[name] = command;
        }

        /// <summary>
        /// Pause after each command before the next one is written.
        /// </summary>
        public void setCommandDelay(int commandDelayMs)
        {
            this.commandDelayMs = commandDelayMs;
        }

        public static string PrintByteArray(byte[] bytes)
        {
            return bytes == null ? string.Empty : BitConverter.ToString(bytes).Replace("-", " ");
        }

        private void Run(iSerialCommand command)
        {
            bool complete = false;
            bool success = false;
            EventHandler<bool> onComplete = (sender, result) => { complete = true; success = result; };
            command.Initialize();
            command.CommandComplete += onComplete;
            try
            {
                byte[] bytes = command.GetCommand();
                if (bytes != null && bytes.Length > 0)
                {
                    // a reply is expected to this command, not to anything sent before
                    while (received.TryTake(out _)) { }
                    logger.Debug($"{serialPort.PortName} write {PrintByteArray(bytes)}");
                    serialPort.Write(bytes, 0, bytes.Length);
                }

                var elapsed = Stopwatch.StartNew();
                while (!complete)
                {
                    int remaining = command.GetTimeout() - (int)elapsed.ElapsedMilliseconds;
                    if (remaining <= 0 || !received.TryTake(out byte[] data, remaining))
                    {
                        logger.Debug($"{serialPort.PortName} {command.GetType().Name} timed out");
                        SetResponse(command, null);
                        break;
                    }
                    logger.Debug($"{serialPort.PortName} read {PrintByteArray(data)}");
                    SetResponse(command, data);
                }

                byte[] acknowledgement = command.GetAcknowledgement();
                if (complete && success && acknowledgement != null && acknowledgement.Length > 0)
                {
                    serialPort.Write(acknowledgement, 0, acknowledgement.Length);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"{serialPort.PortName} {command.GetType().Name} failed");
            }
            finally
            {
                command.CommandComplete -= onComplete;
            }
        }

        private static void SetResponse(iSerialCommand command, byte[] data)
        {
            try
            {
                command.SetResponse(data);
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"{command.GetType().Name} could not take the response {PrintByteArray(data)}");
            }
        }

        private void RunRunnerCommands()
        {
            while (serialPort.IsOpen)
            {
                foreach (var runnerCommand in runnerCommands.Values.ToList())
                {
                    if (DateTime.Now - runnerCommand.LastRun >= runnerCommand.Interval)
                    {
                        SubmitCommand(runnerCommand.SerialCommand);
                        runnerCommand.LastRun = DateTime.Now;
                    }
                }
                Thread.Sleep(50);
            }
        }

        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int count = serialPort.BytesToRead;
                if (count > 0)
                {
                    var data = new byte[count];
                    int read = serialPort.Read(data, 0, count);
                    received.Add(data.Take(read).ToArray());
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"{serialPort.PortName} read failed");
            }
        }
    }
}
