/*
 * Entity classes for a time-bound screen layout: a Displayogram holds its days, times and default
 * flag, and owns DisplayogramSelection rows that each place a product code at a row and position.
 */
using System.Collections.Generic;

namespace DataModel
{
    /// <summary>
    /// Screen layout of products for the given days and hours.
    /// </summary>
    public class Displayogram
    {
        public int Id { get; set; }
        public string Days { get; set; }
        public bool Default { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        /// <summary>
        /// Virtual so EF6 can load a layout's selections lazily through a proxy; each selection
        /// points back to its layout by DisplayogramId.
        /// </summary>
        public virtual List<DisplayogramSelection> Selections { get; set; }
    }

    public class DisplayogramSelection
    {
        public int Id { get; set; }
        public int DisplayogramId { get; set; }
        public string AlternateName { get; set; }
        public int Position { get; set; }
        public string ProductCode { get; set; }
        public int Row { get; set; }
    }
}
