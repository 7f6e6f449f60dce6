/*
 * Describes one product image by product code, MIME type and a linked DataFile, with the time it
 * was last updated.
 */
using System;

namespace DataModel
{
    public class ProductImage
    {
        public int Id { get; set; }
        public string ProductCode { get; set; }
        public string MimeType { get; set; }
        public string DataFileId { get; set; }
        public DataFile DataFile { get; set; }
        public string ImageType { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}
