/*
 * Contract kept by DeviceService: holding, starting and alerting on devices, and host identifiers.
 */
using System;

namespace Service.Device
{
    public interface IDeviceService
    {
        event EventHandler ServiceStarted;

        event EventHandler<DeviceAlertArgs> DeviceAlert;

        void AddDevice(IDevice device);

        T GetDevice<T>();

        /// <summary>
        /// DeviceService keeps starting the rest when one device throws.
        /// </summary>
        void StartAll();

        string CreateDeviceServiceAlert(string alertName, string message);

        long GetTeamViewerId();

        string GetIpAddress();
    }
}
