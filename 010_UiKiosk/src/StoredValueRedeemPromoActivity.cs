using System;
using System.ComponentModel;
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
        private readonly IDeviceService deviceService;

        public event EventHandler<TransactionData> RedeemSuccess;
        public event EventHandler<TransactionData> RedeemFailure;
        public event EventHandler Completed;

        public bool IsFocused { get; private set; }
        public bool IsCompleted { get; set; } = true;
        public bool HasTimer => true;

        public StoredValueRedeemPromoActivity(ISessionService sessionService, ICreditHandlerService creditHandler, IDeviceService deviceService)
        {
            this.sessionService = sessionService;
            this.creditHandler = creditHandler;
            this.deviceService = deviceService;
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

        public void Redeem(TransactionData account, string promoCode)
        {
            sessionService.ActivityDetected(this, "StoredValueRedeemPromoActivity - Redeem");
            logger.Info("StoredValueRedeemPromoActivity - submitting promotion code");
            var transaction = new TransactionData
            {
                TransactionType = TransactionType.RedeemPromoCode,
                TransactionMethod = account.TransactionMethod,
                TransactionDate = DateTime.Now,
                PromoCode = promoCode
            };
            StoredValueAccount.CopyAccount(transaction, account);
            transaction.PropertyChanged += Transaction_PropertyChanged;
            creditHandler.SubmitTransaction(transaction);
        }

        private void Transaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(TransactionData.Status))
            {
                return;
            }
            var transaction = (TransactionData)sender;
            if (transaction.Status == CreditHandlerTransactionStatus.Success)
            {
                transaction.PropertyChanged -= Transaction_PropertyChanged;
                RedeemSuccess?.Invoke(this, transaction);
            }
            else if (transaction.Status == CreditHandlerTransactionStatus.Failure)
            {
                transaction.PropertyChanged -= Transaction_PropertyChanged;
                RedeemFailure?.Invoke(this, transaction);
            }
        }
    }
}
