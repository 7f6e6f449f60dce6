/*
 * Sends a fixed slaves query and reads the reply as up to three characters, one per slave machine,
 * turning each into a flag in a SlaveResult.
 */
using System;
using System.Text;
using Service.Configuration;
using Service.Device.Helpers;


namespace Service.Device
{
    public class Slaves : SerialCommand, iSerialCommand
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public SlaveResult result { get; set; }

        public Slaves()
        {
            timeout = 20000;
            byte[] tempcommand = { VEUcb.STX, (byte)'s', (byte)'l', (byte)'a', (byte)'v', (byte)'e', (byte)'s', (byte)'?', VEUcb.CR, VEUcb.LF };
            command = tempcommand;
        }

        public override void Initialize()
        {
            base.Initialize();
            result = new SlaveResult();
        }

        public override void SetResponse(byte[] response)
        {
            if (response == null)
            {
                this.response = response;
                logger.Error("Revision Command Timed Out - return null");
            }
            else
            {
                try
                {
                    // Three flags, all false until a character sets them; fewer than three
                    // characters leave the rest false.
                    bool[] plcBs = new bool[3];
                    // The first 8 and last 2 bytes are dropped and surrounding whitespace is
                    // trimmed. A reply under 10 bytes throws into the catch.
                    byte[] temp1 = new byte[response.Length - 10];
                    Buffer.BlockCopy(response, 8, temp1, 0, response.Length - 10);

                    string temp = Encoding.ASCII.GetString(temp1);
                    temp = temp.Trim();
                    // Only '1' sets a flag, so "101" sets flags 1 and 3 and clears flag 2. More
                    // than three characters overrun plcBs and end in Complete(false).
                    for (int index = 0; index < temp.Length; ++index)
                        plcBs[index] = temp[index] == '1';

                    result = new SlaveResult
                    {
                        SlaveMachine1 = plcBs[0],
                        SlaveMachine2 = plcBs[1],
                        SlaveMachine3 = plcBs[2],
                        Response = temp
                    };
                    Complete(true);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled exception has occurred while running UCB Slaves Command");
                    Complete(false);
                }
            }
        }
    }
}
