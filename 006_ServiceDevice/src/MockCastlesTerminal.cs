using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Service.Device.Helpers;

namespace Service.Device
{
    /// <summary>
    /// Used when no Castles terminal is configured or it fails to start. Answers each submitted
    /// command in-process as the terminal would, handing its reply frames to the command's
    /// SetResponse the way SerialCommandRunner hands on a real terminal's bytes: the Swipe
    /// protocol (an ACK, then STX 03 02 … ETX LRC) and the GlobalConnect one (STX result … ETX LRC).
    /// A sale is approved for the amount sent, declined above MaxAmount; a zero sale (clearing the
    /// swipe) is answered as cancelled. Runner commands wait for a card and are only logged.
    /// </summary>
    public class MockCastlesTerminal : DeviceAbstract, ICastlesTerminal
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private const byte STX = 0x02, ETX = 0x03, ACK = 0x06;

        private readonly object commandLock = new object();

        /// <summary>
        /// GlobalConnect settings by code: serial number, offline CC, retry interval, max retries,
        /// piggyback retries.
        /// </summary>
        private readonly Dictionary<byte, string> settings = new Dictionary<byte, string> { [0x31] = "12345678", [0x32] = "0", [0x33] = "90", [0x34] = "3", [0x35] = "3" };

        private int saleCount;

        public string SerialNumber { get; set; }

        public string Version { get; set; }

        public bool Offline { get; set; }

        public string IpAddress { get; set; }

        public int CellularReception { get; set; }

        public int PendingTransactions { get; set; }

        /// <summary>
        /// The most a sale may be, as the session limit a Swipe heartbeat reports.
        /// </summary>
        public decimal MaxAmount { get; set; } = 99.99M;

        public decimal LastSaleAmount { get; private set; }

        public void SubmitCommand(iSerialCommand command)
        {
            lock (commandLock)
            {
                bool complete = false;
                EventHandler<bool> onComplete = (sender, success) => complete = true;
                command.Initialize();
                command.CommandComplete += onComplete;
                try
                {
                    var replies = Answer(command.GetCommand());
                    logger.Info($"Mock Castles Terminal - {command.GetType().Name} submitted, {replies.Count} replies");
                    foreach (var reply in replies.TakeWhile(x => !complete))
                    {
                        command.SetResponse(reply);
                    }
                }
                finally
                {
                    command.CommandComplete -= onComplete;
                }
            }
        }

        public void AddRunnerCommand(string name, RunnerCommand command)
        {
            logger.Info($"Mock Castles Terminal - runner command {name} added");
        }

        public void setCommandDelay(int commandDelayMs)
        {
        }

        private List<byte[]> Answer(byte[] command)
        {
            var replies = new List<byte[]>();
            if (command == null || command.Length < 4 || command[0] != STX)
            {
                return replies;
            }
            if (command[1] == 0x02 && command.Length > 15)
            {
                // Swipe: ACK, then a frame echoing the command byte with its tag-length-value data.
                switch (command[7])
                {
                    case 0x02 when command[13] == 0x02:
                        replies.Add(new[] { ACK });
                        replies.Add(SwipeFrame(0x02, Tlv(0x02, Encoding.ASCII.GetBytes("0000000012345678"))));
                        break;
                    case 0xD2:
                        decimal amount = decimal.Parse(BitConverter.ToString(command, 15, 6).Replace("-", string.Empty)) / 100M;
                        replies.Add(new[] { ACK });
                        if (amount == 0)
                        {
                            replies.Add(SwipeFrame(0xDA, Tlv(0x01, new byte[] { 0x02 })));
                            break;
                        }
                        LastSaleAmount = amount;
                        replies.Add(SwipeFrame(0xD2, Tlv(0x01, new byte[] { (byte)(amount > MaxAmount ? 0x02 : 0x05) })
                            .Concat(Tlv(0x02, Encoding.ASCII.GetBytes((++saleCount).ToString("D6"))))
                            .Concat(Tlv(0x03, Encoding.ASCII.GetBytes("VISA")))
                            .Concat(Tlv(0x04, Encoding.ASCII.GetBytes("0016"))).ToArray()));
                        break;
                    case 0x00:
                        replies.Add(new[] { ACK });
                        replies.Add(SwipeFrame(0x00, new byte[0]));
                        break;
                }
                return replies;
            }
            // GlobalConnect: result '1' approved, '2' declined, '3' cancelled.
            string data = Encoding.ASCII.GetString(command, 2, command.Length - 4);
            switch (command[1])
            {
                case 0x31:
                    decimal amount = data.Length > 2 ? int.Parse(data.Substring(2)) / 100M : 0;
                    if (amount == 0)
                    {
                        replies.Add(GcFrame("3"));
                        break;
                    }
                    LastSaleAmount = amount;
                    string transactionId = "MOCK" + (++saleCount).ToString("D6");
                    replies.Add(GcFrame(amount > MaxAmount ? "2" : "1" + transactionId.Length.ToString("D2") + transactionId));
                    break;
                case 0x35:
                    settings[command[2]] = data.Length > 3 ? data.Substring(3) : "0";
                    replies.Add(GcFrame("1"));
                    break;
                case 0x36:
                    replies.Add(GcFrame("1" + string.Concat(settings.Where(x => data.Length == 0 || x.Key == command[2])
                        .Select(x => (char)x.Key + x.Value.Length.ToString("D2") + x.Value))));
                    break;
                case 0x37:
                    replies.Add(GcFrame("1"));
                    break;
            }
            return replies;
        }

        private static byte[] Tlv(byte tag, byte[] value) => new byte[] { 0xDF, tag, (byte)value.Length }.Concat(value).ToArray();

        /// <summary>
        /// STX 03 02, length, 01, command byte, 00 00, data length, data, ETX, then the LRC of all
        /// but STX.
        /// </summary>
        private static byte[] SwipeFrame(byte commandByte, byte[] data)
        {
            var frame = new byte[] { STX, 0x03, 0x02, 0x00, 0x00, (byte)(data.Length + 6), 0x01, commandByte, 0x00, 0x00, 0x00, (byte)data.Length }
                .Concat(data).Concat(new[] { ETX }).ToArray();
            return frame.Concat(new[] { SerialCommand.CalculateLRC(frame.Skip(1).ToArray()) }).ToArray();
        }

        private static byte[] GcFrame(string body)
        {
            var frame = new[] { STX }.Concat(Encoding.ASCII.GetBytes(body)).Concat(new[] { ETX }).ToArray();
            return frame.Concat(new[] { SerialCommand.CalculateLRC(frame) }).ToArray();
        }
    }
}
