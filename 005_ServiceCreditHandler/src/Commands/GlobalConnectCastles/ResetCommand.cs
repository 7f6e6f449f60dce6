/*
 * Sends a fixed reset frame and reports only the device's result code.
 */
using System;
using System.Linq;
using System.Text;

using Service.Device.Helpers;

using NLog;

namespace Service.CreditHandler.Commands.GlobalConnectCastles
{
    public class ResetCommand : SerialCommand, Service.Device.Helpers.iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public GCCastlesTransactionResult Result { get; set; }

        public ResetCommand()
        {
            timeout = 60000;

            // The frame is the three bytes 0x02, 0x37, 0x03 followed by their LRC, and it takes no
            // parameters.
            command = new byte[] { 0x02, 0x37, 0x03 };
            command = command.Concat(new byte[] { CalculateLRC(command) }).ToArray();
        }

        public override void SetResponse(byte[] response)
        {
            // Chunks accumulate until ResponseComplete sees a whole reply. Only then is the LRC
            // checked and Result read from byte 1, with Complete(false) on a bad LRC or a failing
            // read.
            if (this.response == null)
            {
                this.response = response;
            }
            else
            {
                this.response = this.response.Concat(response).ToArray();
            }

            if (this.response.ResponseComplete())
            {
                if (this.response.ResponseLRC())
                {
                    try
                    {
                        // A non-SUCCESS Result still completes with true, so callers must inspect
                        // Result.
                        Result = this.response[1].GetResponseResult();
                        Complete(true);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "An unhandled exception occurred while parsing response");
                        Complete(false);
                    }
                }
                else
                {
                    logger.Error("Error - response failed LRC " + Encoding.ASCII.GetString(this.response));
                    Complete(false);
                }

            }
        }
    }
}
