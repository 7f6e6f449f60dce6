using System;

namespace DataModel
{
    /// <summary>
    /// One bank note taken by the bill validator, until it is collected and posted.
    /// </summary>
    public class Bill
    {
        public int Id { get; set; }
        public int Denomination { get; set; }
        public DateTime AcceptedDate { get; set; }
        public DateTime? CollectionDate { get; set; }
        public DateTime? ProcessedDate { get; set; }
    }
}
