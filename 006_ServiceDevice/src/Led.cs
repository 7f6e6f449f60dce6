/*
 * Sends an LED command whose value comes from the caller and reports whether the board
 * acknowledged it. The constructor frames objParams[0] between a fixed header and CR LF.
 * SetResponse maps the reply to OK or Error in result and completes with true either way. Callers
 * must therefore read result.Response to learn the outcome; only an exception completes with
 * false.
 */
using NLog;
using Service.Configuration;
using Service.Device.Helpers;
using System;
using System.Linq;
using System.Text;

namespace Service.Device
{
    public class Led : SerialCommand, iSerialCommand
    {

        /// <summary>
        /// Local storage of logger
        /// </summary>
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public UcbResponse result { get; set; }

        public Led(object[] objParams)
        {
            this.objParams = objParams;
            timeout = 1000;

            byte[] header;
            header = new byte[] { 0x02, 0x4c, 0x45, 0x44, 0x3b };

            byte[] messageContent;
            // objParams[0] is sent through ToString and Encoding.ASCII, which turns characters
            // outside ASCII into '?'. An empty objParams throws here during construction.
            messageContent = System.Text.Encoding.ASCII.GetBytes(objParams[0].ToString());
            byte[] trailer;
            trailer = new byte[] { 0x0D, 0x0A };

            byte[] messageBytes;
            messageBytes = header.Concat(messageContent).Concat(trailer).ToArray();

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
                    // Exactly 0x02, CR, LF means OK; anything else, including a longer reply, is
                    // Error.
                    this.result = new UcbResponse() { Response = responseDataStr == "\x02\r\n" ? "OK" : "Error" };
                    this.Complete(true);
                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception has occurred while running UCB LED Command");
                    this.Complete(false);
                }
            }
        }
    }
}
