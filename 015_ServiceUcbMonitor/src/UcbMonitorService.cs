/*
 * Talks to the control board obtained from the device service. Key presses and vends are submitted
 * as one-off commands, and a read command registered with the board's runner keeps Display
 * current. Start must run once the devices are available: it looks the board up once, registers
 * the read to run every second and hooks its completion. Read_CommandComplete compares each
 * successful response with Display and raises DisplayChanged only when the text differs.
 */
using System;
using Service.Configuration;
using Service.Device;
using Service.Device.Helpers;

namespace Service.UcbMonitor
{
    /// <summary>
    /// Drives the universal control board (IUcb) of the device service: vends and key presses go
    /// to it as commands, and a recurring "read?" keeps Display in step with the machine's display.
    /// </summary>
    public class UcbMonitorService : IUcbMonitorService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetLogger("ucbLog");
        private static readonly TimeSpan DisplayReadInterval = TimeSpan.FromSeconds(1);

        private IDeviceService deviceService;
        private IConfigurationService configurationService;
        private IUcb ucb;
        /// <summary>
        /// The single read command instance; its result is read back on every completion.
        /// </summary>
        private Read read;

        public event EventHandler ServiceStarted;

        public event EventHandler<string> DisplayChanged;

        public string Display { get; private set; } = string.Empty;

        public UcbMonitorService(IDeviceService deviceService, IConfigurationService configurationService)
        {
            this.deviceService = deviceService;
            this.configurationService = configurationService;
        }

        /// <summary>
        /// The devices are added and started before this runs (see the IoC container).
        /// </summary>
        public void Start()
        {
            try
            {
                ucb = deviceService.GetDevice<IUcb>();
                read = new Read();
                read.CommandComplete += Read_CommandComplete;
                // When there is no board the read is not registered, so Display stays empty and
                // DisplayChanged never fires.
                ucb?.AddRunnerCommand("Read", new RunnerCommand { SerialCommand = read, Interval = DisplayReadInterval, LastRun = DateTime.MinValue });
            }
            catch (Exception ex)
            {
                logger.Error(ex, "UcbMonitorService - unable to start reading the machine's display");
            }
            // Raised even when the board lookup or the registration failed.
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        public void Key(string key)
        {
            // Key and Sell each pass their argument to the command as the single item of an object
            // array.
            Submit(new Key(new object[] { key }));
        }

        public void Sell(int slotNum)
        {
            logger.Info($"UcbMonitorService - Sell slot {slotNum}");
            Submit(new Sell(new object[] { slotNum }));
        }

        private void Submit(iSerialCommand command)
        {
            // Falls back to a fresh lookup when Start found no board. If there is still none, the
            // call on null throws and is logged like any other submit failure.
            try
            {
                (ucb ?? deviceService.GetDevice<IUcb>()).SubmitCommand(command);
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"UcbMonitorService - {command.GetType().Name} command failed");
            }
        }

        private void Read_CommandComplete(object sender, bool success)
        {
            var text = read.result?.Response;
            // Failed reads, null responses and unchanged text raise nothing, so subscribers see
            // each new display text once.
            if (success && text != null && text != Display)
            {
                Display = text;
                DisplayChanged?.Invoke(this, text);
            }
        }
    }
}
