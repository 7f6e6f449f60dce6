/*
 * Request and reply bodies for the VE cash-card host, named as on the wire. Purchases and reloads
 * send a Guid id, an account token, an equipment id and a total. The replies and account details
 * come back with string ids and a current balance, optionally with holder contact data or nested
 * accounts. The money types are mixed: totalAmount is decimal in a purchase but double in a
 * reload, and balances are double, so totals copied between them change type. transactionDate is a
 * plain string, so its format is whatever the caller writes.
 */
using System;

namespace Service.CreditHandler.VeCash
{
    // JSON bodies of the VE cash-card REST API; property names are the wire names.

    public class DeclinedResponseDto
    {
        public string code { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// Four free-text holder fields with no checks here; any may be null.
    /// </summary>
    public class VeCashCardRequiredFields
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
    }

    public class PurchaseVECashDto
    {
        /// <summary>
        /// A Guid id on the request, while replies return id as a string.
        /// </summary>
        public Guid id { get; set; }
        public string accountToken { get; set; }
        public string equipmentId { get; set; }
        public string saleType { get; set; }
        public decimal totalAmount { get; set; }
        public string transactionDate { get; set; }
    }

    public class ReloadCashCardDto
    {
        public Guid id { get; set; }
        public string accountToken { get; set; }
        public string equipmentId { get; set; }
        public string saleType { get; set; }
        public string fundingUnit { get; set; }
        /// <summary>
        /// A double rather than the decimal used in PurchaseVECashDto, so money amounts crossing
        /// between them need a conversion.
        /// </summary>
        public double totalAmount { get; set; }
        public string transactionDate { get; set; }
        public string load_type { get; set; }
        public string card_number { get; set; }
    }

    /// <summary>
    /// UseEmail and UsePhone are flags next to the Email and PhoneNumber values they refer to.
    /// </summary>
    public class VECashAccountHolderDto
    {
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public bool UseEmail { get; set; }
        public bool UsePhone { get; set; }
    }

    public class PurchaseResponseVECASHDto
    {
        public string id { get; set; }
        public string accountToken { get; set; }
        public double currentBalance { get; set; }
        public decimal totalAmount { get; set; }
        public VECashAccountHolderDto accountHolder { get; set; }
    }

    public class VECashAccountDto
    {
        public string Id { get; set; }
        public string Token { get; set; }
        public double CurrentBalance { get; set; }
    }

    public class VECashAccountDetailsDto
    {
        public string Id { get; set; }
        public string Token { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Password { get; set; }
        public bool UseEmail { get; set; }
        public bool UsePhone { get; set; }
        public bool Active { get; set; }
        public double CurrentBalance { get; set; }
        /// <summary>
        /// Nested accounts, each with its own token and balance beside the holder's CurrentBalance;
        /// the array can be null.
        /// </summary>
        public VECashAccountDto[] Accounts { get; set; }
    }
}
