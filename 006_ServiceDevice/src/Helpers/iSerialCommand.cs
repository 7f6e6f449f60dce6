using System;

namespace Service.Device.Helpers
{
    /// <summary>
    /// A command that SerialCommandRunner writes to a serial device and feeds the reply to.
    /// </summary>
    public interface iSerialCommand
    {
        event EventHandler<bool> CommandComplete;

        void Initialize();

        byte[] GetCommand();

        byte[] GetAcknowledgement();

        byte[] GetResponse();

        void SetResponse(byte[] response);

        int GetTimeout();

        void Complete(bool success);
    }
}
