/*
 * Parses a Castles session reply. A success reply carries a stored value card number; a heartbeat
 * carries a run of settings. SetResponse builds the frame up from chunks until it is complete and
 * passes its LRC, then branches on the result byte. For a heartbeat, each setting is cut out and
 * passed to readSettingData, which sets the matching property. Properties for settings missing
 * from a heartbeat keep their earlier values.
 */
using System;
using System.Linq;
using System.Text;
using Service.Device.Helpers;
using NLog;
using Helpers = Service.Device.Helpers;

namespace Service.CreditHandler.Commands.GlobalConnectCastles
{
    public class SessionBeginCommand: SerialCommand, iSerialCommand
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public GCCastlesTransactionResult Result { get; set; }

        public string StoredValueCardNumber { get; set; }

        public bool Offline { get; set; }

        public int PendingTransactions { get; set; }

        public int CellularReception { get; set; }

        public string IpAddress { get; set; }

        /// <summary>
        /// Clears the card number after the base reset, so a value from an earlier session is not
        /// reported again.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            StoredValueCardNumber = string.Empty;
        }

        public SessionBeginCommand(){}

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
                        //AL response
                        Result = GCCastlesExtension.GetResponseResult(this.response[1]);

                        var length = 0;
                        // A success reply with length "00" leaves StoredValueCardNumber unchanged.
                        if (Result == GCCastlesTransactionResult.SUCCESS)
                        {
                            length = int.Parse(Encoding.ASCII.GetString(this.response.Skip(2).Take(2).ToArray()));
                            if (length > 0)
                            {
                                StoredValueCardNumber = Encoding.ASCII.GetString(this.response.Skip(4).Take(length).ToArray());
                            }
                        }
                        else if (Result == GCCastlesTransactionResult.HEARTBEAT)
                        {
                            //start with setting length as start and walk through the response
                            var stLength = 2;
                            var chLength = 1;
                            var vlLength = 2;
                            // Each setting starts at stLength and holds one type byte, two ASCII
                            // length digits and that many value bytes. Example: a type byte, then
                            // "03", then three value bytes at index 2 moves stLength to 8. The
                            // loop runs while a whole three-byte header fits. In a well-formed
                            // frame the settings end at the ETX, at Length-2, where the check
                            // fails. A header that does not parse throws into the outer catch,
                            // which completes the command with false.
                            while (stLength + chLength + vlLength <= this.response.Length)
                            {
                                //get the length of the VL
                                length = int.Parse(Encoding.ASCII.GetString(this.response.Skip(stLength + chLength).Take(vlLength).ToArray()));

                                //read the setting object
                                var setting = this.response.Skip(stLength)
                                    .Take(chLength + vlLength + length)
                                    .ToArray();
                                readSettingData(setting);

                                stLength = stLength + chLength + vlLength + length;
                            }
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

        /// <summary>
        /// Errors here are logged and not rethrown, so one bad setting does not fail the command;
        /// the outer loop has already taken the setting's length and moves on to the next one.
        /// </summary>
        private void readSettingData(byte[] setting)
        {
            try
            {
                //get the VL
                var chLength = 1;
                var vlLength = 2;
                var lValue = int.Parse(Encoding.ASCII.GetString(setting.Skip(chLength).Take(vlLength).ToArray()));
                var cValue = setting.Skip(chLength + vlLength).Take(lValue).ToArray();
                switch (setting[0])
                {
                    case (byte)GctHeartbeat.OFFLINE:
                        // Offline is true only when the first value byte is 0x30. An empty value
                        // gives the default byte 0, and so false.
                        Offline = cValue.FirstOrDefault() == 0x30;
                        break;
                    case (byte)GctHeartbeat.PENDING:
                        // An empty or non-digit value throws and is caught below, leaving
                        // PendingTransactions unchanged. The reception case instead treats an
                        // empty value as 0.
                        PendingTransactions = int.Parse(Encoding.ASCII.GetString(cValue));
                        break;
                    case (byte)GctHeartbeat.RECEPTION:
                        CellularReception = cValue.Length > 0 ? int.Parse(Encoding.ASCII.GetString(cValue)) : 0;
                        break;
                    case (byte)GctHeartbeat.IPADDRESS:
                        IpAddress = Encoding.ASCII.GetString(cValue);
                        break;
                    default:
                        logger.Error("Unrecognized GctSetting Type");
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }
    }
}
