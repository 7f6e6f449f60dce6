/*
 * Builds a Castles sale frame for an amount and parses the reply into Result and TransactionId.
 * The reply may arrive in several chunks. Each chunk goes to SetResponse, and the properties are
 * meant to be read after Complete has been called.
 */
using System;
using System.Linq;
using System.Text;
using Service.Device.Helpers;
using NLog;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Commands.GlobalConnectCastles
{
    public class SaleTransactionCommand : SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private decimal amount;

        public GCCastlesTransactionResult Result { get; set; }

        public string TransactionId { get; set; }

        /// <summary>
        /// Result starts as ERROR, so a command that never completes reports ERROR. Only a
        /// non-negative amount argument builds a frame. Its LRC covers all earlier bytes, STX
        /// included, which matches the check GCCastlesExtension.ResponseLRC makes on replies.
        /// </summary>
        public SaleTransactionCommand(decimal amount)
        {
            Result = GCCastlesTransactionResult.ERROR;

            timeout = 30000; //30s

            this.amount = Math.Abs(amount);

            if (amount >= 0)
            {
                var digits = amount.ToIntegerCurrency().ToByteDigits(2);

                //Message Structure
                //<STX><AQ>[<LENGTH-AMT><AMT>]<ETX><L.R.C.>

                //Zero amount transactions such as card reads do not require an AMT argument
                command = new byte[] { GCCastles.STX, (byte)GCCastlesTransactionCommand.SALE };
                // For 3.25 the amount becomes 325 cents, so the frame carries the length field
                // "03" and then the bytes "325". For 0.05 it carries "02" and then "05". A zero
                // amount puts two 0x00 bytes where the length would go.
                if (amount > 0)
                {
                    command = command.Concat(digits.Length.ToByteDigits(2)).ToArray();
                    command = command.Concat(digits).ToArray();
                }
                else
                {
                    //empty the length and amount bytes
                    command = command.Concat(new byte[2]).ToArray();
                }

                //Apply ETX
                command = command.Concat(new byte[] { GCCastles.ETX }).ToArray();

                //Apply LRC
                command = command.Concat(new byte[] { CalculateLRC(command) }).ToArray();
            }
        }
        public override void SetResponse(byte[] response)
        {
            // Each chunk is appended to what has been received so far. Nothing is parsed until the
            // frame is complete, so a partial reply just waits for the next call.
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
                        // Byte 1 carries the result. Only on SUCCESS do bytes 2–3 give an ASCII
                        // length, with the id following from byte 4. Non-digit length bytes make
                        // int.Parse throw, which completes the command with false.
                        Result = GCCastlesExtension.GetResponseResult(this.response[1]);
                        if (Result == GCCastlesTransactionResult.SUCCESS)
                        {
                            var length = int.Parse(Encoding.ASCII.GetString(this.response.Skip(2).Take(2).ToArray()));
                            TransactionId = Encoding.ASCII.GetString(this.response.Skip(4).Take(length).ToArray());
                        }
                        Complete(true);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex, "An unhandled exception occurred while parsing response");
                        Complete(false);
                    }
                }
                else
                {
                    logger.Error($"Error - response failed LRC {Encoding.ASCII.GetString(this.response)}");
                    Complete(false);
                }
            }
        }
    }
}
