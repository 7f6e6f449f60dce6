using System;
using System.Collections.Generic;
using Service.CreditHandler;
using Service.Device;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Session step that stores or removes the fingerprints of a stored-value account.
    /// </summary>
    public interface IStoredValueFingerprintRegistrationActivity : ISessionActivity
    {
        event EventHandler FingerprintRegistrationSuccess;
        event EventHandler<string> FingerprintRegistrationFailure;
        void SetInfoTransaction(TransactionData transaction);
        void RegisterFingerprint(List<FingerprintData> enrollment, string zip);
        void UnregisterFingerprint();
    }
}
