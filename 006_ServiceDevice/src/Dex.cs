/*
 * Sends a fixed UCB command and turns the reply into a UcbResponse. The constructor sets the
 * command bytes and timeout. Initialize resets result before a run. SetResponse trims the reply's
 * first byte and last two bytes, decodes the rest as ASCII into result, and reports success
 * through Complete.
 */
using NLog;
using Service.Configuration;
using Service.Device.Helpers;
using System;
using System.Text;

namespace Service.Device
{
    public class Dex : SerialCommand, iSerialCommand
    {

        /// <summary>
        /// Local storage of logger
        /// </summary>
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public UcbResponse result { get; set; }

        public Dex()
        {
            // Timeout of 20000, the longest of these commands; Funds uses 15000 and most others
            // use 1000.
            timeout = 20000;
            command = new byte[] { 0x02, 0x44, 0x45, 0x58, 0x3f, 0x0D, 0x0A };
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
                    // Drops one leading and two trailing bytes, so a 10-byte reply yields 7 bytes.
                    // A reply shorter than 2 bytes gives a negative array length, which throws and
                    // ends in Complete(false).
                    var responseData = new byte[response.Length - 2];
                    Buffer.BlockCopy(response, 1, responseData, 0, response.Length - 2);

                    string responseDataStr = Encoding.ASCII.GetString(responseData);

                    this.result = new UcbResponse() { Response = responseDataStr };

                    this.Complete(true);
                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception has occurred while running UCB DEX Command");
                    this.Complete(false);
                }
            }
        }
    }
}
