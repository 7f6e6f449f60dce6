/*
 * Carries a funds reply: raw Response text plus cash and cashless amounts.
 */
namespace Service.Device
{
    public class FundsResult : IUcbResponse
    {
        public string Response { get; set; }

        public decimal Cash { get; set; }

        public decimal Cashless { get; set; }
    }
}
