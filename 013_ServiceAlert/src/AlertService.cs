/*
 * Collects alerts raised by the session, device, credit handler and temperature monitor services
 * and stores each one as an equipment alert message in the repository. The constructor wires every
 * handler, so alerts are taken from construction on, and Start only raises ServiceStarted. Every
 * handler ends in CreateNewAlert, which logs the alert, queues it, and swallows storage failures
 * so that no alert throws back into the service that raised it.
 */
using System;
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

        private IDeviceService deviceService;
        private ITemperatureMonitorService temperatureMonitorService;
        private ISessionService sessionService;
        private ICreditHandlerService creditHandlerService;
        private IEquipmentRepository repository;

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

            // Session and device alerts supply their own subject. The credit handler events use
            // the event's name as the subject and their argument as the body.
            sessionService.SessionActivityAlert += (s, e) => CreateNewAlert(e.Subject, e.Body);
            deviceService.DeviceAlert += (s, e) => CreateNewAlert(e.AlertName, e.Metadata);
            creditHandlerService.ClientFailure += (s, e) => CreateNewAlert("ClientFailure", e);
            creditHandlerService.TransactionFailure += (s, e) => CreateNewAlert("TransactionFailure", e);
            creditHandlerService.TransactionReversed += (s, e) => CreateNewAlert("TransactionReversed", e);
            creditHandlerService.PendingOfflineTransactions += (s, e) => CreateNewAlert("PendingOfflineTransactions", e);
            creditHandlerService.AuthorizationFailure += (s, e) => CreateNewAlert("AuthorizationFailure", e);
            // A lockout body reads, for example, "Zone 2 above 40 for 10 min: locked A, B".
            temperatureMonitorService.TemperatureLockout += (s, zone) => CreateNewAlert("TemperatureLockout", $"Zone {zone.Id} above {zone.Max} for {zone.Shutdown} min: locked {string.Join(", ", zone.AreaNames)}");
        }

        public void Start()
        {
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        public void CreateNewAlert(string subject, string body)
        {
            try
            {
                logger.Warn($"Alert: {subject} {body}");
                // A null body is stored as empty text. The second argument is always empty here.
                repository.AddMessage(MessageTypes.EQUIPMENTALERT, string.Empty, subject, body ?? string.Empty);
            }
            catch (Exception ex)
            {
                // A storage failure is only logged: the alert is lost, but the handler returns
                // normally to the raising service.
                logger.Error(ex, $"AlertService - unable to queue the alert {subject}");
            }
        }
    }
}
