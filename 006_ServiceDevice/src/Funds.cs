/*
 * Sends a fixed UCB command that asks for funds and parses the reply into a FundsResult.
 * SetResponse cuts the reply's frame bytes. It splits the text on ';' and reads two integer fields
 * as hundredths for the cash and cashless amounts. The command completes with false when the reply
 * is too short or lacks a second field.
 */
using NLog;
using Service.Configuration;
using Service.Device.Helpers;
using System;
using System.Text;

namespace Service.Device
{
    public class Funds : SerialCommand, iSerialCommand
    {
        /// <summary>
        /// Local storage of logger
        /// </summary>
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public FundsResult result { get; set; }

        public Funds()
        {
            // Timeout of 15000, longer than most commands here.
            timeout = 15000;
            command = new byte[] { 0x02, 0x46, 0x75, 0x6E, 0x64, 0x73, 0x3F, 0x0D, 0x0A };
        }
        public override void Initialize()
        {
            base.Initialize();
            this.result = new FundsResult();
        }
        /// <summary>
        /// Keeps bytes from index 7 up to the last two, then splits the text on ';'.
        /// </summary>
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
                    // A reply under 9 bytes gives a negative array length, throws, and completes
                    // with false.
                    var responseData = new byte[response.Length - 9];
                    Buffer.BlockCopy(response, 7, responseData, 0, response.Length - 9);

                    string responseDataStr = Encoding.ASCII.GetString(responseData);

                    string[] parsedResponse = responseDataStr.Split(new char[] { ';' });

                    int a = 0;
                    // An empty field leaves the value at 0, and a field that is not an integer is
                    // forced to 0. A reply with no ';' has no second field, so parsedResponse[1]
                    // throws and the command completes with false.
                    if (!String.IsNullOrEmpty(parsedResponse[0]) && !int.TryParse(parsedResponse[0], out a))
                        a = 0;
                    int b = 0;
                    if (!String.IsNullOrEmpty(parsedResponse[1]) && !int.TryParse(parsedResponse[1], out b))
                        b = 0;

                    // Amounts arrive as whole hundredths: a text of "1250;75" gives Cash 12.50 and
                    // Cashless 0.75. Response keeps the unsplit text.
                    this.result = new FundsResult()
                    {
                        Response = responseDataStr,
                        Cash = (decimal)a / 100,
                        Cashless = (decimal)b / 100
                    };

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
