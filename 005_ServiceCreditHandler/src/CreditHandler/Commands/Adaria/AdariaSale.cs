/*
 * Parsed sale outcome: result code, printable request frame, card brand, STAN and the card's last
 * four digits.
 */
namespace CreditHandler.Commands.Adaria
{
    public class AdariaSale
    {
        public AdariaTransactionResult TransactionResult { get; set; }
        public string TransactionData { get; set; }
        public string CardBrand { get; set; }
        public string Stan { get; set; }
        public string CardNumber { get; set; }
    }
}
