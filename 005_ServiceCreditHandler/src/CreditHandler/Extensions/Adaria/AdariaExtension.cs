/*
 * Checks on terminal reply frames: ResponseComplete needs at least six bytes with 0x03 second to
 * last, and ResponseLRC compares the final byte with the LRC of the bytes between the first and
 * the last.
 */
using NLog;
using Service.Device.Helpers;
using System.Linq;

namespace CreditHandler.Extensions.Adaria
{
    public static class AdariaExtension
    {
        private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();

        public static bool ResponseComplete(this byte[] response)
        {
            return response != null && response.Length >= 6 && response[response.Length - 2] == 0x03 ;
        }

        public static bool ResponseLRC(this byte[] response)
        {
            byte lrcCalculated = SerialCommand.CalculateLRC(response.Skip(1).Take(response.Length - 2).ToArray());

            byte lrc = response[response.Length - 1];

            return lrcCalculated == lrc;
        }

    }
}
