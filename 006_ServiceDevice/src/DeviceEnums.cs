namespace Service.Device
{
    // Names that the readers and the credit clients spell differently for one meaning are
    // aliases of one value, so a card typed by one client matches another client's filter.

    public enum CardReadErrorTypes
    {
        MSR_USE_CHIP,
        MSR_READ_FAILURE,
        EMV_READ_FAILURE,
        EMVCL_READ_FAILURE,
        EMVCL_NORMAL_DECLINE,
        CHIP_FALLBACK_MSR,
    }

    public enum FallBackStatus
    {
        NONE = 0,
        NoFallback = NONE,
        CHIP_FAILED_PREV_SUCCESS,
        CHIP_FAILED_PREV_FAILED,
        FallbackExhausted = CHIP_FAILED_PREV_FAILED,
    }

    /// <summary>
    /// Kind of card a client made of a swipe. 0 (unset) is neither kind.
    /// </summary>
    public enum CardType
    {
        Credit = 1,
        CREDIT = Credit,
        CreditCard = Credit,
        CREDIT_CARD = Credit,
        CreditSale = Credit,
        CreditDebit = Credit,
        SVP = Credit,
        StoredValue = 2,
        STORED_VALUE = StoredValue,
        StoredValueCard = StoredValue,
        InStore = StoredValue,
        Loyalty = StoredValue,
        Account = StoredValue,
        Track2 = StoredValue,
    }

    /// <summary>
    /// Machine status as the control board reports it: one digit, whose number is the value.
    /// </summary>
    public enum UcbMachineStatus
    {
        UNKNOWN = 0,
        SELECTION_OK = 1,
        SELECTION_FAILED = 2,
        SELECTION_LOCKED = 3,
        SELECTION_NOT_AVAILABLE = 4,
        SELECTION_ISUFFICIENT_FUNDS = 5,
    }

    public enum HealthStatus
    {
        UNKNOWN = 0,
    }

    public enum MotionSensorStatus
    {
        UNKNOWN = 0,
    }

    public enum UCBEventTypes
    {
        UNKNOWN = 0,
    }
}
