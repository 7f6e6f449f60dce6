/*
 * Sends a sell request for one selection, with an optional second parameter that the log line
 * calls the price, and follows the board's replies until the sale reaches a final status. Serial
 * data may arrive in pieces, so each SetResponse call first passes its bytes to responseComplete,
 * which gathers them in buffer and holds any bytes after a second STX in temp for the next call.
 * An assembled reply is parsed into result and its status is raised through SellStatusChanged.
 * Complete(true) is called only for the statuses in fullStatus.
 */
using System;
using System.Linq;
using System.Text;
using Service.Configuration;
using Service.Device.Helpers;

namespace Service.Device
{
    /// <summary>
    /// Sell issues the sell command for the universal control board.
    /// </summary>
    public class Sell : SerialCommand, iSerialCommand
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

        public SellResult result { get; set; }

        /// <summary>
        /// Raised once per assembled reply, including replies whose status does not end the sale.
        /// </summary>
        public event EventHandler<UcbMachineStatus> SellStatusChanged;

        /// <summary>
        /// Fragments of the reply being assembled; null between replies.
        /// </summary>
        private byte[] buffer;

        private byte[] temp;



        public Sell(object[] objParams)
        {
            this.objParams = objParams;
            timeout = 45000;
            // With two or more parameters, {5, 150} gives STX, "sell;5;150", CR, LF; a single
            // parameter 5 gives STX, "sell;5", CR, LF. Elements after the second are ignored, and
            // an empty array throws.
            if (this.objParams.Length > 1)
            {
                byte[] tempcommand = { VEUcb.STX, (byte)'s', (byte)'e', (byte)'l', (byte)'l', (byte)';' };
                byte[] tempcommand2 = { VEUcb.CR, VEUcb.LF };
                byte[] tempcommand3 = { (byte)';' };

                byte[] temp1 = Encoding.ASCII.GetBytes(this.objParams[0].ToString());
                byte[] temp2 = Encoding.ASCII.GetBytes(this.objParams[1].ToString());

                byte[] combine = tempcommand.Concat(temp1).Concat(tempcommand3).Concat(temp2).Concat(tempcommand2).ToArray();
                command = combine;
            }
            else
            {
                byte[] tempcommand = { VEUcb.STX, (byte)'s', (byte)'e', (byte)'l', (byte)'l', (byte)';' };
                byte[] tempcommand2 = { VEUcb.CR, VEUcb.LF };

                byte[] temp1 = Encoding.ASCII.GetBytes(this.objParams[0].ToString());

                byte[] combine = tempcommand.Concat(temp1).Concat(tempcommand2).ToArray();
                command = combine;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            result = new SellResult();
        }

        public override void SetResponse(byte[] response)
        {
            if (response == null)
            {
                this.response = response;
                logger.Error("Revision Command Timed Out - return null");
            }
            else
            if (responseComplete(response))
            {
                // When responseComplete returns false nothing else happens and the fragment waits
                // in buffer. Here the assembled reply replaces the fragment, and buffer is cleared
                // so the next reply starts empty.
                response = buffer;
                buffer = null;

                // Statuses that end the sale; any other status is reported through the event but
                // leaves the command without a Complete call.
                UcbMachineStatus[] fullStatus =
                {
                    UcbMachineStatus.SELECTION_OK,
                    UcbMachineStatus.SELECTION_FAILED,
                    UcbMachineStatus.SELECTION_LOCKED,
                    UcbMachineStatus.SELECTION_NOT_AVAILABLE,
                    UcbMachineStatus.SELECTION_ISUFFICIENT_FUNDS,
                    UcbMachineStatus.UNKNOWN
                };
                this.response = response;

                // The first 8 and last 2 bytes of the assembled reply are dropped. A reply shorter
                // than 10 bytes throws out of SetResponse.
                byte[] temp = new byte[response.Length - 10];
                Buffer.BlockCopy(response, 8, temp, 0, response.Length - 10);
                string message = Encoding.ASCII.GetString(temp);

                var splitValues = message.Split(';');
                int Credit = 0;
                // the machine status is the second character of the first field.
                result = new SellResult
                {
                    Status = VEUcb.ParseMachineStatus(splitValues[0]?.Substring(1, 1))
                };

                // The second field is credit in cents, so "250" gives 2.50; an empty or unparsable
                // field gives 0.
                if (!string.IsNullOrEmpty(splitValues[1]))
                    if (!(int.TryParse(splitValues[1], out Credit)))
                        Credit = 0;

                result.Credit = (decimal)Credit / 100;
                // A third field holding "S", such as "S2", supplies a secondary status from its
                // second character.
                if (splitValues[2] != null && splitValues[2].Contains("S"))
                {
                    result.SecondaryStatus = VEUcb.ParseMachineStatus(splitValues[2]?.Substring(1, 1));
                }

                string power;

                // objParams itself is the format argument array, so {5, 150} logs "Selection:5
                // Price:150". With one parameter the line shows selection 0 and a default price.
                if (this.objParams.Length == 2)
                    power = string.Format("Selection:{0} Price:{1}", this.objParams);
                else
                    power = string.Format("Selection: {0} Price: Default", 0);

                // This status comes from index 9 of the parsed text, which is byte 17 of the
                // assembled reply, not from the first field. It alone decides the event value and
                // whether the sale is complete.
                UcbMachineStatus machineStatus = VEUcb.ParseMachineStatus(message.Substring(9, 1));

                logger.Info(message + " - " + power);
                SellStatusChanged?.Invoke(this, machineStatus);

                if (fullStatus.Contains(machineStatus))
                {
                    Complete(true);
                }
            }
        }

        /// <summary>
        /// Returns true when buffer holds a whole reply. The branches are tried in order:
        /// carried-over temp, a self-contained fragment, a first fragment, a fragment holding a new
        /// STX, a closing fragment, and otherwise a middle fragment.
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

                // A fragment that starts with STX and ends with ETX or CR LF is a full reply and
                // replaces whatever buffer held.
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
                    // Bytes before the STX close the pending reply, and the rest from the STX on
                    // is saved in temp. For buffer STX, 'a' and fragment 'b', CR, LF, STX, 'c',
                    // buffer becomes STX, 'a', 'b', CR, LF and temp becomes STX, 'c'.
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
                    // The closing fragment ends with ETX, with CR LF, or with a lone LF when the
                    // CR arrived in the previous fragment; it is appended and the reply is
                    // complete.
                    Buffer.BlockCopy(buffer, 0, temp1, 0, buffer.Length);
                    Buffer.BlockCopy(message, 0, temp1, buffer.Length, message.Length);
                    buffer = temp1;
                    result = true;
                }
                else
                {
                    // must be a subset of the message stream - add it to the buffer
                    var temp1 = new byte[buffer.Length + message.Length];
                    // A fragment with no STX and no terminator is appended, and false is returned
                    // so SetResponse waits for more.
                    Buffer.BlockCopy(buffer, 0, temp1, 0, buffer.Length);
                    Buffer.BlockCopy(message, 0, temp1, buffer.Length, message.Length);
                    buffer = temp1;
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while attempting to determine whether the UCB response was complete");
            }

            return result;
        }
    }
}
