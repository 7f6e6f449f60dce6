/*
 * Runs a cash sale through a sequence of calls. Focus attaches to the bill validator's
 * BillInserted event, and BeginTransaction zeroes credit and starts a fresh cash sale record. Each
 * inserted bill is stored and added to credit. Checkout then prices the cart and either fails or
 * saves the sale and vends. Focus must come before EnableAcceptance, DisableAcceptance, Unfocus or
 * Checkout, because they use the validator it fetches. BeginTransaction must come before Checkout,
 * which writes into Transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel;
using DataModel.Repositories;
using NLog;
using Service.Configuration;
using Service.CreditHandler;
using Service.Device;
using Service.Session;
using Service.ShoppingCart;
using Service.UcbMonitor;

namespace Ui.Kiosk
{
    /// <summary>
    /// Cash payment of the cart: bills from the bill validator add up as credit (each recorded for
    /// the cash box); Checkout records the cash sale once the credit covers the cart total and
    /// vends the cart's slots.
    /// </summary>
    public class CashCheckoutActivity : ICashCheckoutActivity
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ISessionService sessionService;
        private readonly IDeviceService deviceService;
        private readonly ICreditHandlerService creditHandler;
        private readonly IShoppingCartService shoppingCartService;
        private readonly IUcbMonitorService ucbMonitorService;
        private readonly IConfigurationService configuration;
        private readonly IEquipmentRepository equipmentRepository;
        private IBillValidator billValidator;
        /// <summary>
        /// Sum of bill denominations taken since the last BeginTransaction or Complete; for
        /// example, a 5 and a 10 bill give 15.
        /// </summary>
        private decimal credit;

        public event EventHandler<TransactionData> CheckoutFailed;
        public event EventHandler<TransactionData> CheckoutSuccess;
        public event EventHandler<TransactionData> BillInserted;
        public event EventHandler Completed;

        public TransactionData Transaction { get; private set; }
        public bool IsFocused { get; private set; }
        /// <summary>
        /// Starts true and becomes false on Focus. Only Complete sets it back to true; Checkout
        /// leaves it as is.
        /// </summary>
        public bool IsCompleted { get; set; } = true;
        public bool HasTimer => true;

        public CashCheckoutActivity(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandler, IShoppingCartService shoppingCartService, IUcbMonitorService ucbMonitorService, IConfigurationService configuration, IEquipmentRepository equipmentRepository)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandler = creditHandler;
            this.shoppingCartService = shoppingCartService;
            this.ucbMonitorService = ucbMonitorService;
            this.configuration = configuration;
            this.equipmentRepository = equipmentRepository;
        }

        public void Focus()
        {
            logger.Info("CashCheckoutActivity Focus - Attaching bill validator");
            IsFocused = true;
            IsCompleted = false;
            billValidator = deviceService.GetDevice<IBillValidator>();
            billValidator.BillInserted += BillValidator_BillInserted;
        }

        public void Unfocus()
        {
            logger.Info("CashCheckoutActivity Unfocus - Detaching bill validator");
            IsFocused = false;
            billValidator.DisableAcceptance();
            billValidator.BillInserted -= BillValidator_BillInserted;
        }

        public void Complete()
        {
            IsCompleted = true;
            credit = 0m;
        }

        /// <summary>
        /// The argument is ignored: Transaction is always replaced by a fresh cash sale record and
        /// credit restarts at zero, so bills taken before this call no longer count.
        /// </summary>
        public void BeginTransaction(TransactionData transaction)
        {
            credit = 0m;
            Transaction = new TransactionData
            {
                TransactionType = TransactionType.Sale,
                TransactionMethod = TransactionMethod.Cash
            };
        }

        public void EnableAcceptance()
        {
            billValidator.EnableAcceptance();
        }

        public void DisableAcceptance()
        {
            billValidator.DisableAcceptance();
        }

        public decimal GetAvailableCredit()
        {
            return credit;
        }

        private void BillValidator_BillInserted(object sender, BillValidatorEventArgs e)
        {
            sessionService.ActivityDetected(this, $"CashCheckoutActivity - ${e.Denomination} bill inserted");
            // Each bill is stored with its acceptance time before it counts as credit, so the
            // record exists even when the checkout later fails.
            equipmentRepository.UpsertBills(new List<Bill> { new Bill { Denomination = e.Denomination, AcceptedDate = DateTime.Now } });
            credit += e.Denomination;
            BillInserted?.Invoke(this, Transaction);
        }

        public void Checkout()
        {
            sessionService.ActivityDetected(this, "Checkout");
            // Acceptance is switched off before pricing, so no further bills are taken while the
            // sale is checked and saved. On failure it stays off until EnableAcceptance is called
            // again.
            DisableAcceptance();

            Transaction.TransactionDate = DateTime.Now;
            Transaction.Sale = new Sale
            {
                TransactionDate = DateTime.Now,
                SaleItems = shoppingCartService.ToSaleItems(),
                PaymentTypeId = PaymentTypes.Cash
            };
            // Tiered pricing is applied first, so the credit is compared with the adjusted grand
            // total.
            Transaction.ApplyTieredPricing(configuration);

            // Credit equal to the total passes. For example, 20 against 19.50 succeeds while 19
            // fails; the failure path saves nothing, vends nothing and keeps the credit.
            if (credit < Transaction.GetGrandTotal())
            {
                logger.Warn($"CashCheckoutActivity - credit {credit:c} does not cover {Transaction.GetGrandTotal():c}");
                Transaction.Status = CreditHandlerTransactionStatus.Failure;
                CheckoutFailed?.Invoke(this, Transaction);
                return;
            }

            Transaction.Status = CreditHandlerTransactionStatus.Success;
            creditHandler.SaveToDB(Transaction);
            creditHandler.SaveSalesToDB(Transaction);

            if (shoppingCartService.HasVends())
            {
                Vend();
            }

            CheckoutSuccess?.Invoke(this, Transaction);
            // The shopping activity is completed and Completed is raised only after
            // CheckoutSuccess has gone out.
            sessionService.Complete(sessionService.GetActivity<IShoppingActivity>(false), null);
            Completed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A timeout raises Completed without touching credit, Transaction or IsCompleted.
        /// </summary>
        public void SetTransactionTimedOut()
        {
            logger.Warn("CashCheckoutActivity SetTransactionTimedOut - cash checkout timed out");
            Completed?.Invoke(this, EventArgs.Empty);
        }

        private void Vend()
        {
            foreach (ShoppingCartItem item in shoppingCartService.GetShoppingCart())
            {
                // Only map entries whose value is above zero are sold, with Sell called once per
                // such entry, passing that value.
                foreach (var selection in item.SlotNumbers.Where(x => x.Value > 0))
                {
                    sessionService.ActivityDetected(this, "Vending - " + item.Product.Name + selection.Value);
                    ucbMonitorService.Sell(selection.Value);
                }
            }
        }
    }
}
