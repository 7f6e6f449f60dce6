/*
 * Plain holder pairing a Castles transaction result with its transaction id.
 */
namespace Service.CreditHandler.Commands.GlobalConnectCastles
{
    public class GlobalConnectCastlesTransaction
    {
        public GCCastlesTransactionResult TransactionResult { get; set; }
        public string TransactionId { get; set; }
    }
}
