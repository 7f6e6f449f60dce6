/*
 * Framing helpers for Swipe replies and a map from a reply's command byte to an enum value. The
 * Swipe commands reach them through their using directive, instead of the Castles helpers that
 * share these names.
 */
using System.Linq;
using Service.CreditHandler.Commands.Swipe;
using Service.Device.Helpers;
using NLog;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Extensions.Swipe
{
    public static class SwipeExtension
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A frame is complete when it has at least 6 bytes and 0x03 is second-to-last. Unlike the
        /// Castles check, earlier 0x03 bytes do not matter.
        /// </summary>
        public static bool ResponseComplete(this byte[] response)
        {
            return response != null && response.Length >= 6 && response[response.Length - 2] == 0x03;
        }

        /// <summary>
        /// Callers pass byte 7 of the reply. Any byte outside the seven mapped values gives ERROR.
        /// </summary>
        public static SwipeTransactionCommand GetResponseCommand(byte commandByte)
        {
            var command = SwipeTransactionCommand.ERROR;
            switch (commandByte)
            {
                case 0xD2:
                    command = SwipeTransactionCommand.SALE;
                    break;
                case 0xDA:
                    command = SwipeTransactionCommand.CANCEL;
                    break;
                case 0x02:
                    command = SwipeTransactionCommand.STATUS;
                    break;
                case 0x00:
                    command = SwipeTransactionCommand.REBOOT;
                    break;
                case 0xA5:
                    command = SwipeTransactionCommand.CARDSWIPE;
                    break;
                case 0xA6:
                    command = SwipeTransactionCommand.BARCODE;
                    break;
                case 0xA7:
                    command = SwipeTransactionCommand.HEARTBEAT;
                    break;
            }
            return command;
        }

        public static bool ResponseLRC(this byte[] response)
        {
            //the LRC covers everything after the first byte up to the LRC byte itself
            var initialLrc = SerialCommand.CalculateLRC(response.Skip(1).Take(response.Length - 2).ToArray());
            // An empty array throws on this index, so callers check ResponseComplete first.
            var lrcChecksum = response[response.Length - 1];

            return initialLrc == lrcChecksum;
        }
    }
}
