/*
 * Sends a two-part setting request made of the first two parameters and stores the trimmed reply
 * text in result, logging it. Failures are only logged.
 */
using System;
using System.Linq;
using System.Text;
using Service.Configuration;
using Service.Device.Helpers;


namespace Service.Device
{
    /// <summary>
    /// UcbSetting issues a setting command for the universal control board.
    /// </summary>
    public class UcbSetting : SerialCommand, iSerialCommand
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public UcbResponse result { get; set; }

        public event EventHandler<UcbMachineStatus> SellStatusChanged;


        public UcbSetting(object[] objParams)
        {
            this.objParams = objParams;
            // Replies are given 1 second.
            timeout = 1000;

            // Both parameters are required and joined with ';', so {"a", "b"} gives STX, "a;b",
            // CR, LF. Fewer than two elements throws.
            byte[] tempcommand = { VEUcb.STX };
            byte[] tempcommand2 = { VEUcb.CR, VEUcb.LF };
            byte[] tempcommand3 = { (byte)';' };

            byte[] temp1 = Encoding.ASCII.GetBytes(this.objParams[0].ToString());
            byte[] temp2 = Encoding.ASCII.GetBytes(this.objParams[1].ToString());

            byte[] combine = tempcommand.Concat(temp1).Concat(tempcommand3).Concat(temp2).Concat(tempcommand2).ToArray();
            command = combine;
        }

        public override void Initialize()
        {
            base.Initialize();
            result = new UcbResponse();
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
                    // The first 8 and last 2 bytes are dropped, and a reply under 10 bytes throws
                    // into the catch.
                    byte[] temp = new byte[response.Length - 10];
                    Buffer.BlockCopy(response, 8, temp, 0, response.Length - 10);
                    string message = Encoding.ASCII.GetString(temp);

                    result = new UcbResponse
                    {
                        Response = message
                    };
                    // The log line interpolates the UcbResponse object itself rather than its
                    // Response text.
                    logger.Info($"{result}----- ");
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled exception has occurred while running UCB Name Command");
                }
            }
        }
    }
}
