/*
 * Request and reply bodies for the UsConnect stored-value host, in the host's snake_case field
 * names. A purchase sends a card number or account info with a list of items. A reload adds an
 * amount of a given load type to a card, and a promo redemption sends a code with a card or oan. A
 * reversal refers back to an earlier request by its external reference id and type. Each reply
 * returns the host's transaction_id and the balance that results, and DeclinedResponseDto carries
 * a code and message when the host refuses.
 */
namespace Service.CreditHandler.UsConnect
{
    // JSON bodies of the UsConnect stored-value REST API; property names are the wire names.

    public class DeclinedResponseDto
    {
        public string code { get; set; }
        public string message { get; set; }
    }

    public class AccountDetailsDto
    {
        /// <summary>
        /// Written account_Id here but account_id in PurchaseResponseDto; matching these to the
        /// wire depends on the serializer's name handling.
        /// </summary>
        public string account_Id { get; set; }
        public decimal available_balance { get; set; }
        public decimal points_balance { get; set; }
        public decimal current_balance { get; set; }
        public bool active { get; set; }
    }

    /// <summary>
    /// Price, deposit and tax are per-item decimals beside an int quantity; how they combine into a
    /// total is left to the host.
    /// </summary>
    public class ItemDto
    {
        public string barcode { get; set; }
        public decimal price { get; set; }
        public decimal deposit { get; set; }
        public string description { get; set; }
        public decimal tax { get; set; }
        public int quantity { get; set; }
    }

    public class PurchaseDto
    {
        public string device_serial_number { get; set; }
        public string external_reference_id { get; set; }
        public string card_number { get; set; }
        public string account_info { get; set; }
        /// <summary>
        /// A null items array is serialized as is; nothing here requires at least one item.
        /// </summary>
        public ItemDto[] items { get; set; }
    }

    public class PurchaseResponseDto
    {
        public string transaction_id { get; set; }
        public string account_id { get; set; }
        public decimal new_available_balance { get; set; }
        public decimal new_points_balance { get; set; }
    }

    public class ReloadDto
    {
        public string card_number { get; set; }
        public string external_reference_id { get; set; }
        public decimal amount { get; set; }
        public string device_serial_number { get; set; }
        public string load_type { get; set; }
    }

    public class RedeemPromoCodeDto
    {
        public string promo_code { get; set; }
        public string card { get; set; }
        public string oan { get; set; }
    }

    public class RedeemPromoCodeResponseDto
    {
        public string redeemed_code { get; set; }
        public decimal redeemed_credit { get; set; }
        public decimal new_balance { get; set; }
        public string transaction_id { get; set; }
    }

    /// <summary>
    /// original_external_reference_id and original_transaction_type must name the request being
    /// undone; external_reference_id is the reversal's own reference.
    /// </summary>
    public class ReversalDto
    {
        public string external_reference_id { get; set; }
        public string original_external_reference_id { get; set; }
        public string original_transaction_type { get; set; }
        public string device_serial_number { get; set; }
    }

    public class ReversalResponseDto
    {
        public string transaction_id { get; set; }
        /// <summary>
        /// The net amount the reversal moved, reported beside the new available balance.
        /// </summary>
        public decimal net_transaction_amount { get; set; }
        public decimal new_available_balance { get; set; }
    }
}
