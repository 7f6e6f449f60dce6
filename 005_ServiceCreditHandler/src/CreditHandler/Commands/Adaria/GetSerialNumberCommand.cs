/*
 * Queries the terminal for its serial number. SetResponse treats a lone first byte as the reply to
 * the command: 0x06 moves it into response mode, and any other byte completes it with failure.
 * After that, chunks accumulate until 33 bytes have arrived, and the serial is then decoded from
 * them. Completion is signalled through Complete, which Adaria listens for.
 */
using CreditHandler.Extensions.Adaria;
using NLog;
using Service.Device.Helpers;
using System.Linq;
using System.Text;

namespace CreditHandler.Commands.Adaria
{
    public class GetSerialNumberCommand : SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Stays false until 0x06 arrives; after that every chunk, including a one-byte chunk, is
        /// appended to the reply buffer.
        /// </summary>
        bool responseMode = false;

        public string SerialNumber { get; set; }
        public string SwVersion { get; set; }

        public GetSerialNumberCommand()
        {
            this.timeout = 5000;
            // GetSerialNumber
            this.command = new byte[] { 0x02, 0x02, 0x03, 0x00, 0x00, 0x09, 0x01, 0x02, 0x00, 0x00, 0x00, 0x03, 0xDF, 0x02, 0x00, 0x03, 0xD6 };

            SerialNumber = string.Empty;
            SwVersion = string.Empty;
        }

        public override void SetResponse(byte[] response)
        {
            if (!responseMode && response.Length == 1)
            {
                if (response[0] == 0x06)
                {
                    responseMode = true;
                }
                else
                {
                    logger.Error("Problem with GetSerialNumberCommand, transmission failed");
                    this.Complete(false);
                }
            }
            else
            {
                if (this.response == null)
                {
                    this.response = response;
                }
                else
                {
                    this.response = this.response.Concat(response).ToArray();
                }
                // Completes only at exactly 33 bytes; bytes 15 through 30 hold the 16 ASCII serial
                // characters.
                if (this.response.Length == 33)
                {
                    this.SerialNumber = Encoding.ASCII.GetString(this.response.Skip(15).Take(16).ToArray());
                    this.Complete(true);
                }
            }
        }
    }
}
