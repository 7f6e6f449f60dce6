using System;

namespace Service.Device.Helpers
{
    /// <summary>
    /// A command SerialCommandRunner runs again whenever Interval has passed since LastRun.
    /// </summary>
    public class RunnerCommand
    {
        public iSerialCommand SerialCommand { get; set; }

        public TimeSpan Interval { get; set; }

        public DateTime LastRun { get; set; }
    }
}
