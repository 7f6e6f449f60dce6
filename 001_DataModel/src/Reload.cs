/*
 * Records one reload: its transaction ID and date, amount, payment type, payment transaction ID,
 * and a processed date that may be null.
 */
using System;

namespace DataModel
{
    public class Reload
    {
        public int Id { get; set; }
        public string TransactionId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal ReloadAmount { get; set; }
        public PaymentTypes PaymentTypeId { get; set; }
        public string PaymentTransactionId { get; set; }
        public DateTime? ProcessedDate { get; set; }
    }
}
