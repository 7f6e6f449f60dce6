using System;
using Service.Device.Helpers;

namespace Service.Device
{
    /// <summary>
    /// The vending machine's universal control board.
    /// </summary>
    public interface IUcb : IDevice
    {
        event EventHandler<bool> CommandComplete;

        void SubmitCommand(iSerialCommand command);

        void AddRunnerCommand(string name, RunnerCommand command);

        void setCommandDelay(int commandDelayMs);
    }
}
