/*
 * Watches five configured temperature zones on a background loop and locks a zone's products in
 * the repository once the zone has stayed above its maximum for its shutdown minutes. The
 * constructor reads each zone's settings. Start restores the lock flags from the repository and
 * launches the loop. Once a second the loop reads the sensor board through GetTemperatures, runs
 * the over-max timing in CheckTemperatures and logs readings at the log interval. Timing state is
 * kept in overMaxSince and CountDownForLockout, both indexed by zone Id 1 to 5.
 * ResetTempSensorLock clears that state, and StartCheckLockout writes the current locks back.
 */
using DataModel.Repositories;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Service.TemperatureMonitor
{
    public class TemperatureMonitorService : ITemperatureMonitorService
    {
        private const string SERVICE_NAME = "Temperature Monitor Service";
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The loop waits this long on the cancellation handle between checks, so a countdown moves
        /// in steps of about one second.
        /// </summary>
        private static readonly TimeSpan checkInterval = TimeSpan.FromSeconds(1);

        private readonly IDeviceService deviceService;
        private readonly IConfigurationService configurationService;
        private readonly IEquipmentRepository repository;
        /// <summary>
        /// Holds zones 1 to 5 in Id order. It is built once in the constructor, so setting edits
        /// made later are not seen.
        /// </summary>
        private readonly List<TemperatureMonitor> temperatureMonitors = new List<TemperatureMonitor>();
        // When each zone (by Id) went above its Max; null while it is not.
        private readonly DateTime?[] overMaxSince = new DateTime?[6];
        /// <summary>
        /// Created by Start just before the loop is launched; the loop reads it on every pass.
        /// </summary>
        private CancellationTokenSource cts;
        // Each zone's areas, max, offset and shutdown settings, zone 1 first.
        private static readonly string[][] zoneSettings =
        {
            new[] { SettingNames.TEMPMONITOR_1_AREAS, SettingNames.TEMPMONITOR_1_MAX, SettingNames.TEMPMONITOR_1_OFFSET, SettingNames.TEMPMONITOR_1_SHUTDOWN },
            new[] { SettingNames.TEMPMONITOR_2_AREAS, SettingNames.TEMPMONITOR_2_MAX, SettingNames.TEMPMONITOR_2_OFFSET, SettingNames.TEMPMONITOR_2_SHUTDOWN },
            new[] { SettingNames.TEMPMONITOR_3_AREAS, SettingNames.TEMPMONITOR_3_MAX, SettingNames.TEMPMONITOR_3_OFFSET, SettingNames.TEMPMONITOR_3_SHUTDOWN },
            new[] { SettingNames.TEMPMONITOR_4_AREAS, SettingNames.TEMPMONITOR_4_MAX, SettingNames.TEMPMONITOR_4_OFFSET, SettingNames.TEMPMONITOR_4_SHUTDOWN },
            new[] { SettingNames.TEMPMONITOR_5_AREAS, SettingNames.TEMPMONITOR_5_MAX, SettingNames.TEMPMONITOR_5_OFFSET, SettingNames.TEMPMONITOR_5_SHUTDOWN },
        };

        public TemperatureMonitorService(IDeviceService deviceService, IConfigurationService configurationService, IEquipmentRepository repository)
        {
            this.deviceService = deviceService;
            this.configurationService = configurationService;
            this.repository = repository;
            for (int id = 1; id <= 5; id++)
            {
                string[] settings = zoneSettings[id - 1];
                // The areas setting is comma-separated: "A, ,B" gives A and B, and a missing
                // setting gives an empty list. Max, Offset and Shutdown fall back to 0, and a Max
                // of 0 leaves the zone unwatched.
                temperatureMonitors.Add(new TemperatureMonitor
                {
                    Id = id,
                    AreaNames = (configurationService.GetValue(settings[0]) ?? string.Empty).Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList(),
                    Max = configurationService.GetValue(settings[1], 0M),
                    Offset = configurationService.GetValue(settings[2], 0M),
                    Shutdown = configurationService.GetValue(settings[3], 0)
                });
            }
        }

        public event EventHandler ServiceStarted;
        public event EventHandler<TemperatureMonitor> TemperatureLockout;

        public IEnumerable<TemperatureMonitor> TemperatureMonitors => temperatureMonitors;

        /// <summary>
        /// Time left, by zone Id, before a zone above its Max is locked; null where none runs.
        /// </summary>
        public TimeSpan?[] CountDownForLockout { get; } = new TimeSpan?[6];

        /// <summary>
        /// Set by the operator menu while its temperature screen is shown.
        /// </summary>
        public bool IsOperatorMenuOpen { get; set; }

        public void Start()
        {
            logger.Info(SERVICE_NAME + " - Starting Service");
            // A lock stays in the products across a restart.
            foreach (var monitor in temperatureMonitors.Where(x => x.Max > 0))
            {
                // Only zones with Max above 0 are checked here; the rest keep Locked false, and
                // the loop never locks them.
                monitor.Locked = repository.IsTempProbeLocked(monitor.AreaNames.ToList());
            }
            cts = new CancellationTokenSource();
            // The log interval is read once, in minutes, with a default of 15; 0 or less turns off
            // the periodic reading log. LongRunning gives the blocking loop its own thread.
            Task.Factory.StartNew(() => Monitor(TimeSpan.FromMinutes(configurationService.GetValue(SettingNames.TEMPERATURELOGINTERVAL, 15))), cts.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            // Raised as soon as the loop is queued, not after its first check.
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        public Dictionary<int, decimal?> GetTemperatures()
        {
            var sensorBoard = deviceService.GetDevice<ISensorBoard>();
            // The board is given every zone's offset keyed by Id, whether the zone is watched or
            // not.
            var offsets = temperatureMonitors.ToDictionary(x => x.Id, x => (decimal?)x.Offset);
            // Without a sensor board every zone reads null, so CheckTemperatures finds no zone
            // above its max and clears every running countdown.
            return sensorBoard?.GetTemperatures(offsets) ?? temperatureMonitors.ToDictionary(x => x.Id, x => (decimal?)null);
        }

        public void ResetTempSensorLock(int id)
        {
            // An unknown id does nothing. For a known zone the products are unlocked first and the
            // timing state is then cleared, so a zone that is still warm starts a full new
            // shutdown period on the next check.
            var monitor = temperatureMonitors.FirstOrDefault(x => x.Id == id);
            if (monitor != null)
            {
                repository.SetTempLockByAreas(monitor.AreaNames.ToList(), false);
                monitor.Locked = false;
                overMaxSince[id] = null;
                CountDownForLockout[id] = null;
                logger.Info($"{SERVICE_NAME} - Zone {id} unlocked ({string.Join(", ", monitor.AreaNames)})");
            }
        }

        /// <summary>
        /// Locks again the products of the locked zones (a product sync writes them unlocked).
        /// </summary>
        public void StartCheckLockout()
        {
            // Only touches the repository; zone flags and timers stay as they are.
            foreach (var monitor in temperatureMonitors.Where(x => x.Locked))
            {
                repository.SetTempLockByAreas(monitor.AreaNames.ToList(), true);
            }
        }

        private void Monitor(TimeSpan logInterval)
        {
            // MinValue makes the first pass log at once.
            DateTime lastLog = DateTime.MinValue;
            while (!cts.IsCancellationRequested)
            {
                try
                {
                    var temperatures = CheckTemperatures();
                    if (logInterval > TimeSpan.Zero && DateTime.Now - lastLog >= logInterval)
                    {
                        logger.Info($"{SERVICE_NAME} - Temperatures: " + string.Join(", ", temperatures.Select(x => $"{x.Key}: {x.Value?.ToString() ?? "-"}")));
                        lastLog = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    // A failed check is logged and the loop continues after the usual wait, so one
                    // bad read does not stop monitoring.
                    logger.Error(ex, SERVICE_NAME + " - An unhandled exception has occurred");
                }
                // Waits on the token's handle rather than sleeping, so a cancel would end the wait
                // early.
                cts.Token.WaitHandle.WaitOne(checkInterval);
            }
        }

        private Dictionary<int, decimal?> CheckTemperatures()
        {
            var temperatures = GetTemperatures();
            // Locked zones are skipped until ResetTempSensorLock clears them, so each lock raises
            // TemperatureLockout only once.
            foreach (var monitor in temperatureMonitors.Where(x => x.Max > 0 && !x.Locked))
            {
                temperatures.TryGetValue(monitor.Id, out decimal? reading);
                // A null reading does not count as above Max, so a zone with no reading has its
                // timer reset.
                if (reading > monitor.Max)
                {
                    // The stamp comes from the first warm reading; later warm readings keep it.
                    overMaxSince[monitor.Id] ??= DateTime.Now;
                    // Example: warm for 3 min 20 s with Shutdown 5 leaves 1 min 40 s. With
                    // Shutdown 0 the zone locks on its first warm reading.
                    var left = overMaxSince[monitor.Id].Value.AddMinutes(monitor.Shutdown) - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                    {
                        // The repository lock is written before the flag is set and the event is
                        // raised, so handlers run after the products are locked. overMaxSince
                        // keeps its stamp until ResetTempSensorLock clears it.
                        repository.SetTempLockByAreas(monitor.AreaNames.ToList(), true);
                        monitor.Locked = true;
                        CountDownForLockout[monitor.Id] = null;
                        logger.Warn($"{SERVICE_NAME} - Zone {monitor.Id} at {reading}°F above {monitor.Max}°F for {monitor.Shutdown} min: locked {string.Join(", ", monitor.AreaNames)}");
                        TemperatureLockout?.Invoke(this, monitor);
                    }
                    else
                    {
                        // Rounded up to whole seconds: 99.2 s left is shown as 100 s.
                        CountDownForLockout[monitor.Id] = TimeSpan.FromSeconds(Math.Ceiling(left.TotalSeconds));
                    }
                }
                else
                {
                    overMaxSince[monitor.Id] = null;
                    CountDownForLockout[monitor.Id] = null;
                }
            }
            return temperatures;
        }
    }
}
