namespace DataModel
{
    /// <summary>
    /// What a payment transaction does. Each client spells the same meaning its own way; those
    /// spellings are aliases of one value, so a transaction reaches every client's switch and its
    /// stored name (ToString) is the same wherever it is written or queried.
    /// </summary>
    public enum TransactionType
    {
        Sale = 1,
        Reload = 2,
        Balance = 3,
        Reversal = 4,
        RedeemPromoCode = 5,
        RegisterToken = 6,
        UnregisterToken = 7,
        BATCHCLOSE = 9,
        Return = 10,
        Refund = 11,

        SALE = Sale,
        CreditSale = Sale,
        CREDIT_SALE = Sale,
        CREDIT = Sale,
        Credit = Sale,
        Purchase = Sale,
        AUTH_PURCHASE = Sale,
        Initialize = Sale,
        Dispense = Sale,

        RELOAD = Reload,
        StoredValueReload = Reload,
        StoredValueAddTime = Reload,

        Query = Balance,
        Inquiry = Balance,
        AccountInfo = Balance,
        ACCOUNT = Balance,
        ACCOUNTLOOKUP = Balance,
        StoredValueAccountDetails = Balance,
        StoredValueQuery = Balance,
        StoredValueLookup = Balance,
        InfoRequest = Balance,
        VERIFY = Balance,

        REVERSAL = Reversal,
        Reverse = Reversal,
        CreditReversal = Reversal,
        CREDITREVERSAL = Reversal,
        CREDIT_REVERSAL = Reversal,

        PROMOTECODE = RedeemPromoCode,
        StoredValuePromotionCode = RedeemPromoCode,

        REGISTERTOKEN = RegisterToken,
        TOKENREGISTRATION = RegisterToken,
        REGISTER_CARD = RegisterToken,
        TokenRequest = RegisterToken,

        UNREGISTERTOKEN = UnregisterToken,
        UNREGISTER_CARD = UnregisterToken
    }
}
