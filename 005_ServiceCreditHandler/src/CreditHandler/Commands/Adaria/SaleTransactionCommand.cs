/*
 * Builds and runs a terminal sale. The constructor packs amount, quantity and local date and time
 * into a framed command with an LRC check byte, and SetResponse parses the terminal's replies into
 * an AdariaSale Result. A first lone byte of 0x06 means the command was accepted, and any other
 * byte fails it. Later chunks accumulate until either a full sale reply of at least 39 bytes or an
 * 18-byte cancel reply is recognised. Complete(true) only marks that a reply was parsed, so
 * callers read Result.TransactionResult for the outcome.
 */
using CreditHandler.Extensions.Adaria;
using NLog;
using Service.Device.Helpers;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CreditHandler.Commands.Adaria
{
    public class SaleTransactionCommand : SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        bool responseMode = false;
        decimal amount;
        int quantity;

        public AdariaSale Result { get; set; }

        public SaleTransactionCommand(decimal amount, int quantity)
        {
            this.timeout = 120000;
            this.amount = amount;
            this.quantity = quantity;

            Result = new AdariaSale();
            byte[] amountAsHex = new byte[2];
            // Quantity digits are reread as hex, e.g. 12 becomes 0x12 and fits in one byte.
            var quantityAsHex = int.Parse(quantity.ToString(), NumberStyles.HexNumber);
            byte[] quantityAsHexArray = new byte[] { (byte)quantityAsHex };
            // A zero or negative amount builds no frame and sets the result to ERROR at once.
            if (amount > 0)
            {
                string[] parts = amount.ToString("F2", CultureInfo.InvariantCulture).Split('.');
                // Same digit-as-hex packing as the quantity, spread over the six amount bytes:
                // 12.34 becomes bytes 0x00, 0x00, 0x00, 0x00, 0x12, 0x34.
                var amountDigits = (parts[0] + parts[1]).PadLeft(12, '0');

                // Each two-digit pair becomes one byte, e.g. 5.00 gives "000000000500" and bytes
                // 00 00 00 00 05 00.
                amountAsHex = Enumerable.Range(0, 6).Select(i => Convert.ToByte(amountDigits.Substring(i * 2, 2), 16)).ToArray();
                // Year, month and day, and the time, are digit-packed like amount and quantity.
                byte[] dateTimeYearAsHex = { Convert.ToByte((DateTime.UtcNow.Year % 100).ToString(), 16), Convert.ToByte(DateTime.Now.Month.ToString(), 16), Convert.ToByte(DateTime.Now.Day.ToString(), 16) };
                // A time of 14:05:09 packs as 0x14, 0x05, 0x09.
                byte[] dateTimeHourAsHex = { Convert.ToByte(DateTime.Now.Hour.ToString(), 16), Convert.ToByte(DateTime.Now.Minute.ToString(), 16), Convert.ToByte(DateTime.Now.Second.ToString(), 16) };
                byte[] super = new byte[] { 0x02, 0x02, 0x03, 0x00, 0x00, 0x1E, 0x01, 0xD2, 0x00, 0x00, 0x00, 0x18, 0x9F, 0x02, 0x06 };
                super = super.Concat(amountAsHex).ToArray();
                super = super.Concat(new byte[] { 0x9A, 0x03 }.Concat(dateTimeYearAsHex)).ToArray();
                super = super.Concat(new byte[] { 0x9F, 0x21, 0x03 }.Concat(dateTimeHourAsHex)).ToArray();
                super = super.Concat(new byte[] { 0xDF, 0x48, 0x01 }.Concat(quantityAsHexArray)).ToArray();
                // The 0x03 byte closes the frame and is included in the LRC below.
                super = super.Concat(new byte[] { 0x03 }).ToArray();

                // The LRC covers every byte after the first one, which is the same span
                // AdariaExtension.ResponseLRC checks on replies.
                byte[] lrc_arr = new byte[] { SerialCommand.CalculateLRC(super.Skip(1).Take(super.Length - 1).ToArray()) };

                this.command = super.Concat(lrc_arr).ToArray();

                // The printable frame is kept on Result, which Adaria can read, and is also
                // logged.
                this.Result.TransactionData = SerialCommandRunner.PrintByteArray(this.command);

                logger.Info(Result.TransactionData);

            }
            else
            {
                Result.TransactionResult = AdariaTransactionResult.ERROR;
            }
        }

        public override void SetResponse(byte[] response)
        {
            if(!responseMode && response.Length == 1)
            {
                if (response[0] == 0x06)
                {
                    logger.Info("UPT1000 has accepted the SaleTransactionCommand");
                    responseMode = true;
                }
                else
                {
                    logger.Error("Problem with SaleTransactionCommand, UPT1000 has rejected command, transaction failed");
                    Result.TransactionResult = AdariaTransactionResult.ERROR;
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

                // Byte 15 equal to 5 means success, and any other value there is a decline. With
                // card-type length L read from byte 27, the brand spans bytes 28 to 27+L and the
                // last four digits span 31+L to 34+L. For L = 4 that ends at byte 38, the last
                // byte of a 39-byte reply.
                if (this.response.Length >= 39)
                {
                    // Successful transaction is reported at index (15)
                    if (this.response[15] == 5)
                    {
                        logger.Info($"Reports transaction success for amount { amount } qty { quantity }");
                        Result.TransactionResult = AdariaTransactionResult.SUCCESS;
                    }
                    else
                    {
                        logger.Error("Transaction was declined by provider, transaction failed");
                        Result.TransactionResult = AdariaTransactionResult.DECLINED;
                    }
                    // The STAN is the six ASCII characters at bytes 19 to 24.
                    Result.Stan = Encoding.ASCII.GetString(this.response.Skip(19).Take(6).ToArray());

                    int cardTypeLength = this.response[27];

                    Result.CardBrand = Encoding.ASCII.GetString(this.response.Skip(28).Take(cardTypeLength).ToArray());

                    Result.CardNumber = Encoding.ASCII.GetString(this.response.Skip(31+cardTypeLength).Take(4).ToArray());

                    // Completes with true for declines too, since the outcome is carried in
                    // Result.
                    this.Complete(true);
                }

                // An 18-byte reply with 0xDA at byte 7 is the cancel notice; byte 15 equal to 1
                // maps to TIMEOUT, and any other value maps to CANCELLED.
                if (this.response.Length == 18 && this.response[7] == 0xDA)
                {
                    logger.Error("Cancel transaction received, transaction failed");
                    if (this.response[15] == 1)
                        Result.TransactionResult = AdariaTransactionResult.TIMEOUT;
                    else
                        Result.TransactionResult = AdariaTransactionResult.CANCELLED;

                    this.Complete(true);

                }
            }
        }
    }
}
