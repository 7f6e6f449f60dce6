using System;
using System.Text;
using System.Linq;
using Service.Device.Helpers;
using NLog;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Commands.Swipe
{
    /// <summary>
    /// Reads the terminal's serial number, along with its software version when the reply is long
    /// enough to carry one.
    /// </summary>
    public class GetSerialNumberCommand : SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private bool responseMode; //acknowledgment has been received

        /// <summary>
        /// The serial number reported by the device
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// The software version reported by the device
        /// </summary>
        public string SwVersion { get; set; }

        public GetSerialNumberCommand()
        {
            timeout = 5000; //5s
            command = new byte[]{
                0x02,
                0x02,
                0x03,
                0x00, 0x00, 0x09,
                0x01, 0x02, 0x00, 0x00,
                0x00, 0x03, 0xDF, 0x02, 0x00, 0x03, 0xD6
            };
            SerialNumber = string.Empty;
            SwVersion = string.Empty;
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
                    logger.Error("Problem with GetSerialNumberCommand, transmission failed");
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

                // A 33-byte reply holds only the 16-character serial number, taken from offset 15.
                if (this.response.Length == 33)
                {
                    SerialNumber = Encoding.ASCII.GetString(this.response.Skip(15).Take(16).ToArray());

                    Complete(true);
                }
                else if (this.response.Length > 33)
                {
                    SerialNumber = Encoding.ASCII.GetString(this.response.Skip(15).Take(16).ToArray());
                    // Byte 33 gives the length of the version string that follows it.
                    var swVersionLength = Convert.ToInt32(this.response[33]);
                    if (this.response.Length < 34 + swVersionLength)
                    {
                        return; //wait for the rest of the version string
                    }
                    SwVersion = Encoding.ASCII.GetString(this.response.Skip(34).Take(swVersionLength).ToArray());

                    Complete(true);
                }
            }
        }
    }
}
