/*
 * Sends a fixed status query and turns the board's reply into a StatusResult with door state,
 * machine status and credit, plus optional temperature, health, motion sensor and cashless fields.
 * Replies may arrive in pieces. SetResponse hands each piece to responseComplete, which gathers
 * the pieces in buffer and keeps bytes after a second STX in temp for the next call, and parsing
 * starts only when a whole reply is present. A successful parse is followed by Complete(true); an
 * exception clears buffer and gives Complete(false).
 */
using System;
using System.Linq;
using System.Text;
using Service.Configuration;
using Service.Device.Helpers;


namespace Service.Device
{
    public class Status : SerialCommand, iSerialCommand
    {
        #region Control byte codes
        /// <summary>
        /// Start of Text
        /// </summary>
        public const byte STX = 0x02;

        /// <summary>
        /// End of Text
        /// </summary>
        public const byte ETX = 0x03;

        /// <summary>
        /// Carriage Return
        /// </summary>
        public const byte CR = 0x0D;

        /// <summary>
        /// Line feed
        /// </summary>
        public const byte LF = 0x0A;
        #endregion Control byte codes

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public StatusResult result { get; set; }

        private byte[] buffer;

        private byte[] temp;

        /// <summary>
        /// The request never varies, so no parameters are taken; replies are given 3 seconds.
        /// </summary>
        public Status()
        {
            timeout = 3000;
            byte[] tempcommand = { VEUcb.STX, (byte)'s', (byte)'t', (byte)'a', (byte)'t', (byte)'u', (byte)'s', (byte)'?', VEUcb.CR, VEUcb.LF };
            command = tempcommand;
        }

        public override void Initialize()
        {
            base.Initialize();
            result = new StatusResult();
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
                    // An incomplete reply returns here without a Complete call and leaves its
                    // bytes in buffer.
                    if (responseComplete(response))
                    {
                        // copy message into response
                        response = buffer;

                        // The first 8 and last 2 bytes are dropped; a reply under 10 bytes throws
                        // into the catch.
                        byte[] temp = new byte[response.Length - 10];
                        Buffer.BlockCopy(response, 8, temp, 0, response.Length - 10);
                        string responseStr = Encoding.ASCII.GetString(temp);

                        var splitValues = responseStr.Split(';');

                        // the machine status is the second character of the first field, the door state the first.
                        int amount = 0;
                        // The second field is credit in cents: "125" becomes 1.25, and an empty or
                        // unparsable field gives 0.
                        if (!string.IsNullOrEmpty(splitValues[1]))
                            if (!(int.TryParse(splitValues[1], out amount)))
                                amount = 0;

                        // A first field "13" gives DoorOpen true and a status parsed from "3"; any
                        // first character other than '1' means closed.
                        result = new StatusResult
                        {
                            Response = responseStr,
                            Status = VEUcb.ParseMachineStatus(splitValues[0]?.Substring(1, 1)),
                            DoorOpen = splitValues[0]?.Substring(0, 1) == "1",
                            Credit = (decimal)amount / 100,
                        };

                        // Fields from index 2 on are tagged by a letter anywhere in them and
                        // tested in the order F, H, S, R. A field holding two of these letters
                        // takes the first matching branch.
                        for (int i = 2; i < splitValues.Length; i++)
                        {
                            if (splitValues[i].Contains("F"))
                            {
                                // Everything after the first character is kept as text, so "F72"
                                // gives "72".
                                result.Temperature = splitValues[i]?.Substring(1, splitValues[i].Length - 1);
                            }
                            else
                            if (splitValues[i].Contains("H"))
                            {
                                result.HealthStatus = VEUcb.ParseHealthStatus(splitValues[i]?.Substring(1,1));
                            }
                            else
                            if (splitValues[i].Contains("S"))
                            {
                                result.MotionSensorStatus = VEUcb.ParseMotionSensorStatus(splitValues[i]?.Substring(1, 1));
                            }
                            else
                            if (splitValues[i].Contains("R"))
                            {
                                // A two-character field such as "R1" is a cashless status; a
                                // longer one such as "R12" keeps "12" as the pending selection.
                                int length = splitValues[i].Length;
                                if (length == 2)
                                {
                                    result.CashlessStatus = VEUcb.ParseMachineStatus(splitValues[i]?.Substring(1, 1));
                                }
                                else
                                {
                                    result.CashlessPendingSelection = splitValues[i]?.Substring(1, splitValues[i].Length - 1);
                                }
                            }
                        }

                        Complete(true);
                        // The buffer is cleared after every parse attempt, so the next reply
                        // starts from an empty buffer.
                        buffer = null;
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled exception has occurred while running UCB Status Command");
                    // Clearing buffer here keeps a failed reply from being joined to the next one.
                    buffer = null;
                    Complete(false);
                }
            }
        }

        /// <summary>
        /// Returns true once buffer holds a whole reply. The checks run in order: bytes carried in
        /// temp, a fragment that is a whole reply, a first fragment, a fragment with a new STX, a
        /// closing fragment, and otherwise a middle fragment.
        /// </summary>
        private bool responseComplete(byte[] message)
        {
            bool result = false;
            try
            {
                if (temp != null)
                {
                    buffer = temp;
                    temp = null;
                }

                // STX first and ETX or CR LF last marks a self-contained reply, which replaces
                // buffer.
                if (message[0] == STX && message.Length > 2 && (message[message.Length - 1] == ETX || (message[message.Length - 2] == CR && message[message.Length - 1] == LF)))
                {
                    // full message
                    buffer = message;
                    result = true;
                }
                else
                if (message[0] == STX && buffer == null)
                {
                    // start of the response, but not the end yet
                    buffer = message;
                }
                else
                if (message.Contains(STX) && buffer != null)
                {
                    // A new STX after position 0 ends the pending reply. The bytes before it are
                    // appended to buffer, and the rest is kept in temp, where the next call picks
                    // it up as the start of buffer.
                    int i = Array.IndexOf(message, STX);
                    if (i > 0)
                    {
                        // assume the end of one message stream and beginning of next
                        var temp1 = new byte[buffer.Length + i];
                        Buffer.BlockCopy(buffer, 0, temp1, 0, buffer.Length);
                        Buffer.BlockCopy(message, 0, temp1, buffer.Length, i);
                        buffer = temp1;
                        // now store the 2nd part of the message
                        temp = new byte[message.Length - i];
                        Buffer.BlockCopy(message, i, temp, 0, message.Length - i);
                        result = true;
                    }
                }
                else
                if (message[message.Length - 1] == ETX || (message.Length > 1 && message[message.Length - 2] == CR && message[message.Length - 1] == LF) || (message.Length == 1 && message[message.Length - 1] == LF))
                {
                    // last part of the message
                    var temp1 = new byte[buffer.Length + message.Length];
                    // A lone LF counts as a closing fragment because the CR may have ended the
                    // previous piece.
                    Buffer.BlockCopy(buffer, 0, temp1, 0, buffer.Length);
                    Buffer.BlockCopy(message, 0, temp1, buffer.Length, message.Length);
                    buffer = temp1;
                    result = true;
                }
                else
                {
                    // must be a subset of the message stream - add it to the buffer
                    var temp1 = new byte[buffer.Length + message.Length];
                    // Anything else is treated as the middle of a reply and appended, and false
                    // keeps SetResponse waiting.
                    Buffer.BlockCopy(buffer, 0, temp1, 0, buffer.Length);
                    Buffer.BlockCopy(message, 0, temp1, buffer.Length, message.Length);
                    buffer = temp1;
                }

            }
            catch (Exception ex)
            {
                // An exception, such as one from an empty fragment, is logged and reported as an
                // incomplete reply.
                logger.Error(ex, "An unhandled exception has occurred while attempting to determine whether the UCB response was complete");
            }

            return result;
        }
    }
}
