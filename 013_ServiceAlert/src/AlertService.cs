using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DataModel;
using DataModel.Repositories;
using Service.CreditHandler;
using Service.Device;
using Service.Session;
using Service.TemperatureMonitor;

namespace Service.Alert
{
    /// <summary>
    /// Turns the kiosk's alerts (session, credit handler failures, devices, temperature lockouts)
    /// into EQUIPMENTALERT messages for the back office.
    /// </summary>
    public class AlertService : IAlertService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly TimeSpan lockoutCheckInterval = TimeSpan.FromSeconds(10);

        private IDeviceService deviceService;
        private ITemperatureMonitorService temperatureMonitorService;
        private ISessionService sessionService;
        private ICreditHandlerService creditHandlerService;
        private IEquipmentRepository repository;
        private HashSet<int> lockedZones = new HashSet<int>();
        private Timer lockoutTimer;

        public event EventHandler ServiceStarted;

        /// <summary>
        /// Subscribes here, before the devices are added, so the device factories' alerts are kept.
        /// </summary>
        public AlertService(IDeviceService deviceService, ITemperatureMonitorService temperatureMonitorService, ISessionService sessionService, ICreditHandlerService creditHandlerService, IEquipmentRepository repository)
        {
            this.deviceService = deviceService;
            this.temperatureMonitorService = temperatureMonitorService;
            this.sessionService = sessionService;
            this.creditHandlerService = creditHandlerService;
            this.repository = repository;

            sessionService.SessionActivityAlert += (s, e) => CreateNewAlert(e.Subject, e.Body);
            deviceService.DeviceAlert += (s, e) => CreateNewAlert(e.AlertName, e.Metadata);
            creditHandlerService.ClientFailure += (s, e) => CreateNewAlert("ClientFailure", e);
            creditHandlerService.TransactionFailure += (s, e) => CreateNewAlert("TransactionFailure", e);
            creditHandlerService.TransactionReversed += (s, e) => CreateNewAlert("TransactionReversed", e);
            creditHandlerService.PendingOfflineTransactions += (s, e) => CreateNewAlert("PendingOfflineTransactions", e);
            creditHandlerService.AuthorizationFailure += (s, e) => CreateNewAlert("AuthorizationFailure", e);
        }

        /// <summary>
        /// The temperature monitor raises no event when it locks a zone, so its zones are watched.
        /// </summary>
        public void Start()
        {
            lockedZones = temperatureMonitorService.TemperatureMonitors.Where(x => x.Locked).Select(x => x.Id).ToHashSet();
            lockoutTimer = new Timer(_ => CheckLockouts(), null, lockoutCheckInterval, lockoutCheckInterval);
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        public void CreateNewAlert(string subject, string body)
        {
            try
            {
                logger.Warn($"Alert: {subject} {body}");
                repository.AddMessage(MessageTypes.EQUIPMENTALERT, string.Empty, subject, body ?? string.Empty);
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"AlertService - unable to queue the alert {subject}");
            }
        }

        private void CheckLockouts()
        {
            foreach (var monitor in temperatureMonitorService.TemperatureMonitors)
            {
                if (monitor.Locked && lockedZones.Add(monitor.Id))
                {
                    CreateNewAlert("TemperatureLockout", $"Zone {monitor.Id} above {monitor.Max} for {monitor.Shutdown} min: locked {string.Join(", ", monitor.AreaNames)}");
                }
                else if (!monitor.Locked)
                {
                    lockedZones.Remove(monitor.Id);
                }
            }
        }
    }
}
