using System;
using System.Collections.Generic;

namespace Service.Device
{
    /// <summary>
    /// Used when no sensor board is configured or it fails to start: its five sensors have no
    /// reading.
    /// </summary>
    public class MockSensorBoard : DeviceAbstract, ISensorBoard
    {
        public event EventHandler DoorOpened;

        public event EventHandler DoorClosed;

        public Dictionary<int, decimal?> GetTemperatures(Dictionary<int, decimal?> offsets)
        {
            return new Dictionary<int, decimal?>() { { 1, null }, { 2, null }, { 3, null }, { 4, null }, { 5, null } };
        }
    }
}
