namespace DataModel
{
    /// <summary>
    /// Kind of a queued message, stored as its number. Email and Sms are the receipt messages.
    /// </summary>
    public enum MessageTypes
    {
        EQUIPMENTALERT = 1,
        EMAIL = 2,
        RECEIPTEMAIL = 3,
        RECEIPTSMS = 4,
        Log = 5,
        Error = 6,
        ShoppingCartCancelled = 7,
        Email = RECEIPTEMAIL,
        Sms = RECEIPTSMS
    }
}
