/*
 * Holds a Swipe sale's outcome: result, hex dump of the sent frame, card brand, STAN and card
 * number characters.
 */
namespace Service.CreditHandler.Commands.Swipe
{
    public class SwipeSale
    {
        public SwipeTransactionResult TransactionResult { get; set; }

        public string TransactionData { get; set; }

        public string CardBrand { get; set; }

        public string Stan { get; set; }

        public string CardNumber { get; set; }
    }
}
