namespace Service.CreditHandler.Commands.Swipe
{
    /// <summary>
    /// Enum for transaction commands.
    /// </summary>
    public enum SwipeTransactionCommand
    {
        /// <summary>
        /// ERROR is 99, leaving room for more commands below it.
        /// </summary>
        SALE = 1,
        CANCEL = 2,
        STATUS = 3,
        REBOOT = 4,
        CARDSWIPE = 5,
        BARCODE = 6,
        HEARTBEAT = 7,
        ERROR = 99
    }

    /// <summary>
    /// Enum for transaction result.
    /// </summary>
    public enum SwipeTransactionResult
    {
        /// <summary>
        /// HEARTBEAT and CARDSWIPE come back as results, so callers must not treat every non-error
        /// result as a sale outcome.
        /// </summary>
        SUCCESS = 1,
        Success = SUCCESS,
        DECLINED = 2,
        CANCELLED = 3,
        TIMEOUT = 4,
        HEARTBEAT = 5,
        CARDSWIPE = 6,
        ERROR = 99
    }
}
