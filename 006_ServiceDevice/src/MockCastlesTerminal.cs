using Service.Device.Helpers;

namespace Service.Device
{
    /// <summary>
    /// Used when no Castles terminal is configured or it fails to start. Commands are logged and
    /// get no reply.
    /// </summary>
    public class MockCastlesTerminal : DeviceAbstract, ICastlesTerminal
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public string SerialNumber { get; set; }

        public string Version { get; set; }

        public bool Offline { get; set; }

        public string IpAddress { get; set; }

        public int CellularReception { get; set; }

        public int PendingTransactions { get; set; }

        public void SubmitCommand(iSerialCommand command)
        {
            logger.Info($"Mock Castles Terminal - {command.GetType().Name} submitted");
        }

        public void AddRunnerCommand(string name, RunnerCommand command)
        {
            logger.Info($"Mock Castles Terminal - runner command {name} added");
        }

        public void setCommandDelay(int commandDelayMs)
        {
        }
    }
}
