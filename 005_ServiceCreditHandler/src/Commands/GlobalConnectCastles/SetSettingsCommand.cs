/*
 * Builds a frame that writes one setting to the device from either an integer or a string, and
 * reads back only the result code. The frame is STX, command byte 0x35, the setting code, an
 * optional length and value, ETX, and an LRC over everything before it. Reply handling follows the
 * other device commands: chunks accumulate until complete, the LRC is checked, and Result comes
 * from byte 1.
 */
using System;
using System.Linq;
using System.Text;

using Service.Device.Helpers;

using NLog;

namespace Service.CreditHandler.Commands.GlobalConnectCastles
{
    public class SetSettingsCommand : SerialCommand, Service.Device.Helpers.iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public GCCastlesTransactionResult Result { get; set; }

        public SetSettingsCommand(GctSetting setting, int value)
        {
            timeout = 60000;

            command = new byte[] { (byte)CommDeviceConstants.STX, 0x35 };
            command = command.Concat(new byte[] { (byte)setting }).ToArray();

            // The length field counts the bytes produced here and is written with ToByteDigits(2),
            // filling the two-byte length that GetSettingsCommand parses.
            byte[] settingValue = value.ToByteDigits(1);

            // Zero or a negative value sends no length or value, giving STX, 0x35, code, ETX, LRC;
            // an empty string in the other constructor does the same.
            if (value > 0)
            {
                command = command.Concat(settingValue.Length.ToByteDigits(2)).ToArray();
                command = command.Concat(settingValue).ToArray();
            }

            command = command.Concat(new byte[] { (byte)CommDeviceConstants.ETX }).ToArray();
            command = command.Concat(new byte[] { CalculateLRC(command) }).ToArray();
        }

        public SetSettingsCommand(GctSetting setting, string value)
        {
            timeout = 60000;

            command = new byte[] { (byte)CommDeviceConstants.STX, 0x35 };
            command = command.Concat(new byte[] { (byte)setting }).ToArray();

            byte[] settingValue = Encoding.ASCII.GetBytes(value);

            // The character count equals the byte count here, because ASCII GetBytes yields one
            // byte per character.
            if (value.Length > 0)
            {
                command = command.Concat(settingValue.Length.ToByteDigits(2)).ToArray();
                command = command.Concat(settingValue).ToArray();
            }

            command = command.Concat(new byte[] { (byte)CommDeviceConstants.ETX }).ToArray();
            command = command.Concat(new byte[] { CalculateLRC(command) }).ToArray();
        }

        public override void SetResponse(byte[] response)
        {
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
                        // Any readable result, including DECLINED or ERROR, completes with true.
                        Result = this.response[1].GetResponseResult();
                        Complete(true);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "An unhandled exception occurred while parsing response");
                        Complete(false);
                    }
                }
                else
                {
                    logger.Error("Error - response failed LRC " + Encoding.ASCII.GetString(this.response));
                    Complete(false);
                }

            }
        }

    }
}
