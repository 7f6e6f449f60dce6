// The reader vendor's matcher (DigitalPersona) is not available here, so matching is a plain
// comparison: a scan matches a stored fingerprint when its serialized template (FMD) is the
// same text as the stored FmdData.
using System;
using System.Linq;
using DataModel.Repositories;
using Service.Configuration;

namespace Service.Fingerprint
{
    /// <summary>
    /// Looks up the fingerprints registered to stored-value accounts.
    /// </summary>
    public class FingerprintService : IFingerprintService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private IEquipmentRepository repository;
        private IConfigurationService configurationService;

        public event EventHandler ServiceStarted;

        /// <summary>
        /// A registered fingerprint: its record id and the payment token it stands for.
        /// </summary>
        public class FingerprintHash
        {
            public int Id { get; set; }
            public string TokenData { get; set; }
        }

        public FingerprintService(IEquipmentRepository repository, IConfigurationService configurationService)
        {
            this.repository = repository;
            this.configurationService = configurationService;
        }

        public void Start()
        {
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        public FingerprintHash IdentifyFingerprint(string fmd)
        {
            if (string.IsNullOrEmpty(fmd))
            {
                return null;
            }

            var match = repository.GetFingerprints()?.FirstOrDefault(x => x.FmdData == fmd);
            logger.Info($"FingerprintService - IdentifyFingerprint - {(match == null ? "no match" : "matched fingerprint " + match.Id)}");
            return ToHash(match);
        }

        public FingerprintHash GetAccountFingerprint(string accountId)
        {
            return ToHash(repository.GetAccountFingerprint(accountId));
        }

        public void RegisterFingerprint(string accountId, string fmd, string tokenData)
        {
            repository.UpsertFingerprint(new DataModel.Fingerprint { AccountId = accountId, FmdData = fmd, TokenData = tokenData });
        }

        public void UnregisterFingerprint(string accountId)
        {
            repository.RemoveAccountFingerprint(accountId);
        }

        private static FingerprintHash ToHash(DataModel.Fingerprint fingerprint)
        {
            return fingerprint == null ? null : new FingerprintHash { Id = fingerprint.Id, TokenData = fingerprint.TokenData };
        }
    }
}
