using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Service.Device
{
    /// <summary>
    /// Holds the kiosk's devices in the order they were added and starts them.
    /// </summary>
    public class DeviceService : IDeviceService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly List<IDevice> devices = new List<IDevice>();

        public event EventHandler ServiceStarted;

        public event EventHandler<DeviceAlertArgs> DeviceAlert;

        public void AddDevice(IDevice device)
        {
            devices.Add(device);
        }

        /// <summary>
        /// The first added device that is a T, or default when none is.
        /// </summary>
        public T GetDevice<T>()
        {
            return devices.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Starts every device in turn; a device that throws is logged and the rest still start.
        /// </summary>
        public void StartAll()
        {
            foreach (var device in devices)
            {
                try
                {
                    logger.Info($"Starting device {device.GetType().Name}");
                    device.Start();
                }
                catch (Exception ex)
                {
                    logger.Error(ex, CreateDeviceServiceAlert("DeviceAlert", $"{device.GetType().Name} failed to start"));
                }
            }
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises DeviceAlert and returns the alert as text for the caller's log.
        /// </summary>
        public string CreateDeviceServiceAlert(string alertName, string message)
        {
            DeviceAlert?.Invoke(this, new DeviceAlertArgs(alertName, message));
            return $"{alertName}: {message}";
        }

        /// <summary>
        /// TeamViewer's ClientID from the registry; 0 when it is not installed or not on Windows.
        /// </summary>
        public long GetTeamViewerId()
        {
            if (!OperatingSystem.IsWindows())
            {
                return 0;
            }
            foreach (var keyName in new[] { @"SOFTWARE\TeamViewer", @"SOFTWARE\WOW6432Node\TeamViewer" })
            {
                using (var key = Registry.LocalMachine.OpenSubKey(keyName))
                {
                    var id = key?.GetValue("ClientID");
                    if (id != null)
                    {
                        return Convert.ToInt64(id);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// The IPv4 address of the first network interface that is up, other than loopback.
        /// </summary>
        public string GetIpAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address.ToString())
                .FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Windows Plug and Play devices whose property starts with value, each as its WMI
        /// properties plus "Port" (e.g. "COM5", from the name) when it is a serial port. Finds
        /// nothing where there is no Windows PnP.
        /// </summary>
        public static List<Dictionary<string, object>> FindPnPDevice(string property, string value)
        {
            var result = new List<Dictionary<string, object>>();
            if (!OperatingSystem.IsWindows())
            {
                return result;
            }
            try
            {
                string query = $"SELECT * FROM Win32_PnPEntity WHERE {property} LIKE '{value.Replace(@"\", @"\\").Replace("'", "''")}%'";
                using (var searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementBaseObject device in searcher.Get())
                    {
                        var entry = device.Properties.Cast<PropertyData>().ToDictionary(p => p.Name, p => p.Value);
                        var match = Regex.Match(device["Name"]?.ToString() ?? string.Empty, @"\((COM\d+)\)");
                        if (match.Success)
                        {
                            entry["Port"] = match.Groups[1].Value;
                        }
                        result.Add(entry);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"PnP lookup of {property} {value} failed");
            }
            return result;
        }
    }
}
