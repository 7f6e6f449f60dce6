/*
 * Drives a USB card terminal through the RBA_SDK library and turns its callbacks into CardRead and
 * CardReadError events. The constructor finds the terminal's COM port and registers dataHandler,
 * connectHandler and disconnectHandler with the SDK. Start connects and launches a background
 * status monitor, and connectHandler reads the serial numbers and puts the terminal into swipe
 * mode. dataHandler handles card-read, EMV-tag and status messages, which share the chipInsert,
 * chipData, contactless, msd and FallBack fields, so a chip insertion is reported only when a
 * later status message follows its tag data. Most paths end in EnableCardSwipes, which cancels the
 * current prompt and rearms swipe mode.
 */
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Language;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Service.Device
{
    public class IngenicoUC285 : DeviceAbstract, IMagneticStripeReader, IEmvReader
    {
        private static readonly NLog.Logger ingenicoLogger = NLog.LogManager.GetLogger("ingenicoLog");

        /// <summary>
        /// COM port name set by the constructor; Status reports true only once it holds a value.
        /// </summary>
        private string serialPort;
        private const string deviceName = "Ingenico iUC285";
        /// <summary>
        /// Verbatim string, so the backslash is a single literal character when matched against the
        /// PnP DeviceID property.
        /// </summary>
        private const string deviceId = @"USBVCOM\VID_0B00&PID_0057";
        private const int DefaultBaudRate = 115200;
        private const int DefaultDataBits = 8;
        private const Parity DefaultParity = Parity.None;
        private const StopBits DefaultStopBits = StopBits.One;

        /// <summary>
        /// Public chip-fallback state. A chip read failure ('Q' or 'S') or a CNSUP response moves
        /// it from NONE to CHIP_FAILED_PREV_SUCCESS, then to CHIP_FAILED_PREV_FAILED, where it
        /// stays. In the shown code only a successful 'Q' card read resets it to NONE. A swiped
        /// card with a chip service code is passed on as a fallback only while this is not NONE.
        /// </summary>
        public FallBackStatus FallBack;
        /// <summary>
        /// Set when an M9 status of '18' arrives and cleared by EnableCardSwipes; while it is set,
        /// EMV tag results are held in chipData instead of being raised at once.
        /// </summary>
        private bool chipInsert;
        /// <summary>
        /// When true, a swiped card with a chip service code is raised as CardRead even while
        /// FallBack is NONE; when false, that case reports MSR_USE_CHIP instead.
        /// </summary>
        public bool MsrFallbackEnabled = false;
        /// <summary>
        /// EMV result waiting for the next M9 status message; it is non-null only between an M117
        /// received during a chip insert and either that M9 message or the next EnableCardSwipes.
        /// </summary>
        private CardData chipData;
        /// <summary>
        /// Created by Start and cancelled by Stop; its wait handle is also the monitor's sleep, so
        /// cancelling it wakes the monitor early.
        /// </summary>
        private CancellationTokenSource cts;
        private Task StatusMonitor;
        /// <summary>
        /// Built once in the constructor and reused by every Connect call, including the reconnects
        /// made by the monitor.
        /// </summary>
        private RBA_SDK.SETTINGS_COMMUNICATION CommSet;
        /// <summary>
        /// Recorded by the last successful non-swipe M23 read (true for 'q' or 'C') and copied into
        /// the CardData that the following M117 message builds.
        /// </summary>
        private bool contactless;
        /// <summary>
        /// Set through SetMSD. When true, a contactless 'C' read is decoded like a swipe; when
        /// false, it is reported as MSR_READ_FAILURE.
        /// </summary>
        private bool msd;

        public event EventHandler<CardData> CardRead;
        public event EventHandler<CardReadErrorTypes> CardReadError;

        private string manufacturer = "Ingenico";
        /// <summary>
        /// Placeholder values returned until connectHandler runs GetSerial after a connection.
        /// </summary>
        private string serialNumber = "0000000UN000000";
        private string mfgSerialNumber = "00000000";

        /// <summary>
        /// Three-character service codes taken from Track2 that mark a swiped card as chip-capable
        /// and route it through the fallback rules in dataHandler.
        /// </summary>
        private List<string> chipServiceCodes = new List<string>() { "201", "601" };
        /// <summary>
        /// Prefix table checked with StartsWith against both Track2 and the EMV AID. No key is a
        /// prefix of another, so at most one entry can match and dictionary order never affects the
        /// result. For example, a Track2 starting '6011' matches only the '6011' key, and a value
        /// matching no key is given 'UNKNOWN'.
        /// </summary>
        private Dictionary<string, string> cardBrandLookup = new Dictionary<string, string>
        {
            {"A0000000031010", "VISA"},
            {"A0000000041010", "MASTERCARD"},
            {"A0000001523010", "DISCOVER"},
            {"A00000002501", "AMERICAN EXPRESS"},
            {"6011", "DISCOVER"},
            {"622", "DISCOVER"},
            {"64", "DISCOVER"},
            {"65", "DISCOVER"},
            {"5", "MASTERCARD"},
            {"2", "MASTERCARD"},
            {"4", "VISA"},
            {"34", "AMERICAN EXPRESS"},
            {"37", "AMERICAN EXPRESS"},
        };
        /// <summary>
        /// Prompt shown by EnableCardSwipes in swipe-only mode; checkoutText is the prompt StartEmv
        /// shows.
        /// </summary>
        private string cardSwipeText = "Swipe Loyalty Card";
        private string checkoutText = "Insert, Swipe, Tap Card, or Phone";
        /// <summary>
        /// Setting either prompt at once re-sends swipe mode through EnableCardSwipes, so a set
        /// issues SDK commands to the terminal as well as updating the field.
        /// </summary>
        public string CardSwipeText
        {
            get { return cardSwipeText; }
            set { cardSwipeText = value; EnableCardSwipes();}
        }
        public string CheckoutText 
        { 
            get => checkoutText;
            set { checkoutText = value; EnableCardSwipes(); }
        }

        /// <summary>
        /// Takes the first PnP match that has a non-empty Port and prepares the SDK, but does not
        /// connect; Start does that. If no device matches, or no match has a port, it throws. Every
        /// exception is logged and rethrown to the caller.
        /// </summary>
        public IngenicoUC285()
        {
            try
            {
                ingenicoLogger.Debug($"IngenicoUC285 Instantiated looking for DeviceID = {deviceId}");

                List<Dictionary<string, object>> portList = DeviceService.FindPnPDevice("DeviceID", deviceId);

                if (portList.Any())
                {
                    if (portList.Count > 1)
                    {
                        ingenicoLogger.Warn($"Multiple Ingenico iUC285s detected, Selecting the first available device from the list");
                    }

                    // Entries without a Port key or with an empty value are skipped, so if two
                    // devices match and only the second has a port, the second is chosen.
                    var comPort = portList.Where(x => x.ContainsKey("Port") && !string.IsNullOrEmpty(x["Port"].ToString())).FirstOrDefault();
                    if (comPort != null && comPort.TryGetValue("Port", out object com))
                    {
                        serialPort = com.ToString();

                        ingenicoLogger.Info($"Ingenico iUC285 detected on port: {serialPort}, awaiting Start");

                        // The SDK is initialized and its callbacks registered before any Connect,
                        // so connect events and terminal messages reach the handlers from the
                        // first connection on.
                        RBA_SDK.RBA_API.Initialize();
                        RBA_SDK.RBA_API.pinpadHandler = new RBA_SDK.PinPadMessageHandler(dataHandler);
                        RBA_SDK.RBA_API.SetNotifyRbaConnected(new RBA_SDK.ConnectHandler(connectHandler));
                        RBA_SDK.RBA_API.SetNotifyRbaDisconnected(new RBA_SDK.DisconnectHandler(disconnectHandler));

                        CommSet = new RBA_SDK.SETTINGS_COMMUNICATION();
                        CommSet.interface_id = 1;
                        CommSet.rs232_config.AutoDetect = 0;
                        CommSet.rs232_config.ComPort = serialPort;
                    }
                    else
                    {
                        string message = $"Ingenico iUC285 detected, unable to determine COM port, please reconnect the device";
                        ingenicoLogger.Debug(message);
                        throw new Exception(message);
                    }
                }
                else
                {
                    string message = $"No available Ingenico iUC285 detected, please connect scanner";
                    ingenicoLogger.Debug(message);
                    throw new Exception(message);
                }
            }
            catch (Exception ex)
            {
                ingenicoLogger.Error(ex, $"An unhandled exception has occurred while attempting to setup Ingenico iUC285");
                throw;
            }
        }

        public string GetManufacturer()
        {
            return manufacturer;
        }

        public string GetSerialNumber()
        {
            return serialNumber;
        }

        public string GetMfgSerialNumber()
        {
            return mfgSerialNumber;
        }

        /// <summary>
        /// Only cancels the current prompt; reading stays stopped until EnableCardSwipes or
        /// StartEmv sends a new M23.
        /// </summary>
        public void SetOffline()
        {
            RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M0_CANCEL);            
        }

        /// <summary>
        /// Resets the terminal to swipe-only mode. The cancel comes first so the new prompt and
        /// mode apply to a fresh M23 request. Clearing chipInsert and chipData then discards any
        /// pending chip result. It is called after most handled reads, by both prompt setters, by
        /// the monitor and by connectHandler.
        /// </summary>
        public void EnableCardSwipes()
        {
            RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M0_CANCEL);
            RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_DISPLAY_LINE_1, CardSwipeText);
            // Mode 'M' here versus 'MSC' in StartEmv; dataHandler reads the mode of the finished
            // read back from P0_READ_MODE_EMV.
            RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_MODE_EMV, "M");
            RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M23_CARD_READ);
            chipInsert = false;
            chipData = null;
        }

        /// <summary>
        /// Sends M11 and returns P0_CARD_STATUS. On any SDK error it logs and returns an empty
        /// string, which the monitor treats as a lost connection.
        /// </summary>
        private string GetStatus()
        {
            string cardStatus = string.Empty;            
            var result = RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M11_GET_CARD_STATUS);
            if (result == RBA_SDK.ERROR_ID.E0_SUCCESS)
            {
                cardStatus = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_CARD_STATUS);
                ingenicoLogger.Debug($"{deviceName} GetStatus() {result} => {cardStatus}");
            }
            else
            {
                ingenicoLogger.Error($"{deviceName} GetStatus() returned an Error {result}");
            }
            return cardStatus;                
        }

        /// <summary>
        /// Waits one minute before the first check, then checks every five minutes until cancelled.
        /// Each wait returns early when Stop cancels cts, so the loop exits without finishing its
        /// sleep. An empty status calls Connect again, and '00' calls EnableCardSwipes.
        /// </summary>
        private void RunStatusMonitor()
        {
            cts.Token.WaitHandle.WaitOne(new TimeSpan(0, 1, 0));
            while (!cts.IsCancellationRequested)
            {
                string status =  GetStatus();
                if(string.IsNullOrEmpty(status))
                {
                    ingenicoLogger.Error($"Ingenico iUC285 - Connnection went away, restarting");
                    Connect();
                }
                else if (status == "00")
                {
                    ingenicoLogger.Error("Ingenico iUC285 - Status is Offline, re-enable card swipes");
                    EnableCardSwipes();
                }

                cts.Token.WaitHandle.WaitOne(new TimeSpan(0, 5, 0));
            }
        }
        /// <summary>
        /// Connect runs before cts is created, and any exception here is only logged, not rethrown
        /// to the caller.
        /// </summary>
        public override void Start()
        {
            try
            {
                Connect();
                cts = new CancellationTokenSource();

                // LongRunning gives the monitor its own thread, since it blocks in WaitOne for
                // minutes at a time.
                StatusMonitor = new Task(() => { RunStatusMonitor(); }, cts.Token, TaskCreationOptions.LongRunning);
                StatusMonitor.Start();
            }
            catch (Exception ex)
            {
                ingenicoLogger.Error(ex, $"An unhandled exception has occurred while attempting to Start Ingenico iUC285");
            }
        }

        /// <summary>
        /// The result is only logged; no branch throws or retries, so a failed connect is only
        /// acted on at the next monitor check, when GetStatus comes back empty.
        /// </summary>
        private void Connect()
        {
            var result = RBA_SDK.RBA_API.Connect(CommSet);
            switch (result)
            {
                case RBA_SDK.ERROR_ID.E0_SUCCESS:
                    ingenicoLogger.Info("Ingenico iUC285 Connected Successfully");                    
                    break;
                case RBA_SDK.ERROR_ID.NOBRIDGE_ERR:
                    ingenicoLogger.Error("Ingenico iUC285 Already Connected");                    
                    break;
                default:
                    ingenicoLogger.Error("Ingenico iUC285 Connection Failed");                    
                    break;
            }
        }

        /// <summary>
        /// Cancelling cts first ends the monitor loop; the prompt is cancelled before the SDK
        /// disconnects. Exceptions are logged, not rethrown.
        /// </summary>
        public override void Stop()
        {
            try
            {
                cts.Cancel();
                RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M0_CANCEL);
                RBA_SDK.RBA_API.Disconnect();
                ingenicoLogger.Info($"The Ingenico iUC285 was successfully stopped");
            }
            catch (Exception ex)
            {
                ingenicoLogger.Error(ex, $"An unhandled exception has occurred while attempting to Stop the Ingenico iUC285");
            }
        }

        /// <summary>
        /// M7 must run first: both serial parameters are read from its response and replace the
        /// placeholder fields.
        /// </summary>
        private void GetSerial()
        {
            RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M7_IDENTITY);
            mfgSerialNumber = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_MANUFACTURING_SERIALNO);
            serialNumber = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_SERIAL_NO);
            ingenicoLogger.Info($"GetSerial() - Serial Number:{serialNumber} Mfg Serial Number:{mfgSerialNumber}");
        }

        public void RebootTerminal()
        {
            RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M97_REBOOT);
            ingenicoLogger.Info("RebootTerminal (M97_REBOOT) called");
        }

        /// <summary>
        /// Reflects only whether the constructor found a port; it queries neither the terminal nor
        /// the connection state.
        /// </summary>
        public override bool Status()
        {
            if(string.IsNullOrEmpty(serialPort))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Callback for every message the SDK reports. M23 handles a finished card read, M117
        /// collects EMV tags and M9 tracks chip insertion and removal; all other IDs are only
        /// logged.
        /// </summary>
        private void dataHandler(RBA_SDK.MESSAGE_ID msgID)
        {
            switch (msgID)
            {
                case RBA_SDK.MESSAGE_ID.M23_CARD_READ:
                    {
                        // A status of '0' means success throughout this case. Mode 'M', and 'C'
                        // when msd is set, are decoded here as track data; other modes on success
                        // wait for an M117 message.
                        string status = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_READ_CARD_STATUS);
                        string cardType = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_READ_MODE_EMV);
                        ingenicoLogger.Info($"Ingenico iUC285 - Card Read ({cardType}:{(status == "0" ? "Success" : "Fail")})");


                        if (status == "0")
                        {
                            if (cardType.Equals("M") || (msd && cardType.Equals("C")))
                            {
                                var cardResponse = new CardData
                                {
                                    Track1Masked = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_TRACK1_MASK),
                                    Track2Masked = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_TRACK2_MASK),
                                    Fallback = FallBackStatus.NONE,
                                    Contactless = cardType.Equals("C") ? true : false
                                };

                                // A non-empty P0_TRACK_DUKPT is split on ':' into the KSN, a track
                                // selector and the data in the fourth field. Selector '4' holds
                                // both tracks: for a 40-character field, characters 0 to 15 become
                                // Track1 and 16 to 39 become Track2. This path raises CardRead
                                // without any brand, service-code or fallback checks.
                                string ddResponse = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_TRACK_DUKPT);
                                if (!string.IsNullOrEmpty(ddResponse)) //raw
                                {
                                    string[] tracks = ddResponse.Split(':');
                                    cardResponse.KeySerialNumber = tracks[0];
                                    if (tracks[1] == "1") cardResponse.Track1 = tracks[3];
                                    if (tracks[1] == "2") cardResponse.Track2 = tracks[3];
                                    if (tracks[1] == "4")
                                    {
                                        cardResponse.Track1 = tracks[3].Substring(0, 16);
                                        cardResponse.Track2 = tracks[3].Substring(16, tracks[3].Length - 16);
                                    }

                                    CardRead?.Invoke(this, cardResponse);
                                }
                                else //non-ddi
                                {
                                    // Reads configuration '91' index '1' through M61; the value in
                                    // P0_CONFIG_STATUS decides whether the encrypted Track2 is
                                    // fetched with M90.
                                    RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_CONFIG_KIND, "91");
                                    RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_CONFIG_INDEX, "1");
                                    RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M61_CONFIG_READ);
                                    string tkType = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_CONFIG_STATUS);
                                    if (tkType == "4" || tkType == "5" || tkType == "6") //encrypted track(s)
                                    {
                                        //switch to track2 only
                                        RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_KSN_STATUS, "1"); //Return Track 2 KSN if present
                                        RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M90_READ_SERVICE_DATA);
                                        string ksnStatus = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_KSN_STATUS_READ);
                                        if (ksnStatus == "0")
                                        {
                                            //encrypted track
                                            cardResponse.Track2 = cardResponse.Track2Masked;
                                            cardResponse.KeyTransmissionBlock = RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_ENCRYPTED_TRACK);
                                        }
                                    }

                                    // Track2 is filled only by the encrypted-track step above.
                                    // When it stays null, IndexOf is skipped and trackDelim is -1,
                                    // which sends the read to the missing-'=' branch.
                                    int trackDelim = cardResponse.Track2?.IndexOf("=") ?? -1;
                                    if (trackDelim > -1)
                                    {
                                        // The service code is the three characters starting five
                                        // places after '='. For Track2 '1234=5678201', trackDelim
                                        // is 4, the length 12 passes the check against 11, and
                                        // Substring(9, 3) gives '201', which is a chip code.
                                        if (cardResponse.Track2.Length >= trackDelim + 7)
                                        {
                                            cardResponse.Brand = cardBrandLookup
                                                .Where(x => cardResponse.Track2.StartsWith(x.Key))
                                                .Select(x => x.Value)
                                                .FirstOrDefault() ?? "UNKNOWN";

                                            string serviceCode = cardResponse.Track2.Substring(trackDelim + 5, 3);
                                            cardResponse.Track2Masked = $";{cardResponse.Track2Masked}?"; //fix for ingenico masking - ; and ? are missing from Track2Masked but provided in Track2 on encrypted

                                            // A chip service code while FallBack is NONE is raised
                                            // only if MsrFallbackEnabled is set, and otherwise
                                            // reports MSR_USE_CHIP. A chip code after a recorded
                                            // chip failure is raised with the card's Fallback set
                                            // to that state. Any other code is raised unchanged.
                                            if (FallBack == FallBackStatus.NONE && chipServiceCodes.Contains(serviceCode))
                                            {
                                                if (MsrFallbackEnabled)
                                                {
                                                    CardRead?.Invoke(this, cardResponse);
                                                }
                                                else
                                                {
                                                    CardReadError?.Invoke(this, CardReadErrorTypes.MSR_USE_CHIP);
                                                    ingenicoLogger.Error("CardReadError - MSR use CHIP for transaction");
                                                }
                                            }
                                            else if (chipServiceCodes.Contains(serviceCode))
                                            {
                                                cardResponse.Fallback = FallBack;
                                                ingenicoLogger.Error("CardRead - MSR fallback selected for transaction");
                                                CardRead?.Invoke(this, cardResponse);
                                            }
                                            else
                                            {
                                                CardRead?.Invoke(this, cardResponse);
                                            }
                                        }
                                        else
                                        {
                                            CardReadError?.Invoke(this, CardReadErrorTypes.MSR_READ_FAILURE);
                                            ingenicoLogger.Warn($"CardReadError - Track2 length too small - Length:{trackDelim + 7}");
                                        }
                                    }
                                    else
                                    {
                                        cardResponse.Track2Masked = $";{cardResponse.Track2Masked}?"; //fix for ingenico masking - ; and ? are missing from Track2Masked but provided in Track2 on encrypted
                                        CardRead?.Invoke(this, cardResponse);
                                        ingenicoLogger.Error($"MSR missing '=' separator in Track2 - possibly SV");
                                    }
                                }
                                // Reached after every successful swipe-type read, whether it was
                                // raised or rejected, so the terminal is rearmed; the return skips
                                // the EMV handling below.
                                EnableCardSwipes();
                                return;
                            }
                            else
                            {
                                // For EMV-type reads nothing is raised here: contactless is stored
                                // for the M117 handler that follows, and a 'Q' read clears
                                // FallBack.
                                contactless = (cardType.Equals("q") || cardType.Equals("C")) ? true : false;
                                //intentional there is no break here, the flow continues to the msgID == (RBA_SDK.MESSAGE_ID).{82/117}, and then EnableCardSwipes is called
                                if(cardType.Equals("Q")) { FallBack = FallBackStatus.NONE; }
                                if (!msd && cardType.Equals("C"))
                                {
                                    //contactless msd but msd setting disabled - expect fallback to EMV
                                    CardReadError?.Invoke(this, CardReadErrorTypes.MSR_READ_FAILURE);
                                    ingenicoLogger.Error("Card Read Error - MSD Disabled - please use chip/swipe");
                                    return;
                                }
                            }
                        }
                        else //Card Error, Reset
                        {
                            // The reset happens before any error event is raised. A mode letter
                            // matching none of the cases below only resets the terminal.
                            EnableCardSwipes();

                            if (cardType.Equals("Q") || cardType.Equals("S"))
                            {
                                CardReadError?.Invoke(this, CardReadErrorTypes.EMV_READ_FAILURE);
                                ingenicoLogger.Error($"CardReadError - EMV READ FAILURE - Addressing fallback");
                                // First chip failure: NONE becomes CHIP_FAILED_PREV_SUCCESS.
                                // Second failure: it becomes CHIP_FAILED_PREV_FAILED, and later
                                // failures leave it there. A CNSUP response in M117 follows the
                                // same progression.
                                if (FallBack == FallBackStatus.NONE)
                                {
                                    FallBack = FallBackStatus.CHIP_FAILED_PREV_SUCCESS;
                                }
                                else if (FallBack == FallBackStatus.CHIP_FAILED_PREV_SUCCESS)
                                {
                                    FallBack = FallBackStatus.CHIP_FAILED_PREV_FAILED;
                                }
                            }
                            else if (cardType.Equals("q"))
                            {
                                CardReadError?.Invoke(this, CardReadErrorTypes.EMVCL_READ_FAILURE);
                                ingenicoLogger.Error($"CardReadError - EMVCL READ FAILURE");
                            }
                            else if (cardType.Equals("M"))
                            {
                                CardReadError?.Invoke(this, CardReadErrorTypes.MSR_READ_FAILURE);
                                ingenicoLogger.Error($"CardReadError - MSR READ FAILURE");
                            }
                            else if (cardType.Equals("C"))
                            {
                                CardReadError?.Invoke(this, CardReadErrorTypes.MSR_READ_FAILURE);
                                ingenicoLogger.Error($"Card Read Error - MSR READ FAILURE");
                            }
                        }
                        break;
                    }
                case RBA_SDK.MESSAGE_ID.M117_READ_EMV:
                    {
                        // Builds one CardData from all tags in the message, reading until
                        // GetTagParamLen returns zero or less. Each tag's data is hex-encoded for
                        // EmvTags and decoded as ASCII for the fields that hold text.
                        byte[] buff = new byte[1];
                        string cardType = string.Empty;
                        string emvCardType = string.Empty;
                        string emvOutcome = string.Empty;

                        CardData emvCardData = new CardData { Contactless = this.contactless };
                        
                        while (true)
                        {
                            int tagLength = RBA_SDK.RBA_API.GetTagParamLen(msgID);  // LL LL
                            if (tagLength <= 0)
                            {
                                break;
                            }
                            int tagID = RBA_SDK.RBA_API.GetTagParam(msgID, out buff); // Tag[2]
                            string tagData = ByteArrayToString(buff);               // Data[len]
                            // Allow-list of tag IDs, written as uppercase hex, whose data is
                            // copied into EmvTags. Tags outside it can still set the fields below
                            // but are left out of EmvTags.
                            var includedTags = new List<string>();
                            includedTags.Add("9F40");
                            includedTags.Add("9F02");
                            includedTags.Add("9F03");
                            includedTags.Add("9F26");
                            includedTags.Add("82");
                            includedTags.Add("50");
                            includedTags.Add("9F12");
                            includedTags.Add("5F34");
                            includedTags.Add("9F36");
                            includedTags.Add("9F07");
                            includedTags.Add("9F08");
                            includedTags.Add("9F09");
                            includedTags.Add("8A");
                            includedTags.Add("9F34");
                            includedTags.Add("9F27");
                            includedTags.Add("9F1E");
                            includedTags.Add("9F0D"); //Improve Number of EMV Level 2 Performances
                            includedTags.Add("9F0E");
                            includedTags.Add("9F0F");
                            includedTags.Add("5F28");
                            includedTags.Add("9F39");
                            includedTags.Add("FFC6"); //Contactless EMV Tags
                            includedTags.Add("FFC7");
                            includedTags.Add("FFC8");
                            includedTags.Add("9F33");
                            includedTags.Add("9F1A");
                            includedTags.Add("9F35");
                            includedTags.Add("95");
                            includedTags.Add("5F2A");
                            includedTags.Add("9A");
                            includedTags.Add("9B");
                            includedTags.Add("9F21");
                            includedTags.Add("9C");
                            includedTags.Add("9F37");
                            includedTags.Add("4F");
                            includedTags.Add("9F06");
                            includedTags.Add("9F7C");
                            includedTags.Add("84");
                            includedTags.Add("9F6E");
                            includedTags.Add("9F4C"); //UN2 EMV Data Sent Back to Host
                            includedTags.Add("9F10");
                            includedTags.Add("9F5B");
                            includedTags.Add("9F41"); //UN3 EMV Data Sent Back to Host

                            // ToString("X2") gives uppercase hex with at least two digits, so 0x57
                            // becomes '57' and 0x9F06 becomes '9F06', matching how the tag names
                            // are written here.
                            if (tagID.ToString("X2") == "57") //track2 from PAN only
                            {
                                // The packed hex is turned into text form: every 'D' becomes '='
                                // and every 'F' becomes '?', ';' is prefixed, and '?' is appended
                                // if it is absent. For example, hex '1234D5678F' becomes
                                // ';1234=5678?'.
                                emvCardData.Track2Masked = ByteArrayToString(buff);
                                emvCardData.Track2Masked = ";"+emvCardData.Track2Masked.Replace("D", "=").Replace("F", "?"); //fix for ingenico masking
                                emvCardData.Track2Masked = emvCardData.Track2Masked.EndsWith("?") ? emvCardData.Track2Masked : $"{emvCardData.Track2Masked}?";
                            }

                            // Tags FF1F, FF20 and FF21 carry ASCII text and fill Track2,
                            // KeyTransmissionBlock and KeySerialNumber. Tags 1003, 1010 and 1012
                            // fill the locals that decide the outcome after the loop.
                            if (tagID.ToString("X2") == "FF1F")
                            {
                                emvCardData.Track2 = System.Text.Encoding.ASCII.GetString(buff);
                            }

                            if (tagID.ToString("X2") == "FF20")
                            {
                                emvCardData.KeyTransmissionBlock = System.Text.Encoding.ASCII.GetString(buff);
                            }

                            if (tagID.ToString("X2") == "FF21")
                            {
                                emvCardData.KeySerialNumber = System.Text.Encoding.ASCII.GetString(buff);
                            }

                            if (tagID.ToString("X2") == "1003")
                            {
                                cardType = System.Text.Encoding.ASCII.GetString(buff);
                            }

                            if (tagID.ToString("X2") == "1010")
                            {
                                emvCardType = System.Text.Encoding.ASCII.GetString(buff);
                            }

                            if (tagID.ToString("X2") == "1012")
                            {
                                emvOutcome = System.Text.Encoding.ASCII.GetString(buff);
                            }

                            if (includedTags.Contains(tagID.ToString("X2")))
                            {
                                if (tagID.ToString("X2") == "50")
                                {
                                    emvCardData.Application = System.Text.Encoding.ASCII.GetString(buff);
                                }
                                if (tagID.ToString("X2") == "9F06") //AID
                                {
                                    // The AID is kept as hex and matched against cardBrandLookup
                                    // with StartsWith, so an AID longer than a table key still
                                    // matches by prefix.
                                    emvCardData.Aid = ByteArrayToString(buff);

                                    emvCardData.Brand = cardBrandLookup
                                                .Where(x => emvCardData.Aid.StartsWith(x.Key))
                                                .Select(x => x.Value)
                                                .FirstOrDefault() ?? "UNKNOWN";

                                }

                                // Each included tag is appended as its tag hex, its length as
                                // two-digit hex, then its data hex. For example, tag 0x9F02 with
                                // six bytes 000000001000 adds '9F0206000000001000'. EmvTags starts
                                // null, and += on a null string yields just the appended text.
                                emvCardData.EmvTags += $"{tagID.ToString("X2")}{tagLength.ToString("X2")}{tagData}";
                            }
                            else
                            {
                                ingenicoLogger.Debug($"{tagID.ToString("X2")} Excluded");
                            }

                            ingenicoLogger.Debug("Tag " + tagID.ToString("X2") + " Length = " + tagLength.ToString() + " TagData = " + tagData);
                        }

                        // A decline outcome is checked before the card-type error, and only when
                        // neither applies is the data treated as a result.
                        if (emvOutcome.Equals("04")) //CONTACTLESS_EMV_DECLINE
                        {
                            ingenicoLogger.Error($"Chip Read: Contactless Outcome Decline");
                            CardReadError?.Invoke(this, CardReadErrorTypes.EMVCL_NORMAL_DECLINE);
                            EnableCardSwipes();
                            return;
                        }
                        else if (cardType.Equals("E")) //M_READ_EMV_TYPE_ERROR
                        {
                            ingenicoLogger.Error($"Chip Read: Confirmation Response Error: {emvCardType}");
                            // CNSUP advances FallBack the same way a chip read failure does, so a
                            // following swipe of a chip-coded card is passed on as a fallback. Any
                            // other error code reports EMVCL_READ_FAILURE and leaves FallBack
                            // unchanged.
                            if (emvCardType.Equals("CNSUP")) //Card Not Supported
                            {
                                ingenicoLogger.Error($"Chip Read: CARD Not Supported (CNSUP) - msr fallback");
                                CardReadError?.Invoke(this, CardReadErrorTypes.CHIP_FALLBACK_MSR);
                                if (FallBack == FallBackStatus.NONE)
                                {
                                    FallBack = FallBackStatus.CHIP_FAILED_PREV_SUCCESS;
                                }
                                else if (FallBack == FallBackStatus.CHIP_FAILED_PREV_SUCCESS)
                                {
                                    FallBack = FallBackStatus.CHIP_FAILED_PREV_FAILED;
                                }
                            }
                            else
                            {
                                CardReadError?.Invoke(this, CardReadErrorTypes.EMVCL_READ_FAILURE);
                            }
                            EnableCardSwipes();
                            return;
                        }
                        else
                        {
                            // Without a prior chip-insert status, the data is raised at once and
                            // reading is rearmed. During an insert it is parked in chipData and
                            // raised by the next M9 message.
                            if (!chipInsert) //non-prepayment chip read, check msd read onremove
                            {
                                ingenicoLogger.Info("Tap Payment - Sending CardRead");
                                CardRead?.Invoke(this, emvCardData);
                                EnableCardSwipes();
                            }
                            else
                            {
                                chipData = emvCardData;
                            }
                        }                        
                        break;
                    }
                // When no chip insert is in progress, status '18' starts one and clears any stale
                // chipData, and any other status rearms swipe mode. A pending chipData, which can
                // only be set during an insert, is then raised and reading rearmed. The first
                // block always leaves chipData null, so a single message never both starts an
                // insert and raises a result.
                case RBA_SDK.MESSAGE_ID.M9_GET_STATUS:
                    {
                        string status = GetStatus();
                        if (!chipInsert)
                        {                            
                            if (status == "18")
                            {
                                ingenicoLogger.Info("Ingenico iUC285 Chip Insert EMV detected");
                                chipInsert = true;
                                chipData = null;
                            }
                            else
                            {
                                ingenicoLogger.Error($"Ingenico iUC285 Chip removal outside of EMV - reset reader");
                                EnableCardSwipes();
                            }
                        }
                        if (chipData != null)
                        {
                            ingenicoLogger.Info($"Ingenico iUC285 Chip Removal with pending transaction detected - sending cardread event");
                            CardRead?.Invoke(this, chipData);
                            EnableCardSwipes();
                        }
                    }
                    break;
                default:
                    ingenicoLogger.Debug($"Ingenico iUC285 DataHandler sent message ID: {msgID.ToString()}");
                    break;
            }
        }

        /// <summary>
        /// Runs on each SDK connect event, so the serial numbers are refreshed and swipe mode
        /// rearmed on every connection.
        /// </summary>
        private void connectHandler()
        {
            ingenicoLogger.Debug($"Ingenico iUC285 Connected Event");
            GetSerial();
            EnableCardSwipes();
        }
        /// <summary>
        /// Only logs; reconnecting is left to the monitor's next check.
        /// </summary>
        private void disconnectHandler()
        {
            ingenicoLogger.Debug($"Ingenico iUC285 Disconnected Event");
        }

        /// <summary>
        /// Uppercase hex, two characters per byte: {0x9F, 0x06} gives '9F06', and an empty array
        /// gives an empty string.
        /// </summary>
        private string ByteArrayToString(byte[] data)
        {
            var hex = new System.Text.StringBuilder(data.Length * 2);
            foreach (byte b in data)
            {
                hex.AppendFormat("{0:X2}", b);
            }
            return hex.ToString();
        }

        /// <summary>
        /// Reads configuration '8' index '1' through M61 and returns true only when
        /// P0_CONFIG_STATUS is exactly '9'; any other value, including an empty one, gives false.
        /// </summary>
        public bool IsNFCEnabled()
        {
            RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_CONFIG_KIND, "8");
            RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_CONFIG_INDEX, "1");
            RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M61_CONFIG_READ);
            return (RBA_SDK.RBA_API.GetParam(RBA_SDK.PARAMETER_ID.P0_CONFIG_STATUS) == "9");
        }

        /// <summary>
        /// Switches the terminal from swipe-only mode to mode 'MSC' with the checkout prompt.
        /// SetAmount runs first, so its messages reach the terminal before the card-read request.
        /// StopEmv returns the terminal to swipe mode.
        /// </summary>
        public void StartEmv(decimal amount)
        {
            SetAmount(amount);
            RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_DISPLAY_LINE_1, CheckoutText);
            RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_MODE_EMV, "MSC");
            RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M23_CARD_READ);
        }

        /// <summary>
        /// Each parameter is set before the message that consumes it: P0_TOTAL_TAG before M14, then
        /// the transaction type before M13.
        /// </summary>
        public void SetAmount(decimal amount)
        {
            RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_TOTAL_TAG, "01");
            RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M14_SET_TOTAL_AMOUNT);
            RBA_SDK.RBA_API.SetParam(RBA_SDK.PARAMETER_ID.P0_TRANSACTION_TYPE, "100");
            RBA_SDK.RBA_API.ProcessMessage(RBA_SDK.MESSAGE_ID.M13_SET_TRANSACTION_TYPE);
        }

        public void StopEmv()
        {
            ingenicoLogger.Info($"Ingenico iUC285 StopEmv");
            EnableCardSwipes();
        }

        /// <summary>
        /// Returns the value just stored; it affects only reads handled after the call.
        /// </summary>
        public bool SetMSD(bool msd)
        {
            this.msd = msd;
            return this.msd;
        }

        /// <summary>
        /// Raises CardRead directly with the caller's data, bypassing the terminal and every check
        /// in dataHandler.
        /// </summary>
        public void ManualCreditPayment(CardData cardData)
        {
            ingenicoLogger.Info($"Manual Credit Entry: {cardData}");
            CardRead?.Invoke(this, cardData);
        }
    }
}
