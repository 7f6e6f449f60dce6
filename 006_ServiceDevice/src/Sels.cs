/*
 * Sends a fixed sels query and keeps the reply text, minus its leading and trailing bytes, in a
 * UcbResponse, allowing 1 second for the reply.
 */
using System;
using System.Text;
using Service.Configuration;
using Service.Device.Helpers;
using Service.Language;


namespace Service.Device
{
    public class Sels : SerialCommand, iSerialCommand
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public UcbResponse result { get; set; }

        public Sels()
        {
            timeout = 1000;
            byte[] tempcommand = { VEUcb.STX, (byte)'s', (byte)'e', (byte)'l', (byte)'s', (byte)'?', VEUcb.CR, VEUcb.LF };
            command = tempcommand;
        }

        public override void Initialize()
        {
            base.Initialize();
            result = new UcbResponse();
        }

        public override void SetResponse(byte[] response)
        {
            // A null reply only logs and stores null, without a Complete call.
            if (response == null)
            {
                this.response = response;
                logger.Error("Revision Command Timed Out - return null");
            }
            else
            {
                try
                {
                    // The first 6 and last 2 bytes are dropped, so a 20-byte reply leaves 12 bytes
                    // starting at index 6. A reply under 8 bytes throws into the catch and gives
                    // Complete(false).
                    byte[] temp = new byte[response.Length - 8];
                    Buffer.BlockCopy(response, 6, temp, 0, response.Length - 8);
                    string message = Encoding.ASCII.GetString(temp);

                    result = new UcbResponse
                    {
                        Response = message
                    };
                    Complete(true);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled exception has occurred while running UCB Sels Command");
                    Complete(false);
                }
            }
        }
    }
}
