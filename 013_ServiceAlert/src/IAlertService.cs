using System;

namespace Service.Alert
{
    public interface IAlertService
    {
        event EventHandler ServiceStarted;

        void Start();

        /// <summary>
        /// Queues an equipment alert, which the middleware posts to the back office as an event.
        /// </summary>
        void CreateNewAlert(string subject, string body);
    }
}
