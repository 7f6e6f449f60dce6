using System.Collections.Generic;

namespace Service.TemperatureMonitor
{
    /// <summary>
    /// One sensor zone (TempMonitor.{Id}.* settings). Max above 0 means the zone is watched.
    /// </summary>
    public class TemperatureMonitor
    {
        public int Id { get; set; }
        public decimal Max { get; set; }
        public decimal Offset { get; set; }
        /// <summary>Minutes a zone may stay above Max before its products are locked.</summary>
        public int Shutdown { get; set; }
        public bool Locked { get; set; }
        public IEnumerable<string> AreaNames { get; set; }
    }
}
