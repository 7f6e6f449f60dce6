using System;

namespace DataModel
{
    /// <summary>
    /// Fingerprint template registered for a stored-value account, with the token it pays with.
    /// </summary>
    public class Fingerprint
    {
        public int Id { get; set; }
        public string AccountId { get; set; }
        public string FmdData { get; set; }
        public string TokenData { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastAccessed { get; set; }
    }
}
