/*
 * Declares the session activity for non-cash checkout. Card, barcode and fingerprint input arrives
 * through handler methods whose (sender, data) parameters match the EventHandler shape. Failure,
 * success, vending status and card-read errors come back as events, and the login, room-charge and
 * reservation paths take TransactionData directly.
 */
using System;
using Service.CreditHandler;
using Service.Device;
using Service.Session;

namespace Ui.Kiosk
{
    public interface ICheckoutActivity : ISessionActivity
    {   
        event EventHandler<TransactionData> CheckoutFailed;
        event EventHandler<TransactionData> CheckoutSuccess;
        event EventHandler<CheckoutVendStatus> CheckoutVending;
        event EventHandler<CardReadErrorTypes> CardReadError;
        TransactionData Transaction { get; }
        void Checkout();
        void MagneticStripeReader_MagstripeScanned(object sender, CardData cardData);
        void BarcodeScanner_BarcodeScanned(object sender, string barcode);
        void FingerPrintScanner_FingerPrintScanned(object sender, FingerprintData fingerprintData);
        void SetOffline();
        void SetTransactionTimedOut();
        void CheckOutWithLogin(TransactionData accountInfo);
        void CheckReservation(TransactionData transaction);
        void CheckOutWithRoomCharge(TransactionData accountInfo);
    }
}
