using System;

namespace DataModel
{
    /// <summary>
    /// Last known stored-value balance of an account, keyed by the hash of its card number.
    /// </summary>
    public class Balance
    {
        public int Id { get; set; }
        public string Hash { get; set; }
        public string AccountId { get; set; }
        public decimal Amount { get; set; }
        public string Attributes { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}
