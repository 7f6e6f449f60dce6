/*
 * Builds the serial request for a price query and turns the board's reply into a PriceResult
 * holding three amounts and a machine status. The constructor fixes the request bytes once, and
 * Initialize resets result to an empty PriceResult. SetResponse parses a reply and reports success
 * or failure through the inherited Complete. A null reply only logs and stores null.
 */
using System;
using System.Linq;
using System.Text;
using Service.Configuration;
using Service.Device.Helpers;

namespace Service.Device
{
    public class Price : SerialCommand, iSerialCommand
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public PriceResult result { get; set; }

        public Price(object[] objParams)
        {
            this.objParams = objParams;
            timeout = 1000;
            // objParams must hold a first element that is not null. A non-empty value is appended
            // after the query, so 12 gives STX, "price?12", CR, LF, and an empty one sends the
            // bare query.
            if (!string.IsNullOrEmpty(this.objParams[0].ToString()))
            {
                byte[] tempcommand = { VEUcb.STX, (byte)'p', (byte)'r', (byte)'i', (byte)'c', (byte)'e', (byte)'?' };
                byte[] tempcommand2 = { VEUcb.CR, VEUcb.LF };

                byte[] temp1 = Encoding.ASCII.GetBytes(this.objParams[0].ToString());

                byte[] combine = tempcommand.Concat(temp1).Concat(tempcommand2).ToArray();
                command = combine;
            }
            else
            {
                byte[] tempcommand = { VEUcb.STX, (byte)'p', (byte)'r', (byte)'i', (byte)'c', (byte)'e', (byte)'?', VEUcb.CR, VEUcb.LF };
                command = tempcommand;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            result = new PriceResult();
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
                    // The first 7 and last 2 bytes are dropped, so a 20-byte reply leaves 11 bytes
                    // starting at index 7. A reply shorter than 9 bytes throws into the catch
                    // below.
                    byte[] temp = new byte[response.Length - 9];
                    Buffer.BlockCopy(response, 7, temp, 0, response.Length - 9);

                    string message = Encoding.ASCII.GetString(temp);
                    var splitValues = message.Split(';');
                    int amount = 0;
                    int Discounted = 0;
                    int Credit = 0;
                    // Fields 0, 1 and 3 are integer cents, so "150" becomes 1.50 after the
                    // division below. Empty or unparsable fields stay 0, and a reply with fewer
                    // than four fields throws into the catch.
                    if (!string.IsNullOrEmpty(splitValues[0]))
                        if (!(int.TryParse(splitValues[0], out amount)))
                            amount = 0;
                    if (!string.IsNullOrEmpty(splitValues[1]))
                        if (!(int.TryParse(splitValues[1], out Discounted)))
                            Discounted = 0;
                    if (!string.IsNullOrEmpty(splitValues[3]))
                        if (!(int.TryParse(splitValues[3], out Credit)))
                            Credit = 0;

                    result = new PriceResult
                    {
                        Response = message,
                        Amount = (decimal)amount / 100,
                        Discounted = (decimal)Discounted / 100,
                        Credit = (decimal)Credit / 100
                    };

                    // the machine status is the second character of the third field.
                    result.Status = VEUcb.ParseMachineStatus(splitValues[2]?.Substring(1, 1));
                    
                    Complete(true);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled exception has occurred while running UCB Price Command");
                    Complete(false);
                }
            }
        }
    }
}
