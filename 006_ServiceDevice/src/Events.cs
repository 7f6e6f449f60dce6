/*
 * Sends a fixed UCB command and stores the reply's middle section as the Response of an
 * EventsResult. Initialize resets result before a run. SetResponse cuts an 8-byte prefix and
 * 2-byte suffix, decodes the rest as ASCII, and completes. Only Response is filled; the Events
 * list is left unset here.
 */
using NLog;
using Service.Configuration;
using Service.Device.Helpers;
using System;
using System.Text;

namespace Service.Device
{
    public class Events : SerialCommand, iSerialCommand
    {
        /// <summary>
        /// Local storage of logger
        /// </summary>
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public EventsResult result { get; set; }

        public Events()
        {
            timeout = 1000;
            command = new byte[] { 0x02, 0x65, 0x76, 0x65, 0x6E, 0x74, 0x73, 0x3F, 0x0D, 0x0A };
        }
        public override void Initialize()
        {
            base.Initialize();
            this.result = new EventsResult();
        }

        public override void SetResponse(byte[] response)
        {
            // A null reply is stored in response and logged as a timeout; only the non-null path
            // calls Complete.
            if (response == null) {
                this.response = response;
                logger.Error("Revision Command Timed Out - return null");
            }
            else
            {
                try
                {
                    // Skips 8 leading and 2 trailing bytes, so a 14-byte reply yields 4 bytes.
                    // Replies under 10 bytes give a negative length and end in Complete(false).
                    var responseData = new byte[response.Length - 10];
                    Buffer.BlockCopy(response, 8, responseData, 0, response.Length - 10);
                    
                    string responseDataStr = Encoding.ASCII.GetString(responseData);
                    this.result = new EventsResult() { Response = responseDataStr };
                    this.Complete(true);
                }
                catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception has occurred while running UCB Events Command");
                    this.Complete(false);
                }
            }
        }
    }
}
