using System;

namespace DataModel
{
    /// <summary>
    /// File content (image, video) keyed by its guid.
    /// </summary>
    public class DataFile
    {
        public string Id { get; set; }
        public byte[] Data { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastAccessed { get; set; }
    }
}
