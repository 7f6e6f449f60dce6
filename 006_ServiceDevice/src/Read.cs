/*
 * Sends a fixed read query and keeps the board's reply as text in a UcbResponse, allowing 20
 * seconds for the reply.
 */
using System;
using System.Text;
using Service.Configuration;
using Service.Device.Helpers;


namespace Service.Device
{
    public class Read : SerialCommand, iSerialCommand
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public UcbResponse result { get; set; }

        public Read()
        {
            timeout = 20000;
            byte[] tempcommand = { VEUcb.STX, (byte)'r', (byte)'e', (byte)'a', (byte)'d', (byte)'?', VEUcb.CR, VEUcb.LF };
            command = tempcommand;
        }

        public override void Initialize()
        {
            base.Initialize();
            result = new UcbResponse();
        }

        public override void SetResponse(byte[] response)
        {
            // A null reply only logs and stores null; Complete is not called on that path.
            if (response == null)
            {
                this.response = response;
                logger.Error("Revision Command Timed Out - return null");
            }
            else
            {
                try
                {
                    // Only the first and last byte are dropped, so a reply STX, 'a', 'b', 'c', CR,
                    // LF yields "abc" followed by CR. A reply shorter than 2 bytes throws into the
                    // catch.
                    byte[] temp = new byte[response.Length - 2];
                    Buffer.BlockCopy(response, 1, temp, 0, response.Length - 2);

                    string message = Encoding.ASCII.GetString(temp);
                    // Any STX characters still inside the text are removed as well.
                    result = new UcbResponse
                    {
                        Response = message.Replace("\u0002", string.Empty)
                    };
                    Complete(true);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled exception has occurred while running UCB Read Command");
                    Complete(false);
                }
            }
        }
    }
}
