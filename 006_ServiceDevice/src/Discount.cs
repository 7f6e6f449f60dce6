/*
 * Sends a fixed UCB command and stores the reply's middle section as text in a UcbResponse.
 * Initialize gives result a fresh instance before a run. SetResponse cuts a fixed 10-byte prefix
 * and 2-byte suffix from the reply, decodes the remainder as ASCII, and completes with true. It
 * completes with false if the reply cannot be cut.
 */
using NLog;
using Service.Configuration;
using Service.Device.Helpers;
using System;
using System.Text;

namespace Service.Device
{
    public class Discount : SerialCommand, iSerialCommand
    {

        /// <summary>
        /// Local storage of logger
        /// </summary>
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public UcbResponse result { get; set; }

        public Discount()
        {
            timeout = 1000;
            //                             D    I   S   C   O   U   N    T   ?
            command = new byte[] { 0x02, 0x64, 0x69, 0x73, 0x63, 0x6f, 0x75, 0x6e, 0x74, 0x3f, 0x0D, 0x0A };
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
                    // Keeps the bytes between the first 10 and the last 2, so a 15-byte reply
                    // yields the 3 bytes at index 10 to 12. Replies shorter than 12 bytes make the
                    // length negative, throw, and end in Complete(false).
                    var responseData = new byte[response.Length - 12];
                    Buffer.BlockCopy(response, 10, responseData, 0, response.Length - 12);
                    
                    string responseDataStr = Encoding.ASCII.GetString(responseData);
                    this.result = new UcbResponse() { Response = responseDataStr };
                    this.Complete(true);
                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception has occurred while running UCB Discount Command");
                    this.Complete(false);
                }
            }
        }
    }
}
