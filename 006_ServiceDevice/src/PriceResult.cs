/*
 * Holds a price reply: raw Response text, amount, discounted amount, machine status and credit.
 */
namespace Service.Device
{
    public class PriceResult : IUcbResponse
    {
        public string Response { get; set; }
        public decimal Amount { get; set; }
        public decimal Discounted { get; set; }
        public UcbMachineStatus Status { get; set; }
        public decimal Credit { get; set; }
    }
}
