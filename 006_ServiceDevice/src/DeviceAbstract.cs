/*
 * Base device whose Start and Stop do nothing and whose Status reports true. DeviceAlertArgs
 * carries an alert name and metadata text for the DeviceAlert event.
 */
using System;

namespace Service.Device
{
    /// <summary>
    /// Base of the devices: a device without hardware to open keeps these defaults.
    /// </summary>
    public class DeviceAbstract : IDevice
    {
        /// <summary>
        /// Virtual and never raised in this class; subclasses raise or override it.
        /// </summary>
        public virtual event EventHandler<DeviceAlertArgs> DeviceAlert;

        public DeviceAbstract()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual bool Status()
        {
            return true;
        }
    }

    public class DeviceAlertArgs : EventArgs
    {
        public string AlertName { get; set; }

        public string Metadata { get; set; }

        public DeviceAlertArgs(string alertName, string metadata)
        {
            AlertName = alertName;
            Metadata = metadata;
        }
    }
}
