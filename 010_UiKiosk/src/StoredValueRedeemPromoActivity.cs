/*
 * Redeem builds a RedeemPromoCode transaction. It takes its method and account from the given
 * lookup transaction, adds the entered code, and hands it to StoredValueAccount.Submit. The
 * outcome comes back through RedeemSuccess or RedeemFailure together with the submitted
 * transaction. Focus, Unfocus and Complete only change the state flags.
 */
using System;
using DataModel;
using NLog;
using Service.CreditHandler;
using Service.Device;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Redeems a promotion code onto the stored-value account through the credit handler.
    /// </summary>
    public class StoredValueRedeemPromoActivity : IStoredValueRedeemPromoActivity
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ISessionService sessionService;
        private readonly ICreditHandlerService creditHandler;

        public event EventHandler<TransactionData> RedeemSuccess;
        public event EventHandler<TransactionData> RedeemFailure;
        public event EventHandler Completed;

        public bool IsFocused { get; private set; }
        /// <summary>
        /// Starts true so the step reads as finished until Focus clears it; Complete restores it.
        /// </summary>
        public bool IsCompleted { get; set; } = true;
        public bool HasTimer => true;

        public StoredValueRedeemPromoActivity(ISessionService sessionService, ICreditHandlerService creditHandler, IDeviceService deviceService)
        {
            this.sessionService = sessionService;
            this.creditHandler = creditHandler;
        }

        public void Focus()
        {
            IsFocused = true;
            IsCompleted = false;
        }

        public void Unfocus()
        {
            IsFocused = false;
        }

        public void Complete()
        {
            IsCompleted = true;
        }

        /// <summary>
        /// Each call builds and submits a new transaction, so repeated calls submit the code again.
        /// account must not be null, since its method is read directly.
        /// </summary>
        public void Redeem(TransactionData account, string promoCode)
        {
            sessionService.ActivityDetected(this, "StoredValueRedeemPromoActivity - Redeem");
            logger.Info("StoredValueRedeemPromoActivity - submitting promotion code");
            // The promo code is carried exactly as passed in; nothing here trims or checks it.
            var transaction = new TransactionData
            {
                TransactionType = TransactionType.RedeemPromoCode,
                TransactionMethod = account.TransactionMethod,
                TransactionDate = DateTime.Now,
                PromoCode = promoCode
            };
            StoredValueAccount.CopyAccount(transaction, account);
            StoredValueAccount.Submit(creditHandler, transaction, t => RedeemSuccess?.Invoke(this, t), t => RedeemFailure?.Invoke(this, t));
        }
    }
}
