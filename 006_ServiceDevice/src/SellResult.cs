/*
 * Holds a sell reply: raw Response text, machine status, secondary status and credit.
 */
namespace Service.Device
{
    public class SellResult : IUcbResponse
    {
        public string Response { get; set; }
        public UcbMachineStatus Status { get; set; }
        public decimal Credit { get; set; }

        public UcbMachineStatus SecondaryStatus { get; set; }
    }
}
