namespace DataModel
{
    /// <summary>
    /// Status of a stored transaction. The credit handler stores its
    /// CreditHandlerTransactionStatus by name, so this list is the same, in the same order.
    /// </summary>
    public enum TransactionStatus
    {
        SUBMITTED = 1,
        PROCESSING = 2,
        OPENAUTH = 3,
        CLOSEBATCH = 4,
        SUCCESS = 5,
        FAILURE = 6,
        Timeout = 7,
        UpdateDBFail = 8,
        TransactionStarted = SUBMITTED,
        Success = SUCCESS,
        Pending = SUCCESS,
        NoResults = SUCCESS,
        Completed = SUCCESS,
        Closed = SUCCESS,
        Failure = FAILURE,
        Declined = FAILURE,
        TransactionFailed = FAILURE
    }
}
