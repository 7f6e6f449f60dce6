/*
 * A card reader that reports each read as CardData, or a failed read as a CardReadErrorTypes
 * value.
 */
using System;

namespace Service.Device
{
    public interface IMagneticStripeReader : IDevice
    {
        event EventHandler<CardData> CardRead;

        event EventHandler<CardReadErrorTypes> CardReadError;

        string GetManufacturer();

        string GetSerialNumber();

        string GetMfgSerialNumber();

        void ManualCreditPayment(CardData cardData);
    }
}
