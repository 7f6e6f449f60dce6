using System;

namespace Service.Device.Helpers
{
    /// <summary>
    /// Base of the serial commands. command is written to the device (none: the command only
    /// listens), each chunk of the reply goes to SetResponse (null when timeout ms pass first),
    /// and the command calls Complete once its reply is whole. acknowledgment, when set, is written
    /// back to the device after a successful reply.
    /// </summary>
    public abstract class SerialCommand : iSerialCommand
    {
        protected byte[] command;

        protected byte[] acknowledgment;

        protected byte[] response;

        protected int timeout = 1000;

        protected object[] objParams;

        public event EventHandler<bool> CommandComplete;

        public virtual void Initialize()
        {
            response = null;
        }

        public byte[] GetCommand()
        {
            return command;
        }

        public byte[] GetAcknowledgement()
        {
            return acknowledgment;
        }

        public byte[] GetResponse()
        {
            return response;
        }

        public virtual void SetResponse(byte[] response)
        {
            this.response = response;
        }

        public int GetTimeout()
        {
            return timeout;
        }

        public void Complete(bool success)
        {
            CommandComplete?.Invoke(this, success);
        }

        /// <summary>
        /// Longitudinal redundancy check: the XOR of all bytes.
        /// </summary>
        public static byte CalculateLRC(byte[] bytes)
        {
            byte lrc = 0;
            foreach (byte b in bytes)
            {
                lrc ^= b;
            }
            return lrc;
        }
    }
}
