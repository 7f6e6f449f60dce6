/*
 * Request and reply bodies for the OneCard host. There is a login body, a pre-init body, a money
 * vend and an inquiry, plus one reply type whose Result holds a pass flag and two balances. Each
 * body after the login carries a SessionID and a TranDateTime. The two enums give codes that go
 * into the bodies as plain values: SpField is an int, so an AccountingField fits after a cast.
 * TranType is a string on both vend and inquiry, so a TransactionType has to be turned into text
 * by whoever fills the body.
 */
using System;

namespace Service.CreditHandler.OneCardDto
{
    // JSON bodies of the OneCard REST API; property names are the wire names.

    /// <summary>
    /// OneCard TranType codes (sent as their number). The host's code list is not in the
    /// repository; these numbers are assumptions.
    /// </summary>
    public enum TransactionType
    {
        Sale = 1,
        Inquiry = 2
    }

    /// <summary>
    /// OneCard SpField codes (sent as their number); an assumption as above.
    /// </summary>
    public enum AccountingField
    {
        LoyaltyCardID = 1
    }

    /// <summary>
    /// ExpiredInMinutes is an int count of minutes; zero or negative values are passed through
    /// unchecked.
    /// </summary>
    public class LoginDTO
    {
        public string OperatorID { get; set; }
        public int OriginID { get; set; }
        public string PIN { get; set; }
        public string TerminalID { get; set; }
        public int TerminalType { get; set; }
        public int ExpiredInMinutes { get; set; }
    }

    public class PreInitDTO
    {
        public string SessionID { get; set; }
        public DateTime TranDateTime { get; set; }
    }

    /// <summary>
    /// Amount is decimal money while Units is an int count; UnitMode is a separate flag beside
    /// them, and nothing here ties the three together.
    /// </summary>
    public class VendMoneyDTO
    {
        public string SessionID { get; set; }
        public int CustomerNumber { get; set; }
        public string AccountID { get; set; }
        public int AccountType { get; set; }
        public string TranType { get; set; }
        public string ProcessingType { get; set; }
        public string OneCardTransID { get; set; }
        public int BillType { get; set; }
        public decimal Amount { get; set; }
        public int Units { get; set; }
        public bool UnitMode { get; set; }
        public DateTime TranDateTime { get; set; }
        public bool IsAsync { get; set; }
        public int CardEntry { get; set; }
    }

    /// <summary>
    /// Mirrors the vend body's account and session fields but adds SpField and ReturnPicture, and
    /// has no Units, UnitMode or ProcessingType.
    /// </summary>
    public class InquiryDTO
    {
        public string SessionID { get; set; }
        public int CustomerNumber { get; set; }
        public string AccountID { get; set; }
        public int AccountType { get; set; }
        public string TranType { get; set; }
        public int BillType { get; set; }
        public decimal Amount { get; set; }
        public DateTime TranDateTime { get; set; }
        /// <summary>
        /// Holds an AccountingField value as its int, for example 1 for LoyaltyCardID.
        /// </summary>
        public int SpField { get; set; }
        public bool IsAsync { get; set; }
        public string OneCardTransID { get; set; }
        public bool ReturnPicture { get; set; }
        public int CardEntry { get; set; }
    }

    /// <summary>
    /// Every field is a value type, so a reply missing any of them reads as false or 0 instead of
    /// null.
    /// </summary>
    public class ResponseResultDTO
    {
        public bool TransactionPass { get; set; }
        public decimal BalancePlusCredit { get; set; }
        public decimal BalanceNoCredit { get; set; }
    }

    public class ResponseDTO
    {
        /// <summary>
        /// Result is a reference and stays null when the reply has no Result object, so readers
        /// must check it before using TransactionPass.
        /// </summary>
        public ResponseResultDTO Result { get; set; }
        public string OneCardTransID { get; set; }
        public string StandardAccountID { get; set; }
    }
}
