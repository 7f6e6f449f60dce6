/*
 * Builds a request frame asking the device for one setting, or for none when no setting is given,
 * then reassembles and decodes the reply. The transport hands reply bytes to SetResponse, possibly
 * in several chunks, which are appended until ResponseComplete sees a whole frame and ResponseLRC
 * accepts it. A successful reply is cut into records of one code byte, two ASCII length digits and
 * that many data bytes, and readSettingData stores each record's value in the matching property.
 * Complete reports false on a bad check byte or parse failure and true otherwise.
 */
using System;
using System.Linq;
using System.Text;

using Service.Device.Helpers;

using NLog;

namespace Service.CreditHandler.Commands.GlobalConnectCastles
{
    public class GetSettingsCommand : SerialCommand, Service.Device.Helpers.iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Taken from byte 1 of the reply. It is set before record parsing, so it can hold SUCCESS
        /// even when Complete(false) is reported.
        /// </summary>
        public GCCastlesTransactionResult Result { get; set; }

        private GctSetting? setting;

        public string SerialNumber { get; set; }
        public bool OfflineCC { get; set; }
        public int RetryInterval { get; set; }
        public int MaxRetries { get; set; }
        public int PiggybackRetries { get; set; }
        public string AssetID { get; set; }
        public string LicenseID { get; set; }
        public string SiteID { get; set; }
        public string DeviceID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string MacAddress { get; set; }
        public string IccID { get; set; }
        public string Version { get; set; }
        public bool Endpoint { get; set; }
        public string OperatorID { get; set; }

        public GetSettingsCommand(GctSetting? setting = null)
        {
            // SerialNumber starts empty rather than null. The other string properties stay null
            // unless the reply carries their record.
            SerialNumber = string.Empty;

            timeout = 60000;

            // The frame is STX, the command byte 0x36, an optional setting code, ETX, and then an
            // LRC over all the bytes before it, so the LRC must be appended last.
            command = new byte[] { (byte)CommDeviceConstants.STX, 0x36 };

            // With null the code byte is left out, giving the four-byte frame STX, 0x36, ETX, LRC.
            if (setting != null)
            {
                command = command.Concat(new byte[] { (byte)setting }).ToArray();
                this.setting = setting;
            }

            command = command.Concat(new byte[] { (byte)CommDeviceConstants.ETX }).ToArray();
            command = command.Concat(new byte[] { CalculateLRC(command) }).ToArray();
        }

        public override void SetResponse(byte[] response)
        {
            // The buffer grows across calls and is never cleared here, so reusing an instance
            // would append a new reply to the old one.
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
                        Result = this.response[1].GetResponseResult();

                        if (Result == GCCastlesTransactionResult.SUCCESS)
                        {
                            // Records begin at byte 2, after byte 0 and the result byte at 1.
                            int index = 2;              // Index of data with number of 1/7 byte fields
                            int countBytes = 1;         // Size (in bytes) of 1/7 byte fields
                            int lengthBytes = 2;        // Size (in bytes) of data length
                            int length = 0;             // Number of bytes to read

                            // Loops while a code byte and a two-byte length still fit. For
                            // example, a record with a code byte, length digits "05" and five data
                            // bytes moves index from 2 to 10, and the loop ends once fewer than
                            // three bytes remain.
                            while (index + countBytes + lengthBytes <= this.response.Length)
                            {
                                // A non-digit length throws here, outside readSettingData's own
                                // handler, so the whole reply ends in Complete(false).
                                length = int.Parse(Encoding.ASCII.GetString(this.response.Skip(index + countBytes).Take(lengthBytes).ToArray()));

                                // If a declared length runs past the buffer, Take passes a shorter
                                // record instead of failing.
                                readSettingData(this.response.Skip(index).Take(countBytes + lengthBytes + length).ToArray());

                                index = index + countBytes + lengthBytes + length;
                            }
                        }

                        // A result other than SUCCESS skips record parsing but still completes
                        // with true, so callers must check Result.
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

        /// <summary>
        /// Decodes one record: byte 0 is the setting code, bytes 1 and 2 are the ASCII length, and
        /// the value follows. Errors are logged and swallowed, so a bad value leaves its property
        /// unchanged while the caller goes on to the next record.
        /// </summary>
        private void readSettingData(byte[] setting)
        {
            try
            {
                int index = 1;              // Index of data length
                int countBytes = 2;         // Size (in bytes) of data length

                int length = int.Parse(Encoding.ASCII.GetString(setting.Skip(index).Take(countBytes).ToArray()));

                byte[] settingData = setting.Skip(index + countBytes).Take(length).ToArray();

                switch (setting[0])
                {
                    case (byte)GctSetting.SERIALNUMBER:
                        SerialNumber = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.OFFLINECC:
                        // Any first byte other than 0x30 reads as true, and an empty value is also
                        // true because FirstOrDefault returns 0.
                        OfflineCC = (settingData.FirstOrDefault() != 0x30);
                        break;
                    case (byte)GctSetting.RETRYINTERVAL:
                        // A non-numeric value makes int.Parse throw into the catch below, and the
                        // property keeps its previous value.
                        RetryInterval = int.Parse(Encoding.ASCII.GetString(settingData));
                        break;
                    case (byte)GctSetting.MAXRETRIES:
                        MaxRetries = int.Parse(Encoding.ASCII.GetString(settingData));
                        break;
                    case (byte)GctSetting.PIGGYBACKRETRIES:
                        PiggybackRetries = int.Parse(Encoding.ASCII.GetString(settingData));
                        break;
                    case (byte)GctSetting.ASSETID:
                        AssetID = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.LICENSEID:
                        LicenseID = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.SITEID:
                        SiteID = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.DEVICEID:
                        DeviceID = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.USERNAME:
                        Username = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.PASSWORD:
                        Password = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.MACADDRESS:
                        MacAddress = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.ICCID:
                        IccID = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.VERSION:
                        Version = Encoding.ASCII.GetString(settingData);
                        break;
                    case (byte)GctSetting.ENDPOINT:
                        Endpoint = (settingData.FirstOrDefault() != 0x30);
                        break;
                    case (byte)GctSetting.OPERATORID:
                        OperatorID = Encoding.ASCII.GetString(settingData);
                        break;
                    default:
                        // The caller has already advanced past this record, so later records stay
                        // aligned.
                        logger.Error("Unrecognized GctSetting Type");
                        break;

                }
            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred");
            }
        } // END method

    }
}
