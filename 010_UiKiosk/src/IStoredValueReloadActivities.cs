using System;
using System.Collections.Generic;
using System.ComponentModel;
using Service.CreditHandler;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Reloads a stored-value account with the bills inserted while it has focus.
    /// </summary>
    public interface IStoredValueCashReloadActivity : ISessionActivity
    {
        event EventHandler<decimal> CashInserted;
        event EventHandler<TransactionData> ReloadSuccess;
        event EventHandler<TransactionData> ReloadFailure;
        TransactionData Transaction { get; }
        void BeginReload(TransactionData account);
        void Reload();
    }

    /// <summary>
    /// Reloads a stored-value account by the given amount, paid with the next card swiped.
    /// </summary>
    public interface IStoredValueCreditReloadActivity : ISessionActivity
    {
        event EventHandler<TransactionData> ReloadSuccess;
        event EventHandler<TransactionData> ReloadFailure;
        TransactionData Transaction { get; }
        void BeginReload(TransactionData account, decimal amount);
    }

    /// <summary>
    /// Redeems a promotion code onto a stored-value account.
    /// </summary>
    public interface IStoredValueRedeemPromoActivity : ISessionActivity
    {
        event EventHandler<TransactionData> RedeemSuccess;
        event EventHandler<TransactionData> RedeemFailure;
        void Redeem(TransactionData account, string promoCode);
    }

    /// <summary>
    /// Carries the account a lookup found over to a new request, keeping the request's own
    /// transaction method.
    /// </summary>
    internal static class StoredValueAccount
    {
        public static void CopyAccount(TransactionData to, TransactionData from)
        {
            to.Barcode = from.Barcode;
            to.Token = from.Token;
            to.TokenIdentity = from.TokenIdentity;
            to.BadgeNum = from.BadgeNum;
            to.StoredValueInfo = from.StoredValueInfo;
            if (from.CardSwipes != null)
            {
                to.CardSwipes = new List<Service.Device.CardData>(from.CardSwipes);
            }
        }

        /// <summary>
        /// Submits the transaction; success or failure runs once its Status turns Success or Failure.
        /// </summary>
        public static void Submit(ICreditHandlerService creditHandler, TransactionData transaction, Action<TransactionData> success, Action<TransactionData> failure)
        {
            PropertyChangedEventHandler handler = null;
            handler = (s, e) =>
            {
                if (e.PropertyName != nameof(TransactionData.Status))
                {
                    return;
                }
                if (transaction.Status == CreditHandlerTransactionStatus.Success)
                {
                    transaction.PropertyChanged -= handler;
                    success(transaction);
                }
                else if (transaction.Status == CreditHandlerTransactionStatus.Failure)
                {
                    transaction.PropertyChanged -= handler;
                    failure(transaction);
                }
            };
            transaction.PropertyChanged += handler;
            creditHandler.SubmitTransaction(transaction);
        }
    }
}
