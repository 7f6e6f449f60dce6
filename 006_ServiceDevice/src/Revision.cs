/*
 * Sends a fixed revision query and splits a fixed ten-byte slice of the reply into a machine id
 * and a firmware release. Initialize resets result, and SetResponse reports through the inherited
 * Complete, passing false when the reply cannot be cut or split.
 */
using System;
using System.Text;
using Service.Configuration;
using Service.Device.Helpers;


namespace Service.Device
{
    public class Revision : SerialCommand, iSerialCommand
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Gets and sets the result of the command
        /// </summary>
        public RevisionResult result { get; set; }

        public Revision()
        {
            timeout = 1000;
            byte[] tempcommand = { VEUcb.STX, (byte)'R', (byte)'E', (byte)'V', (byte)'?', VEUcb.CR, VEUcb.LF };
            command = tempcommand;
        }

        public override void Initialize()
        {
            base.Initialize();
            result = new RevisionResult();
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
                    byte[] temp = new byte[10];
                    // Bytes 5 through 14 are taken whatever the reply's length, so a reply shorter
                    // than 15 bytes throws into the catch.
                    Buffer.BlockCopy(response, 5, temp, 0, 10);
                    string message = Encoding.ASCII.GetString(temp);

                    // The text before the first '-' becomes MachineId, and the text between the
                    // first and second '-' becomes FirmwareRelease. A slice without '-' throws
                    // into the catch.
                    string[] split = message.Split('-');
                    result = new RevisionResult
                    {
                        Response = message,
                        MachineId = split[0] ?? string.Empty,
                        FirmwareRelease = split[1] ?? string.Empty,
                    };
                    Complete(true);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled exception has occurred while running UCB-Revision Command");
                    Complete(false);
                }

            }
        }
    }
}
