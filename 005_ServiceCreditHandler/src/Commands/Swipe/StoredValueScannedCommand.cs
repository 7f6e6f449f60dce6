/*
 * Sends a stored value card number to the Swipe device. It completes as soon as a one-byte reply
 * arrives: true for an ACK, false for any other byte.
 */
using System.Collections.Generic;
using Service.Device.Helpers;
using System.Linq;
using NLog;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Commands.Swipe
{
    public class StoredValueScannedCommand: SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public StoredValueScannedCommand(string storedValueCardNumber)
        {
            timeout = 2000; //2s

            // The final frame is this header, a length byte, the body built in command, 0x03, and
            // an LRC over every byte after the first.
            var sendCommand = new byte[]{
                0x02,
                0x02,
                0x03, 0x00, 0x00
            };

            command = new byte[]{
                0x00,
                0xA6,
                0x00, 0x00, 0x00, 0x0B,
                0xDF, 0x74
            };

            // Split the card number into chunks of two characters
            var chunks = new List<string>();
            {
                var count = 0;
                var hold = '\0';
                // Characters are paired in order. A trailing odd character is held but never
                // added, so "12345" yields "12" and "34".
                foreach (char ch in storedValueCardNumber)
                {
                    if (count % 2 == 1)
                    {
                        chunks.Add(new string(new[] { hold, ch }));
                    }
                    else
                    {
                        hold = ch;
                    }

                    count++;
                }
            }

            // The count is read as hex too: 6 chunks become 0x06, and 12 chunks become 0x12.
            var chunkCountLength = new byte[1] { (byte)int.Parse(chunks.Count.ToString(), System.Globalization.NumberStyles.HexNumber) };
            command = command.Concat(chunkCountLength).ToArray();

            // Add all chunks
            foreach (var chunk in chunks)
            {
                // Each pair is parsed as hex, so "12" becomes 0x12. A non-hex character throws
                // FormatException from the constructor.
                var chunkValue = new byte[1] { (byte)int.Parse(chunk.ToString(), System.Globalization.NumberStyles.HexNumber) };
                command = command.Concat(chunkValue).ToArray();
            }

            // The length counts the body before 0x03 is added: 8 fixed bytes, the count byte, and
            // one byte per chunk. A 12-digit number therefore gives 15.
            var messageLength = new byte[1] { (byte)command.Length };
            sendCommand = sendCommand.Concat(messageLength).ToArray();

            command = command.Concat(new byte[] { 0x03 }).ToArray();

            command = sendCommand.Concat(command).ToArray();

            var lrcByte = new byte[1] { CalculateLRC(command.Skip(1).Take(command.Length - 1).ToArray()) };
            command = command.Concat(lrcByte).ToArray();

            SerialCommandRunner.PrintByteArray(command);
        }

        public override void SetResponse(byte[] response)
        {
            // Longer chunks are ignored, so the command waits for a one-byte reply or its timeout.
            if (response.Length == 1)
            {
                if (response[0] == 0x06)
                {
                    Complete(true); //Ack recieved
                    return;
                }
                logger.Error("Problem with Stored Value Scanned command, transmission failed");
                Complete(false);
            }
        }
    }
}
