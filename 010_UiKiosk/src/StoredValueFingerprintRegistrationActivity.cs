/*
 * Registration runs in two stages, joined by the enrolledFmd field. RegisterFingerprint picks the
 * first non-empty template from the enrollment and submits a RegisterToken transaction built from
 * infoTransaction. Only when StoredValueAccount.Submit reports success does Transaction_Success
 * store that template with the returned token and replace infoTransaction. Unregistering looks up
 * the account's stored fingerprint for its token, submits an UnregisterToken transaction with it,
 * and on success removes the record. SetInfoTransaction must run before either path. Failures
 * reach listeners as an empty string or as the transaction's result text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel;
using NLog;
using Service.CreditHandler;
using Service.Device;
using Service.Fingerprint;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Links fingerprints to the stored-value account in infoTransaction: the credit handler turns
    /// the account into a payment token (RegisterToken), and the fingerprint service stores the
    /// enrolled print with that token; unregistering removes both.
    /// </summary>
    public class StoredValueFingerprintRegistrationActivity : IStoredValueFingerprintRegistrationActivity
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ISessionService sessionService;
        private readonly ICreditHandlerService creditHandler;
        private readonly IFingerprintService fingerprintService;
        /// <summary>
        /// Template from the latest RegisterFingerprint call, held until the token comes back and
        /// Transaction_Success stores it.
        /// </summary>
        private string enrolledFmd;

        /// <summary>
        /// The account's transaction; after a registration it carries the new token.
        /// </summary>
        public TransactionData infoTransaction;

        public event EventHandler FingerprintRegistrationSuccess;
        public event EventHandler<string> FingerprintRegistrationFailure;
        public event EventHandler Completed;

        public bool IsFocused { get; private set; }
        public bool IsCompleted { get; set; } = true;
        public bool HasTimer => true;

        public StoredValueFingerprintRegistrationActivity(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandler, IFingerprintService fingerprintService)
        {
            this.sessionService = sessionService;
            this.creditHandler = creditHandler;
            this.fingerprintService = fingerprintService;
        }

        public void Focus()
        {
            IsFocused = true;
            IsCompleted = false;
        }

        public void Unfocus()
        {
            IsFocused = false;
        }

        public void Complete()
        {
            IsCompleted = true;
        }

        public void SetInfoTransaction(TransactionData transaction)
        {
            // Sets the account that every later register or unregister call builds on.
            infoTransaction = transaction;
        }

        public void RegisterFingerprint(List<FingerprintData> enrollment, string zip)
        {
            sessionService.ActivityDetected(this, "StoredValueFingerprintRegistrationActivity - Register");
            // Takes the first entry whose Fmd is non-empty. An empty Fmd followed by a filled one
            // picks the second. A null list, an empty list, or all-empty entries leave it null.
            enrolledFmd = enrollment?.Select(x => x.Fmd).FirstOrDefault(x => !string.IsNullOrEmpty(x));
            // When no account is loaded or no usable template exists, failure is reported with an
            // empty reason before anything is submitted.
            if (infoTransaction?.StoredValueInfo == null || enrolledFmd == null)
            {
                FingerprintRegistrationFailure?.Invoke(this, string.Empty);
                return;
            }

            var transaction = NewTransaction(TransactionType.RegisterToken);
            // A non-empty zip is added as the billingPostalCode attribute of the new transaction's
            // account info; a null or empty zip adds nothing.
            if (!string.IsNullOrEmpty(zip))
            {
                transaction.StoredValueInfo.Attributes["billingPostalCode"] = zip;
            }
            Submit(transaction);
        }

        public void UnregisterFingerprint()
        {
            sessionService.ActivityDetected(this, "StoredValueFingerprintRegistrationActivity - Unregister");
            // Both links are null-checked, so a missing account gives a null id here instead of
            // throwing.
            string accountId = infoTransaction?.StoredValueInfo?.AccountId;
            var fingerprint = fingerprintService.GetAccountFingerprint(accountId);
            // No stored fingerprint means no token to revoke. The call fails with an empty reason
            // without contacting the credit handler.
            if (fingerprint == null)
            {
                FingerprintRegistrationFailure?.Invoke(this, string.Empty);
                return;
            }

            var transaction = NewTransaction(TransactionType.UnregisterToken);
            // The token saved at registration tells the credit handler which token to remove.
            transaction.Token = fingerprint.TokenData;
            Submit(transaction);
        }

        /// <summary>
        /// Shared builder: both paths get the given type, infoTransaction's method and its account,
        /// so they submit for the same account. infoTransaction must be set.
        /// </summary>
        private TransactionData NewTransaction(TransactionType type)
        {
            var transaction = new TransactionData
            {
                TransactionType = type,
                TransactionMethod = infoTransaction.TransactionMethod,
                TransactionDate = DateTime.Now
            };
            StoredValueAccount.CopyAccount(transaction, infoTransaction);
            return transaction;
        }

        private void Submit(TransactionData transaction)
        {
            // Success goes to Transaction_Success for the fingerprint-store step; failure passes
            // the transaction's TransactionResult text to listeners.
            StoredValueAccount.Submit(creditHandler, transaction, Transaction_Success, t => FingerprintRegistrationFailure?.Invoke(this, t.TransactionResult));
        }

        private void Transaction_Success(TransactionData transaction)
        {
            string accountId = transaction.StoredValueInfo.AccountId;
            // The type set by NewTransaction picks the branch: RegisterToken stores the print, and
            // any other type is handled as an unregister.
            if (transaction.TransactionType == TransactionType.RegisterToken)
            {
                fingerprintService.RegisterFingerprint(accountId, enrolledFmd, transaction.Token);
                // The successful transaction, now carrying the token, becomes the account later
                // calls build on.
                infoTransaction = transaction;
            }
            else
            {
                fingerprintService.UnregisterFingerprint(accountId);
            }
            // Raised in both branches, after the fingerprint service step.
            FingerprintRegistrationSuccess?.Invoke(this, EventArgs.Empty);
        }
    }
}
