namespace DataModel
{
    /// <summary>
    /// Status of a stored transaction. The credit handler stores its
    /// CreditHandlerTransactionStatus by name; these are the names the repository looks for.
    /// </summary>
    public enum TransactionStatus
    {
        SUBMITTED = 1,
        PROCESSING = 2,
        SUCCESS = 5,
        FAILURE = 6
    }
}
