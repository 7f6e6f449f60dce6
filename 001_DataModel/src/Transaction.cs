/*
 * Records one transaction as flat fields: two transaction IDs, date, type and method, several
 * string payloads (card swipe, transaction, result, sale and stored-value data), reload amount,
 * barcode, token and attempt tracking.
 */
using NLog;
using System;

namespace DataModel
{
    public class Transaction
    {
        public int Id { get; set; }
        public string TransactionId { get; set; }
        public string TransactionId2 { get; set; }
        public DateTime TransactionDate { get; set; }
        public string TransactionType { get; set; }
        public string TransactionMethod { get; set; }
        public string CardSwipeData { get; set; }
        public string TransactionData { get; set; }
        public string TransactionResult { get; set; }
        public string SaleData { get; set; }
        public string StoredValueInfo { get; set; }
        public decimal ReloadAmount { get; set; }
        public string Barcode { get; set; }
        public string Token { get; set; }
        public int ReloadTransactionId { get; set; }
        /// <summary>
        /// NumberOfAttempts, LastAttempt, Offline, InsufficientFunds and Status are plain settable
        /// fields, and this class enforces no relation between them.
        /// </summary>
        public int NumberOfAttempts { get; set; }
        public bool Offline { get; set; }
        public bool InsufficientFunds { get; set; }
        public DateTime LastAttempt { get; set; }
        public string Status { get; set; }
    }
}
