/*
 * Client methods for a card-payment SOAP service. Every call takes the username, password and
 * device serial number first and the attributes string last. Card data goes either as a plain
 * string or as encrypted hex with ksnHex, a length and a reader type, and amounts and transaction
 * ids travel as longs.
 */
namespace Service.CreditHandler.EPortConnect {
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// WCF client of the ePort Connect service: each operation wraps its request message and
    /// returns the reply's result.
    /// </summary>
    public partial class ec2PortTypeClient : ClientBase<ec2PortType> {

        /// <summary>
        /// The binding and address are used as given and no endpoint is read from a config file, so
        /// the endpoint is chosen wherever the client is built.
        /// </summary>
        public ec2PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        public EC2ProcessUpdatesResponse processUpdates(string username, string password, string serialNumber, int updateStatus, int protocolVersion, string appType, string appVersion, string attributes) {
            return Channel.processUpdates(new processUpdatesRequest(username, password, serialNumber, updateStatus, protocolVersion, appType, appVersion, attributes)).@return;
        }

        public EC2CardInfo getCardInfoEncrypted(string username, string password, string serialNumber, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string entryType, string attributes) {
            return Channel.getCardInfoEncrypted(new getCardInfoEncryptedRequest(username, password, serialNumber, cardReaderType, decryptedCardDataLen, encryptedCardDataHex, ksnHex, entryType, attributes)).@return;
        }

        public EC2CardInfo getCardInfoPlain(string username, string password, string serialNumber, string cardData, string entryType, string attributes) {
            return Channel.getCardInfoPlain(new getCardInfoPlainRequest(username, password, serialNumber, cardData, entryType, attributes)).@return;
        }

        /// <summary>
        /// tranId and amount are sent as the given longs; nothing here converts units or checks
        /// ranges.
        /// </summary>
        public EC2AuthResponse chargeEncrypted(string username, string password, string serialNumber, long tranId, long amount, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string entryType, string tranResult, string tranDetails, string attributes) {
            return Channel.chargeEncrypted(new chargeEncryptedRequest(username, password, serialNumber, tranId, amount, cardReaderType, decryptedCardDataLen, encryptedCardDataHex, ksnHex, entryType, tranResult, tranDetails, attributes)).@return;
        }

        /// <summary>
        /// The plain variant sends the card data as one string, where the encrypted variant sends
        /// hex data, its decrypted length, the reader type and ksnHex; the other arguments are the
        /// same.
        /// </summary>
        public EC2AuthResponse chargePlain(string username, string password, string serialNumber, long tranId, long amount, string cardData, string entryType, string tranResult, string tranDetails, string attributes) {
            return Channel.chargePlain(new chargePlainRequest(username, password, serialNumber, tranId, amount, cardData, entryType, tranResult, tranDetails, attributes)).@return;
        }

        /// <summary>
        /// replenishCardId and replenishConsumerId travel as longs beside the encrypted card
        /// fields, and the result type is shared with replenishCash.
        /// </summary>
        public EC2ReplenishResponse replenishEncrypted(string username, string password, string serialNumber, long tranId, long amount, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string entryType, long replenishCardId, long replenishConsumerId, string attributes) {
            return Channel.replenishEncrypted(new replenishEncryptedRequest(username, password, serialNumber, tranId, amount, cardReaderType, decryptedCardDataLen, encryptedCardDataHex, ksnHex, entryType, replenishCardId, replenishConsumerId, attributes)).@return;
        }

        /// <summary>
        /// The cash variant sends no card data at all, only the amount and the two replenish ids.
        /// </summary>
        public EC2ReplenishResponse replenishCash(string username, string password, string serialNumber, long tranId, long amount, long replenishCardId, long replenishConsumerId, string attributes) {
            return Channel.replenishCash(new replenishCashRequest(username, password, serialNumber, tranId, amount, replenishCardId, replenishConsumerId, attributes)).@return;
        }

        /// <summary>
        /// batch returns the base EC2Response, not an auth reply, as untokenize does.
        /// </summary>
        public EC2Response batch(string username, string password, string serialNumber, long tranId, long amount, string tranResult, string tranDetails, string attributes) {
            return Channel.batch(new batchRequest(username, password, serialNumber, tranId, amount, tranResult, tranDetails, attributes)).@return;
        }

        /// <summary>
        /// Tokenizing adds the billing postal code and address to the encrypted card fields and
        /// takes no amount.
        /// </summary>
        public EC2TokenResponse tokenizeEncrypted(string username, string password, string serialNumber, long tranId, int cardReaderType, int decryptedCardDataLen, string encryptedCardDataHex, string ksnHex, string billingPostalCode, string billingAddress, string attributes) {
            return Channel.tokenizeEncrypted(new tokenizeEncryptedRequest(username, password, serialNumber, tranId, cardReaderType, decryptedCardDataLen, encryptedCardDataHex, ksnHex, billingPostalCode, billingAddress, attributes)).@return;
        }

        /// <summary>
        /// untokenize names the card by cardId and tokenHex, not by card data.
        /// </summary>
        public EC2Response untokenize(string username, string password, string serialNumber, long cardId, string tokenHex, string attributes) {
            return Channel.untokenize(new untokenizeRequest(username, password, serialNumber, cardId, tokenHex, attributes)).@return;
        }
    }
}
