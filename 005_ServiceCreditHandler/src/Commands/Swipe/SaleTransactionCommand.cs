/*
 * Builds a Swipe sale request for an amount and a quantity, and turns the device's replies into a
 * SwipeSale. The device first sends a one-byte ACK. After that, chunks build up until
 * SwipeExtension finds a complete frame with a valid LRC. The frame's command byte then selects a
 * sale outcome or a cancel/timeout outcome.
 */
using System;
using System.Linq;
using Service.CreditHandler.Extensions.Swipe;
using Service.Device.Helpers;
using NLog;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Commands.Swipe
{
    public class SaleTransactionCommand : SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private bool responseMode; //acknowledgment has been received

        private decimal amount;
        private int quantity;

        public SwipeSale Result { get; set; }

        public SaleTransactionCommand(decimal amount, int quantity)
        {
            acknowledgment = new byte[1];
            acknowledgment[0] = 0x06;

            timeout = 120000; //120s

            this.amount = amount;
            this.quantity = quantity;

            Result = new SwipeSale();

            var amtHex = new byte[2];
            // The quantity's decimal digits are read as hex, so 12 becomes the byte 0x12. A
            // quantity of 100 gives 0x100, and the cast keeps only 0x00. A negative quantity
            // throws FormatException, because HexNumber allows no sign.
            var qtyHex = new byte[1] { (byte)int.Parse(quantity.ToString(), System.Globalization.NumberStyles.HexNumber) };

            // A negative amount builds no frame and marks Result as ERROR.
            if (amount >= 0)
            {
                // The amount is sent as six BCD bytes: 3.25 gives 0x00 0x00 0x00 0x00 0x03 0x25.
                var amountString = amount.ToString("F2");
                var main_portion = amountString.Split(new char[] { '.' })[0];
                var cents_portion = amountString.Split(new char[] { '.' })[1];
                var amountDigits = (main_portion + cents_portion).PadLeft(12, '0');

                amtHex = Enumerable.Range(0, 6).Select(i => Convert.ToByte(amountDigits.Substring(i * 2, 2), 16)).ToArray();

                // The date and time fields use the same decimal-as-hex reading: minute 45 becomes
                // 0x45. The year keeps only its last two digits.
                var year = new byte[1] { (byte)int.Parse((DateTime.Now.Year % 100).ToString(), System.Globalization.NumberStyles.HexNumber) };
                var month = new byte[1] { (byte)int.Parse(DateTime.Now.Month.ToString(), System.Globalization.NumberStyles.HexNumber) };
                var day = new byte[1] { (byte)int.Parse(DateTime.Now.Day.ToString(), System.Globalization.NumberStyles.HexNumber) };
                var hours = new byte[1] { (byte)int.Parse(DateTime.Now.Hour.ToString(), System.Globalization.NumberStyles.HexNumber) };
                var min = new byte[1] { (byte)int.Parse(DateTime.Now.Minute.ToString(), System.Globalization.NumberStyles.HexNumber) };
                var sec = new byte[1] { (byte)int.Parse(DateTime.Now.Second.ToString(), System.Globalization.NumberStyles.HexNumber) };

                var sendCommand = new byte[]{
                    0x02,
                    0x02,
                    0x03, 0x00, 0x00, 0x1E,
                    0x01, 0xD2,
                    0x00, 0x00, 0x00, 0x18, 0x9F, 0x02, 0x06
                };

                sendCommand = sendCommand.Concat(amtHex).ToArray();

                // Each value follows its tag bytes and a length byte: 6 amount bytes, 3 date
                // bytes, 3 time bytes and 1 quantity byte, with 0x03 after them.
                sendCommand = sendCommand.Concat(new byte[] { 0x9A, 0x03 }).ToArray();
                sendCommand = sendCommand.Concat(year.Concat(month).Concat(day)).ToArray();
                sendCommand = sendCommand.Concat(new byte[] { 0x9F, 0x21, 0x03 }).ToArray();
                sendCommand = sendCommand.Concat(hours.Concat(min).Concat(sec)).ToArray();
                sendCommand = sendCommand.Concat(new byte[] { 0xDF, 0x48, 0x01 }).ToArray();
                sendCommand = sendCommand.Concat(qtyHex).ToArray();
                sendCommand = sendCommand.Concat(new byte[] { 0x03 }).ToArray();

                // The LRC covers every byte after the first, the same span that
                // SwipeExtension.ResponseLRC checks on replies.
                var resultB = new byte[] { CalculateLRC(sendCommand.Skip(1).Take(sendCommand.Length - 1).ToArray()) };

                this.command = sendCommand.Concat(resultB).ToArray();
                Result.TransactionData = SerialCommandRunner.PrintByteArray(this.command);
                logger.Info(Result.TransactionData);
            }
            else
            {
                Result.TransactionResult = SwipeTransactionResult.ERROR;
            }
        }

        public override void SetResponse(byte[] response)
        {
            // The ACK is not stored. A rejection sets ERROR and fails the command. After the ACK,
            // single bytes are ordinary reply data.
            if (!responseMode && response.Length == 1)
            {
                if (response[0] == 0x06)
                {
                    logger.Info("UPT1000 has accepted the SaleTransactionCommand");
                    responseMode = true; //await next round of response as actual transaction response not acknowledgment
                    return;
                }

                logger.Error("Problem with SaleTransactionCommand, UPT1000 has rejected command, transaction failed");
                Result.TransactionResult = SwipeTransactionResult.ERROR;
                Complete(false);
                return;
            }

            if (this.response == null)
            {
                this.response = response;
            }
            else
            {
                this.response = this.response.Concat(response).ToArray();
            }

            // A frame that is complete but fails its LRC is neither completed nor failed here.
            // Later chunks are appended to it and the checks run again.
            if (this.response.ResponseComplete() && this.response.ResponseLRC())
            {
                var command = SwipeExtension.GetResponseCommand(this.response[7]);
                if (command == SwipeTransactionCommand.SALE)
                {
                    // A byte 15 of 0x05 means SUCCESS. Any other value is recorded as DECLINED,
                    // and the command still completes with true.
                    if (this.response[15] == 0x05)
                    {
                        logger.Info($"Reports transaction success for amount {amount} qty {quantity}");
                        Result.TransactionResult = SwipeTransactionResult.SUCCESS;
                    }
                    else
                    {
                        logger.Error("Transaction was declined by provider, transaction failed");
                        Result.TransactionResult = SwipeTransactionResult.DECLINED;
                    }

                    // The STAN is six ASCII bytes at 19–24, and byte 27 holds the brand length.
                    // With a brand length of 4, the brand is bytes 28–31 and the four card number
                    // characters start at byte 35. They are read only when the frame reaches past
                    // byte 35.
                    if (this.response.Length > 26)
                    {
                        Result.Stan = System.Text.Encoding.ASCII.GetString(this.response.Skip(19).Take(6).ToArray());
                        var brandLength = this.response[27];

                        if (this.response.Length > 31 + brandLength)
                        {
                            Result.CardBrand = System.Text.Encoding.ASCII.GetString(this.response.Skip(28).Take(brandLength).ToArray()); ;
                            Result.CardNumber = System.Text.Encoding.ASCII.GetString(this.response.Skip(31 + brandLength).Take(4).ToArray());
                        }
                    }
                    Complete(true);
                    return;
                }

                // SUB command cancel and timeout.
                if (command == SwipeTransactionCommand.CANCEL)
                {
                    logger.Error("Cancel transaction received, transaction failed");

                    // A cancel completes with true whatever byte 15 holds, so callers tell TIMEOUT
                    // and CANCELLED apart only through Result.
                    if (this.response[15] == 0x01)
                    {
                        Result.TransactionResult = SwipeTransactionResult.TIMEOUT;
                    }
                    else
                    {
                        Result.TransactionResult = SwipeTransactionResult.CANCELLED;
                    }

                    Complete(true);
                    return;
                }

                // Any other command byte in a valid frame is an ERROR and fails the command.
                Result.TransactionResult = SwipeTransactionResult.ERROR;
                Complete(false);
                return;
            }
        }
    }
}
