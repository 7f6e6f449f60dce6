using System.Linq;
using System.Net.NetworkInformation;

namespace Common
{
    /// <summary>
    /// The kiosk's serial number: the MAC address of its first working network adapter.
    /// </summary>
    public static class SerialNumber
    {
        public static string GetMacAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(x => x.NetworkInterfaceType != NetworkInterfaceType.Loopback && x.OperationalStatus == OperationalStatus.Up)
                .Select(x => x.GetPhysicalAddress().ToString())
                .FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }
    }
}
