using System;
using System.Collections.Generic;

namespace Service.TemperatureMonitor
{
    /// <summary>
    /// Watches the sensor board's five zones and locks a zone's products while it stays too warm.
    /// </summary>
    public interface ITemperatureMonitorService
    {
        event EventHandler ServiceStarted;

        /// <summary>
        /// Raised when a zone has stayed above its max for its shutdown time and its products are locked.
        /// </summary>
        event EventHandler<TemperatureMonitor> TemperatureLockout;

        IEnumerable<TemperatureMonitor> TemperatureMonitors { get; }

        void Start();

        /// <summary>
        /// Readings per zone 1..5 in °F with each zone's offset applied; null where a zone has none.
        /// </summary>
        Dictionary<int, decimal?> GetTemperatures();

        /// <summary>
        /// Unlocks the zone's products after the operator has dealt with it.
        /// </summary>
        void ResetTempSensorLock(int id);
    }
}
