/*
 * Sends a fixed reboot frame to the Swipe device. It completes once the device has sent an ACK and
 * a 14-byte reply has built up.
 */
using System;
using System.Linq;
using Service.Device.Helpers;
using NLog;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Commands.Swipe
{
    public class RebootTerminalCommand : SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private bool responseMode; //acknowledgment has been received

        public RebootTerminalCommand()
        {
            timeout = 3000; //3s
            command = new byte[]{
                0x02,
                0x02,
                0x03, 0x00, 0x00, 0x06,
                0x01, 0x00, 0x01, 0x00, 0x00, 0x00,
                0x03,
                0x04
            };
        }

        public override void SetResponse(byte[] response)
        {
            // Before the ACK, a single-byte chunk decides things: 0x06 switches to reply mode, and
            // anything else fails the command. Multi-byte chunks, and every chunk after the ACK,
            // are appended to the reply.
            if (!responseMode && response.Length == 1)
            {
                if (response[0] == 0x06)
                {
                    responseMode = true; //await next round of response as actual transaction response not acknowledgment
                }
                else
                {
                    logger.Error("Problem with Reboot device command, transmission failed");
                    Complete(false);
                }
            }
            else {
                if (this.response == null)
                {
                    this.response = response;
                }
                else
                {
                    this.response = this.response.Concat(response).ToArray();
                }

                // Completion is tested only at a total of exactly 14 bytes, and the content is
                // never checked.
                if (this.response.Length == 14)
                {
                    Complete(true);
                }
            }
        }
    }
}
