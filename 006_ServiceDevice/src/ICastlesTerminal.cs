using Service.Device.Helpers;

namespace Service.Device
{
    /// <summary>
    /// Castles payment terminal: the credit clients send it their serial commands and keep the
    /// terminal's reported state here.
    /// </summary>
    public interface ICastlesTerminal : IDevice
    {
        string SerialNumber { get; set; }

        string Version { get; set; }

        bool Offline { get; set; }

        string IpAddress { get; set; }

        int CellularReception { get; set; }

        int PendingTransactions { get; set; }

        void SubmitCommand(iSerialCommand command);

        void AddRunnerCommand(string name, RunnerCommand command);

        void setCommandDelay(int commandDelayMs);
    }
}
