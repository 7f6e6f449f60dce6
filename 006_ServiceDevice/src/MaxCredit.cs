/*
 * Sends a max-credit command built from zero, one or two caller values and checks for a bare
 * acknowledgement. The constructor chooses the frame layout from objParams.Length. Every layout
 * starts with the same header and ends with CR LF. SetResponse sets result to OK only for the
 * exact reply 0x02, CR, LF, otherwise Error, and completes with true in both cases.
 */
using System;
using System.Linq;
using System.Text;
using NLog;
using Service.Configuration;
using Service.Device.Helpers;

namespace Service.Device
{
    public class MaxCredit : SerialCommand, iSerialCommand
    {

        /// <summary>
        /// Local storage of logger
        /// </summary>
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public UcbResponse result { get; set; }

        public MaxCredit(object[] objParams)
        {
            this.objParams = objParams;
            timeout = 1000;

            byte[] header;
            header = new byte[] { 0x02, 0x4D, 0x41, 0x58, 0x43, 0x52, 0x45, 0x44, 0x49, 0x54, 0x3B };

            byte[] trailer;
            trailer = new byte[] { 0x0D, 0x0A };

            byte[] zeroContent;
            zeroContent = new byte[] { 0x3B, 0x30 };

            byte[] messageBytes;
            // Two values give header, first value, the 0x3B separator, second value, then CR LF.
            // For {"500", "200"} the texts "500" and "200" sit on either side of the separator.
            if (objParams.Length == 2)
            {
                byte[] separator;
                separator = new byte[] { 0x3B };

                byte[] messageContent;
                messageContent = System.Text.Encoding.ASCII.GetBytes(objParams[0].ToString());
                byte[] messageContent2;
                messageContent2 = System.Text.Encoding.ASCII.GetBytes(objParams[1].ToString());

                messageBytes = header.Concat(messageContent).Concat(separator).Concat(messageContent2).Concat(trailer).ToArray();
            }
            else if (objParams.Length == 1)
            {
                // With one value, both zeroContent bytes follow it in place of a second value;
                // zeroContent's first byte equals the separator byte.
                byte[] messageContent;
                messageContent = System.Text.Encoding.ASCII.GetBytes(objParams[0].ToString());

                messageBytes = header.Concat(messageContent).Concat(zeroContent).Concat(trailer).ToArray();
            }
            else
            {
                // Any other count, including zero or more than two, sends zeroContent's second
                // byte as the first value and all of zeroContent after it. Extra parameters are
                // therefore ignored.
                messageBytes = header.Concat(zeroContent.Skip(1)).Concat(zeroContent).Concat(trailer).ToArray();
            }

            command = messageBytes;
        }

        public override void Initialize()
        {
            base.Initialize();
            this.result = new UcbResponse();
        }

        public override void SetResponse(byte[] response)
        {

            if (response == null)
            {
                this.response = response;
                logger.Error("Revision Command Timed Out - return null");
            }
            else
            {
                try
                {
                    string responseDataStr = Encoding.ASCII.GetString(response);
                    // Complete(true) here means a reply arrived, not that it was accepted;
                    // result.Response carries OK or Error.
                    this.result = new UcbResponse() { Response = responseDataStr == "\x02\r\n" ? "OK" : "Error" };
                    this.Complete(true);

                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception has occurred while running UCB MaxCredit Command");
                    this.Complete(false);
                }
            }
        }
    }
}
