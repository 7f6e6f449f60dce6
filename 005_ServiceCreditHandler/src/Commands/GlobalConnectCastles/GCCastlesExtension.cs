/*
 * Helpers for the Castles serial protocol: framing checks on a reply that has been built up from
 * chunks, conversion of an amount into ASCII digit bytes, and mapping of status bytes to enum
 * values. Commands in this namespace call ResponseComplete first, then ResponseLRC, then read the
 * result byte with GetResponseResult.
 */
using System;
using System.Text;
using System.Linq;
using Service.Device.Helpers;
using NLog;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Commands.GlobalConnectCastles
{
    public static class GCCastlesExtension
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A reply is complete only when the first ETX in it sits second-to-last, leaving one
        /// trailing LRC byte. An ETX earlier in the data makes this false, and so do null or fewer
        /// than 4 bytes.
        /// </summary>
        public static bool ResponseComplete(this byte[] response)
        {
            if (response != null && response.Length >= 4) //response needs to be minimum 4 bytes for skipping the first byte, finding end ETX, and finding skip EOT and length bytes to skip
            {
                var etxOffset = Array.IndexOf(response, (byte)GCCastles.ETX); //Find the index where the ETX byte is located
                var completeOffset = response.Length - 2; //skip the last 2 bytes to account for the final length and lrc bytes to verify

                return etxOffset == completeOffset;
            }

            return false;
        }

        /// <summary>
        /// Converts to whole cents, rounding halves away from zero: 12.345 gives 1235 and -0.005
        /// gives -1. A value outside the int range throws OverflowException on the cast.
        /// </summary>
        public static int ToIntegerCurrency(this decimal value)
        {
            return (int)Math.Round(100 * value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Gives the absolute value as ASCII digits, left-padded with '0' to minlength: 5 with
        /// minlength 2 gives "05", and 325 stays "325". Math.Abs throws OverflowException on
        /// int.MinValue.
        /// </summary>
        public static byte[] ToByteDigits(this int value, int minlength = 0)
        {
            value = Math.Abs(value);
            minlength = Math.Abs(minlength);

            var stringValue = value.ToString();
            if (minlength > 0 & minlength > stringValue.Length)
            {
                stringValue = stringValue.PadLeft(minlength, '0');
            }

            return Encoding.ASCII.GetBytes(stringValue);
        }

        /// <summary>
        /// The checksum covers every byte but the last, STX included. An empty array throws on the
        /// index, so callers check ResponseComplete first.
        /// </summary>
        public static bool ResponseLRC(this byte[] response)
        {
            var initialLrc = SerialCommand.CalculateLRC(response.Take(response.Length - 1).ToArray());
            var lrcChecksum = response[response.Length - 1];
            return initialLrc == lrcChecksum;
        }

        /// <summary>
        /// Any byte outside the five mapped values yields ERROR.
        /// </summary>
        public static GCCastlesTransactionResult GetResponseResult(this byte resultByte)
        {
            var result = GCCastlesTransactionResult.ERROR;
            switch (resultByte)
            {
                case 0x31:
                    result = GCCastlesTransactionResult.SUCCESS;
                    break;
                case 0x32:
                    result = GCCastlesTransactionResult.DECLINED;
                    break;
                case 0x33:
                    result = GCCastlesTransactionResult.CANCELLED;
                    break;
                case 0x34:
                    result = GCCastlesTransactionResult.OFFLINE;
                    break;
                case 0x35:
                    result = GCCastlesTransactionResult.HEARTBEAT;
                    break;
            }

            return result;
        }

        /// <summary>
        /// This is not an extension method, and any unmapped byte yields ERROR.
        /// </summary>
        public static GCCastlesDeclineReason GetDeclineReason(byte declineByte)
        {
            var reason = GCCastlesDeclineReason.ERROR;
            switch (declineByte)
            {
                case 0x31:
                    reason = GCCastlesDeclineReason.INSUFFICIENT_FUNDS;
                    break;
                case 0x32:
                    reason = GCCastlesDeclineReason.ACCOUNT_ERROR;
                    break;
                case 0x33:
                    reason = GCCastlesDeclineReason.CREDIT_DECLINED;
                    break;
            }

            return reason;
        }
    }
}
