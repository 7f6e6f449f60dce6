/*
 * Holds a status reply: raw Response text plus machine and cashless status, door state, credit,
 * motion sensor, pending cashless selection, temperature text, health, forced programming mode and
 * whether events are ready.
 */
using System;

namespace Service.Device
{
    public class StatusResult : IUcbResponse
    {
        public string Response { get; set; }
        public UcbMachineStatus Status { get; set; }
        public Boolean DoorOpen { get; set; }
        public Decimal Credit { get; set; }
        public MotionSensorStatus MotionSensorStatus { get; set; }
        public UcbMachineStatus CashlessStatus { get; set; }
        public string CashlessPendingSelection { get; set; }
        public String Temperature { get; set; }
        public HealthStatus HealthStatus { get; set; }
        public bool HotForcedProgrammingMode { get; set; }
        public bool EventsReady { get; set; }
    }
}
