/*
 * Drives a card-paid reload. Focus hooks the magnetic stripe reader, and also the credit handler
 * client's CardSwiped event when that client supports swiping. BeginReload stores a Reload/Swiped
 * transaction for the given amount and re-arms the one-shot submitted flag. The first swipe after
 * that is attached to the transaction and sent through StoredValueAccount.Submit, and the result
 * surfaces as ReloadSuccess or ReloadFailure. Complete clears the transaction, so later swipes are
 * ignored until the next BeginReload.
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
    /// Card reload of a stored-value account: after BeginReload the next card swiped pays the
    /// reload amount through the credit handler.
    /// </summary>
    public class StoredValueCreditReloadActivity : IStoredValueCreditReloadActivity
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ISessionService sessionService;
        private readonly IDeviceService deviceService;
        private readonly ICreditHandlerService creditHandler;
        private IMagneticStripeReader magneticStripeReader;
        /// <summary>
        /// One-shot guard: the first accepted swipe sets it and only BeginReload clears it, so each
        /// begun reload is submitted at most once.
        /// </summary>
        private bool submitted;

        public event EventHandler<TransactionData> ReloadSuccess;
        public event EventHandler<TransactionData> ReloadFailure;
        public event EventHandler Completed;

        public TransactionData Transaction { get; private set; }
        public bool IsFocused { get; private set; }
        public bool IsCompleted { get; set; } = true;
        public bool HasTimer => true;

        public StoredValueCreditReloadActivity(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandler)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandler = creditHandler;
        }

        public void Focus()
        {
            logger.Info("StoredValueCreditReloadActivity Focus - Attaching MSR");
            IsFocused = true;
            IsCompleted = false;
            magneticStripeReader = deviceService.GetDevice<IMagneticStripeReader>();
            magneticStripeReader.CardRead += MagneticStripeReader_CardRead;
            if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped += MagneticStripeReader_CardRead;
            }
        }

        public void Unfocus()
        {
            logger.Info("StoredValueCreditReloadActivity Unfocus - Detaching MSR");
            IsFocused = false;
            // Unsubscribes from the reader stored by Focus, so Focus must have run first.
            magneticStripeReader.CardRead -= MagneticStripeReader_CardRead;
            if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped -= MagneticStripeReader_CardRead;
            }
        }

        public void Complete()
        {
            IsCompleted = true;
            Transaction = null;
        }

        public void BeginReload(TransactionData account, decimal amount)
        {
            // Re-armed here so a new reload accepts a swipe even after the previous reload was
            // submitted.
            submitted = false;
            // Unlike the cash reload, the amount is fixed up front; the swipe only supplies the
            // card.
            Transaction = new TransactionData
            {
                TransactionType = TransactionType.Reload,
                TransactionMethod = TransactionMethod.Swiped,
                TransactionDate = DateTime.Now,
                ReloadAmount = amount
            };
            StoredValueAccount.CopyAccount(Transaction, account);
        }

        private void MagneticStripeReader_CardRead(object sender, CardData cardData)
        {
            // Reported before the guard, so even an ignored swipe counts as session activity.
            sessionService.ActivityDetected(this, "StoredValueCreditReloadActivity - Card Swiped");
            // A swipe before BeginReload, after Complete, or after a submission ends here. For
            // example, two quick swipes submit once and log a warning for the second.
            if (Transaction == null || submitted)
            {
                logger.Warn("StoredValueCreditReloadActivity - swipe without a pending reload - ignoring");
                return;
            }
            // Set before submitting, so a swipe raised while the submission runs is rejected.
            submitted = true;
            creditHandler.GetCardDataType(cardData);
            // The swiped card goes into the transaction's CardSwipes list and travels with it into
            // Submit.
            Transaction.CardSwipes.Add(cardData);
            StoredValueAccount.Submit(creditHandler, Transaction, t => ReloadSuccess?.Invoke(this, t), t => ReloadFailure?.Invoke(this, t));
        }
    }
}
