using System;

namespace DataModel
{
    /// <summary>
    /// A vending slot of the machine and the product it holds.
    /// </summary>
    public class PlanogramSlot
    {
        public int Id { get; set; }
        public int SlotNum { get; set; }
        public bool Active { get; set; }
        public int Par { get; set; }
        public string ProductCode { get; set; }
        public DateTime FillDate { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}
