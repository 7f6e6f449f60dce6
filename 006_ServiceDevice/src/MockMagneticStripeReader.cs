/*
 * Defines CardData, the object every reader passes through CardRead, and a reader that needs no
 * hardware, which the factory returns when the device is disabled or fails. The mock raises
 * CardRead only when OnMagstripeScanned or ManualCreditPayment is called, and returns fixed
 * identity strings.
 */
using System;

namespace Service.Device
{
    /// <summary>
    /// Which fields are set depends on the read path: swipe paths fill track and key fields, and
    /// EMV reads add Aid, Application and EmvTags. String fields a path does not set stay null.
    /// </summary>
    public class CardData
    {
        public bool Contactless { get; set; }
        public string Track1 { get; set; }
        public string Track1Masked { get; set; }
        public string Track2 { get; set; }
        public string Track2Masked { get; set; }
        public string Track3 { get; set; }
        public string Track3Masked { get; set; }
        public string KeySerialNumber { get; set; }
        public string KeyTransmissionBlock { get; set; }
        public string Aid { get; set; }
        public string Application { get; set; }
        public string Brand { get; set; }
        /// <summary>
        /// Concatenation of tag hex, two-digit length hex and data hex for each allowed EMV tag.
        /// </summary>
        public string EmvTags { get; set; }
        public FallBackStatus Fallback { get; set; }
        public CardType CardType { get; set; }

        public CardData() { }
    }
    public class MockMagneticStripeReader : DeviceAbstract, IMagneticStripeReader
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public event EventHandler<CardData> CardRead;
        public event EventHandler<CardData> CardSwiped;
        public event EventHandler<CardReadErrorTypes> CardReadError;

        /// <summary>
        /// Raises CardRead with sample card data to simulate a card swipe
        /// </summary>
        public void OnMagstripeScanned()
        {
            // Fixed sample tracks with a time-based KeySerialNumber, so simulated swipes in
            // different seconds differ only in that field.
            this.CardRead?.Invoke(this, new CardData()
            {
                Track1 = "A2F1AB502976A52D86839D5AB7D1C87AD4CB264DABA2861B983A21A8373461010C957EA1F864269A658FB81A7994C78116C94102F05C2295",
                Track1Masked = "%B405501******1111^CHASE PAYMENTECH^1812***************?",
                Track2 = "47E29A1E0E8C23C2A79B0DFED599B7E9C19824476912B96D24ACC58A9CD937183E2EA7033B89075B",
                Track2Masked = ";405501******1111=1812****************?",
                Track3 = String.Empty,
                Track3Masked = String.Empty,
                KeySerialNumber = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString(),
            });
        }
        public string GetManufacturer()
        {
            return "Mock";
        }

        public string GetSerialNumber()
        {
            return "01234567890";
        }

        public string GetMfgSerialNumber()
        {
            return "00000000";
        }

        /// <summary>
        /// Like the hardware reader, raises the given data unchanged through CardRead.
        /// </summary>
        public void ManualCreditPayment(CardData cardData)
        {
            logger.Info($"Manual Credit Entry: {cardData}");
            this.CardRead?.Invoke(this, cardData);
        }
    }
}
