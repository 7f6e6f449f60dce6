/*
 * Sends a fixed UCB command and reduces the board's reply to OK or Error in result. Initialize
 * resets result before a run. SetResponse compares the whole reply as ASCII text against a bare
 * acknowledgement frame.
 */
using System;
using System.Text;
using NLog;
using Service.Configuration;
using Service.Device.Helpers;

namespace Service.Device
{
    public class Escrow : SerialCommand, iSerialCommand
    {

        /// <summary>
        /// Local storage of logger
        /// </summary>
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public UcbResponse result { get; set; }

        public Escrow()
        {
            timeout = 1000;
            command = new byte[] { 0x02, 0x65, 0x73, 0x63, 0x72, 0x6F, 0x77, 0x0D, 0x0A };
        }
        public override void Initialize()
        {
            base.Initialize();
            this.result = new UcbResponse();
        }
        public override void SetResponse(byte[] response)
        {
            // A null reply is stored in response and logged as a timeout; only the non-null path
            // calls Complete.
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
                    // Only a reply of exactly 0x02, CR, LF counts as OK. Any other text, including
                    // extra bytes, gives Error, yet the command still completes with true.
                    this.result = new UcbResponse() { Response = responseDataStr == "\x02\r\n" ? "OK" : "Error" };
                    this.Complete(true);
                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception has occurred while running UCB Escrow Command");
                    this.Complete(false);
                }
            }
        }
    }
}
