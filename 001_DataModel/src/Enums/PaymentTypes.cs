namespace DataModel
{
    /// <summary>
    /// How a sale or reload was paid; the spellings of one meaning are aliases.
    /// </summary>
    public enum PaymentTypes
    {
        Cash = 1,
        CreditCard = 2,
        StoredValue = 3,
        Reload = 4,
        BARCODE = 5,
        CREDITCARD = CreditCard,
        CREDIT = CreditCard,
        Visa = CreditCard
    }
}
