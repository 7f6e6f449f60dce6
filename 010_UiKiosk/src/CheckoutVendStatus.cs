/*
 * Carries vend progress raised through CheckoutVending: the cart item, the selected slot value,
 * the transaction and a running count against a total.
 */
using DataModel;
using Service.CreditHandler;
using Service.ShoppingCart;

namespace Ui.Kiosk
{
    public class CheckoutVendStatus
    {
        public ShoppingCartItem CurrentCartItem { get; set; }
        public int Selection { get; set; }
        public TransactionData Transaction { get; set; }
        public int CurrentCount { get; set; }
        public int TotalCount { get; set; }
    }
}
