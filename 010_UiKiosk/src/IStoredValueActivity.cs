/*
 * Declares the stored-value session step that screens and device handlers drive. Lookups,
 * registrations and account requests start through the methods, and their outcomes come back
 * through the events rather than as return values.
 */
using System;
using Service.CreditHandler;
using Service.Device;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Session step for stored-value accounts: lookups by card, barcode, fingerprint or terminal,
    /// and the account requests. Results come back through the success and failure events.
    /// </summary>
    public interface IStoredValueActivity : ISessionActivity
    {
        TransactionData Transaction { get; }
        event EventHandler<string> InvalidBarcode;
        /// <summary>
        /// MainViewModel shows the account screen on GetInfoSuccess and a failure or registration
        /// screen on GetInfoFailure, unless an account request screen is already open.
        /// </summary>
        event EventHandler<TransactionData> GetInfoSuccess;
        event EventHandler<TransactionData> GetInfoFailure;
        event EventHandler<TransactionData> RegistrationSuccess;
        /// <summary>
        /// MainViewModel handles RegistrationFailure the same way as GetInfoFailure.
        /// </summary>
        event EventHandler<TransactionData> RegistrationFailure;
        void NayaxTerminal_StartSession();
        void SetOffline();
        void GetInfo(bool reload = false);
        /// <summary>
        /// These handlers take a sender first, so they match EventHandler&lt;T&gt; and can be
        /// attached directly to a device's event.
        /// </summary>
        void MagneticStripeReader_MagstripeScanned(object sender, CardData cardData);
        void FingerPrintScanner_FingerPrintScanned(object sender, FingerprintData fingerprintData);
        void BarcodeScanner_BarcodeScanned(object sender, string barcode);
        void Register(AccountInfo newRegistrant, bool register);
        void UpdateInfo(TransactionData transaction);
        void CreditSaleELBENEX(TransactionData transaction);
        void AccountSearch(AccountInfo searchRegistrant, bool Login);
        void RecoverPin(AccountInfo accountInfo);
        void AddingCardToAccount(TransactionData transaction);
        void SetTransaction(TransactionData transaction);
        void RegisterMoreCard(TransactionData transaction);
    }
}
