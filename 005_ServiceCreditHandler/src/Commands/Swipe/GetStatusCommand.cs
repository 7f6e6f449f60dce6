using System;
using System.Linq;
using Service.Device.Helpers;
using NLog;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Commands.Swipe
{
    /// <summary>
    /// Asks the terminal for its status and reads the session limits it reports.
    /// </summary>
    public class GetStatusCommand : SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private bool responseMode; //acknowledgment has been received

        /// <summary>
        /// If True, the ACI is online
        /// </summary>
        public bool IsAciConnected { get; set; }

        /// <summary>
        /// A number between 1-15 indicating the number of vends a session can support, if 0 the ACI is offline
        /// </summary>
        public int MaxVends { get; set; }

        /// <summary>
        /// The maximum amount that a session could support in cents, if 0 the ACI is offline
        /// </summary>
        public decimal MaxAmount { get; set; }

        public GetStatusCommand()
        {
            // Holds for up to 30 seconds before giving up.
            timeout = 30000; //30s
            command = new byte[]{
                0x02,
                0x02,
                0x03, 0x00, 0x00, 0x0F,
                0x01, 0x02, 0x03, 0x00, 0x00, 0x09, 0xDF, 0x79, 0x00, 0xDF, 0x7A, 0x00, 0xDF, 0x7B, 0x00,
                0x03,
                0xA3
            };
        }

        public override void Initialize()
        {
            responseMode = false;
            base.Initialize();
        }

        public override void SetResponse(byte[] response)
        {
            //is it response to acknowledgment of command or actual transaction response?
            //acknowledgment response is just a single byte = 06 = Ack
            if (!responseMode && response.Length == 1)
            {
                if (response[0] == 0x06)
                {
                    responseMode = true; //await next round of response as actual transaction response not acknowledgment
                }
                else
                {
                    logger.Error("Problem with GetStatusCommand, transmission failed");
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

                // Only a reply of exactly 31 bytes is parsed; a reply that runs past 31 bytes
                // never completes and is left to time out.
                if (this.response.Length == 31)
                {
                    //if ACI is offline, only status byte is returned
                    if (this.response[15] == (byte)0x00) {
                        IsAciConnected = true;
                    }
                    // BCD read, as in SessionBeginCommand: 0x15 gives 15.
                    MaxVends = int.Parse(BitConverter.ToString(new byte[] { this.response[19] }));

                    string maxAmountHex = BitConverter.ToString(this.response.Skip(23).Take(6).ToArray());
                    //remove the '-' chars left over from BitConverter.ToString()
                    maxAmountHex = maxAmountHex.Replace("-", string.Empty).TrimStart('0');
                    //divide by 100 to remove the decimal places
                    MaxAmount = decimal.Parse(maxAmountHex.Length == 0 ? "0" : maxAmountHex) / 100;

                    Complete(true);
                }
            }
        }
    }
}
