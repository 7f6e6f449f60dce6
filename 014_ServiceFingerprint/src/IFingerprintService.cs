using System;

namespace Service.Fingerprint
{
    public interface IFingerprintService
    {
        event EventHandler ServiceStarted;

        void Start();

        /// <summary>
        /// The stored fingerprint that matches the scanned template (FingerprintData.Fmd), or null.
        /// </summary>
        FingerprintService.FingerprintHash IdentifyFingerprint(string fmd);

        FingerprintService.FingerprintHash GetAccountFingerprint(string accountId);

        /// <summary>
        /// Stores the enrolled template for the account with the payment token it stands for.
        /// </summary>
        void RegisterFingerprint(string accountId, string fmd, string tokenData);

        void UnregisterFingerprint(string accountId);
    }
}
