using System;
using System.Linq;
using NLog;
using Service.CreditHandler.Extensions.Swipe;
using Service.Device.Helpers;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Commands.Swipe
{
    /// <summary>
    /// Waits for an unsolicited message from the terminal: either a card swipe or a heartbeat
    /// carrying session limits.
    /// </summary>
    public class SessionBeginCommand : SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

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

        /// <summary>
        /// The card number of a Swiped Stored Value card
        /// </summary>
        public string StoredValueCardNumber { get; set; }

        /// <summary>
        /// The result of the Heartbeat command
        /// </summary>
        public SwipeTransactionResult Result { get; set; }

        public SessionBeginCommand()
        {
            // The runner sends this single ACK byte back to the terminal.
            acknowledgment = new byte[1];
            acknowledgment[0] = 0x06; //Swipe device will only send the acknowledgement when ready to start session
        }

        public override void Initialize()
        {
            base.Initialize();
            // Reset per run so a card number or result from an earlier session does not leak into
            // this one.
            StoredValueCardNumber = string.Empty;
            Result = SwipeTransactionResult.ERROR;
        }

        public override void SetResponse(byte[] response)
        {
            if (this.response == null)
            {
                this.response = response;
            }
            else
            {
                // Replies can arrive split over several reads, so chunks are appended until a
                // complete frame is seen.
                this.response = this.response.Concat(response).ToArray();
            }

            if (this.response.ResponseComplete())
            {
                if (this.response.ResponseLRC())
                {
                    // Byte 7 holds the command byte of the reply frame.
                    var command = SwipeExtension.GetResponseCommand(this.response[7]);
                    if (command == SwipeTransactionCommand.CARDSWIPE)
                    {
                        Result = SwipeTransactionResult.CARDSWIPE;
                        Complete(true);
                        return;
                    }

                    if (command == SwipeTransactionCommand.HEARTBEAT)
                    {
                        //if ACI is offline, only status byte is returned
                        if (this.response[15] == (byte)0x00) {
                            IsAciConnected = true;
                        }
                        // The byte is read as BCD: its hex text is parsed as decimal, so 0x12
                        // gives 12 vends.
                        MaxVends = int.Parse(BitConverter.ToString(new byte[] { this.response[19] }));

                        // Six bytes of BCD amount; for example 00 00 00 00 12 50 becomes "1250"
                        // and then 12.50.
                        string maxAmountHex = BitConverter.ToString(this.response.Skip(23).Take(6).ToArray());
                        //remove the '-' chars left over from BitConverter.ToString()
                        maxAmountHex = maxAmountHex.Replace("-", string.Empty).TrimStart('0');
                        //divide by 100 to remove the decimal places
                        MaxAmount = decimal.Parse(maxAmountHex.Length == 0 ? "0" : maxAmountHex) / 100;

                        Result = SwipeTransactionResult.HEARTBEAT;
                        Complete(true);
                    }
                    else
                    {
                        // A valid frame for any other command ends the session unsuccessfully.
                        Complete(false);
                    }
                }
                else
                {
                    logger.Error("SessionBegin Command - LRC check failed, discarding");
                    Complete(false);
                }
            }
            else
            if (this.response.Length > 2 && !this.response.Take(3).SequenceEqual(new byte[] {0x02, 0x03, 0x02}))
            {
                logger.Error("SessionBegin Command - invalid response, discarding");
                Complete(false);
            }
        }
    }
}
