/*
 * Holds one sale's header: totals for tax, discount, fee, deposit, products and grand total,
 * tiered-pricing flag, payment type, and the list of its SaleItems.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataModel
{
    public class Sale
    {
        public int Id { get; set; }
        public string TransactionId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal TaxTotal { get; set; }
        public decimal DiscountTotal { get; set; }
        public decimal FeeTotal { get; set; }
        public decimal DepositTotal { get; set; }
        public decimal ProductTotal { get; set; }
        public decimal GrandTotal { get; set; }
        public bool TieredPricing { get; set; }
        public PaymentTypes PaymentTypeId { get; set; }
        public DateTime? ProcessedDate { get; set; }
        public string BadgeNum { get; set; }

        /// <summary>
        /// Newtonsoft serialization of a Sale leaves out its items, so JSON for a sale carries only
        /// the header fields.
        /// </summary>
        [JsonIgnore]
        public virtual List<SaleItem> SaleItems { get; set; }
    }
}
