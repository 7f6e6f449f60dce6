using System;
using System.Collections.Generic;

namespace Service.Device
{
    public interface ISensorBoard : IDevice
    {
        event EventHandler DoorOpened;

        event EventHandler DoorClosed;

        /// <summary>
        /// Temperature per sensor number, each plus its offset; null where a sensor has no reading.
        /// </summary>
        Dictionary<int, decimal?> GetTemperatures(Dictionary<int, decimal?> offsets);
    }
}
