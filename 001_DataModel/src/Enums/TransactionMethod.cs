namespace DataModel
{
    /// <summary>
    /// How the customer identified the payment; spellings of one meaning are aliases.
    /// </summary>
    public enum TransactionMethod
    {
        Unknown = 0,
        Cash = 1,
        Swiped = 2,
        Barcode = 3,
        Token = 4,
        Manual = 6,
        StoredValue = 7,
        CONTACTLESS = 8,

        CASH = Cash,

        CARD = Swiped,
        Bank = Swiped,
        Swipe = Swiped,
        CARDSWIPE = Swiped,
        CARD_SWIPE = Swiped,
        CreditCard = Swiped,
        MagneticCard = Swiped,

        BARCODE = Barcode,
        CardBarcode = Barcode,

        TOKEN = Token,
        Fingerprint = Token
    }
}
