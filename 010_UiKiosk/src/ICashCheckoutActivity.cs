/*
 * Declares a session activity for cash payment. It begins a transaction, switches money acceptance
 * on and off and reads available credit. Outcomes and inserted bills come back through events
 * carrying TransactionData.
 */
using System;
using Service.CreditHandler;
using Service.Session;

namespace Ui.Kiosk
{
    public interface ICashCheckoutActivity : ISessionActivity
    {
        event EventHandler<TransactionData> CheckoutFailed;
        event EventHandler<TransactionData> CheckoutSuccess;
        TransactionData Transaction { get; }
        void BeginTransaction(TransactionData transaction);
        void EnableAcceptance();
        void DisableAcceptance();
        decimal GetAvailableCredit();
        void Checkout();
        event EventHandler<TransactionData> BillInserted;
        void SetTransactionTimedOut();
    }
}
