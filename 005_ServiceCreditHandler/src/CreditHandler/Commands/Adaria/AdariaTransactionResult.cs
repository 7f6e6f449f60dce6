namespace CreditHandler.Commands.Adaria
{
    /// <summary>
    /// Enum for transaction result.
    /// </summary>
    public enum AdariaTransactionResult
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches no result.
        /// </summary>
        SUCCESS = 1,
        DECLINED = 2,
        CANCELLED = 3,
        TIMEOUT = 4,
        ERROR = 99
    }
}
