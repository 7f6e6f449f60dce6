using System.Threading;
using Service.Configuration;
using Service.Device.Helpers;

namespace Service.Device
{
    /// <summary>
    /// Base for board commands; SetResponse, Complete and GetAcknowledgement are empty here, so
    /// every response handling lives in the concrete commands.
    /// </summary>
    public abstract class UcbCommand
    {
        protected byte[] response;

        /// <summary>
        /// Parameters of the command. Are used internally to construct the byte array command when hte command string is the same.
        /// </summary>
        protected object[] objParams;

        public NLog.Logger ucbLogger = NLog.LogManager.GetLogger("ucbLog");

        public int Timeout { get; set; }

        public string Name { get; set; }

        protected AutoResetEvent commandTimeout;



        public void Initialize()
        {
        }

        public void SetResponse(byte[] response)
        {
        }

        public void Complete(bool success)
        {
        }

        public byte[] GetAcknowledgement()
        {
            return null;
        }

        public int GetTimeout()
        {
            return Timeout;
        }

        /// <summary>
        /// Stores the array reference without copying and always reports success.
        /// </summary>
        public bool SetParams(object[] objParams)
        {
            this.objParams = objParams;
            return true;
        }
    }
}
