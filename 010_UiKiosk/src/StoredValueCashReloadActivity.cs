/*
 * Runs a cash reload in steps. Focus hooks the bill validator from the device service. BeginReload
 * builds a zero-amount Reload/Cash transaction from the looked-up account and enables acceptance.
 * Each inserted bill then adds its denomination to the amount. Reload disables acceptance and
 * hands the total to StoredValueAccount.Submit, whose outcome reaches ReloadSuccess or
 * ReloadFailure. Unfocus disables acceptance and unhooks the validator. Complete drops the
 * transaction so later bills are ignored. Focus has to precede BeginReload, Reload and Unfocus,
 * because each of them uses the validator Focus fetched.
 */
using System;
using System.Collections.Generic;
using DataModel;
using DataModel.Repositories;
using NLog;
using Service.CreditHandler;
using Service.Device;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Cash reload of a stored-value account: while focused the bill validator accepts bills, each
    /// is recorded for the cash box and added to the reload amount; Reload submits the amount
    /// through the credit handler.
    /// </summary>
    public class StoredValueCashReloadActivity : IStoredValueCashReloadActivity
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ISessionService sessionService;
        private readonly IDeviceService deviceService;
        private readonly ICreditHandlerService creditHandler;
        private readonly IEquipmentRepository equipmentRepository;
        /// <summary>
        /// Set by Focus; null until then.
        /// </summary>
        private IBillValidator billValidator;

        public event EventHandler<decimal> CashInserted;
        public event EventHandler<TransactionData> ReloadSuccess;
        public event EventHandler<TransactionData> ReloadFailure;
        public event EventHandler Completed;

        /// <summary>
        /// Null outside a reload; both the bill handler and Reload check it before doing anything.
        /// </summary>
        public TransactionData Transaction { get; private set; }
        public bool IsFocused { get; private set; }
        public bool IsCompleted { get; set; } = true;
        public bool HasTimer => true;

        public StoredValueCashReloadActivity(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandler, IEquipmentRepository equipmentRepository)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandler = creditHandler;
            this.equipmentRepository = equipmentRepository;
        }

        public void Focus()
        {
            logger.Info("StoredValueCashReloadActivity Focus - Attaching bill validator");
            IsFocused = true;
            IsCompleted = false;
            billValidator = deviceService.GetDevice<IBillValidator>();
            billValidator.BillInserted += BillValidator_BillInserted;
        }

        public void Unfocus()
        {
            logger.Info("StoredValueCashReloadActivity Unfocus - Detaching bill validator");
            IsFocused = false;
            // Acceptance is switched off before unhooking, so the validator stops taking bills
            // that no handler would count.
            billValidator.DisableAcceptance();
            billValidator.BillInserted -= BillValidator_BillInserted;
        }

        public void Complete()
        {
            IsCompleted = true;
            // Clearing the transaction turns any bill arriving afterwards into a no-op in
            // BillValidator_BillInserted.
            Transaction = null;
        }

        /// <summary>
        /// Starts a reload of the account the given transaction looked up and opens the bill
        /// validator.
        /// </summary>
        public void BeginReload(TransactionData account)
        {
            // A new transaction on each call, so a second BeginReload restarts the amount at zero.
            // Bills already written to the equipment repository stay written.
            Transaction = new TransactionData
            {
                TransactionType = TransactionType.Reload,
                TransactionMethod = TransactionMethod.Cash,
                TransactionDate = DateTime.Now,
                ReloadAmount = 0m
            };
            // Copies the account from the lookup transaction into the new reload transaction.
            StoredValueAccount.CopyAccount(Transaction, account);
            billValidator.EnableAcceptance();
        }

        public void Reload()
        {
            // Nothing is submitted without a pending transaction or at least one accepted bill.
            // For example, Reload called right after BeginReload returns here because the amount
            // is still 0.
            if (Transaction == null || Transaction.ReloadAmount <= 0)
            {
                return;
            }
            // Acceptance stops before submission so no bill can be added after the amount has been
            // sent.
            billValidator.DisableAcceptance();
            StoredValueAccount.Submit(creditHandler, Transaction, t => ReloadSuccess?.Invoke(this, t), t => ReloadFailure?.Invoke(this, t));
        }

        private void BillValidator_BillInserted(object sender, BillValidatorEventArgs e)
        {
            if (Transaction == null)
            {
                return;
            }
            sessionService.ActivityDetected(this, $"StoredValueCashReloadActivity - ${e.Denomination} bill inserted");
            // Each insertion is stored as one Bill for the cash box before it is added to the
            // reload amount.
            equipmentRepository.UpsertBills(new List<Bill> { new Bill { Denomination = e.Denomination, AcceptedDate = DateTime.Now } });
            // A running total: a 5 followed by a 20 gives a ReloadAmount of 25, and CashInserted
            // carries 25, not the last bill.
            Transaction.ReloadAmount += e.Denomination;
            CashInserted?.Invoke(this, Transaction.ReloadAmount);
        }
    }
}
