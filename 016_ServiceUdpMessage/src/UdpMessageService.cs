/*
 * Announces sales on the local network as UDP datagrams, one JSON object per sale, and sets Result
 * to tell the caller whether the whole batch was sent.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Service.Configuration;
using Service.Configuration.Enums;

namespace Service.UdpMessage
{
    /// <summary>
    /// Sends each sale as one JSON datagram to UdpMessage.SubnetAddress:UdpMessage.Port (a
    /// broadcast address reaches every listener on the subnet).
    /// </summary>
    public class UdpMessageService : IUdpMessageService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private IConfigurationService configurationService;

        public event EventHandler ServiceStarted;

        public bool Result { get; private set; }

        public UdpMessageService(IConfigurationService configurationService)
        {
            this.configurationService = configurationService;
        }

        public void Start()
        {
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        public void SendMessage(List<SaleData> sales)
        {
            // Cleared first, so a failure at any point leaves it false; it becomes true only after
            // every sale has been sent.
            Result = false;
            try
            {
                // Read on every send, so an edit in the admin screen takes effect at once.
                var address = IPAddress.Parse(configurationService.GetValue(SettingNames.UDPMESSAGE_SUBNETADDRESS));
                // A missing port setting gives 0.
                var port = configurationService.GetValue(SettingNames.UDPMESSAGE_PORT, 0);

                // The client takes the address's family, so both IPv4 and IPv6 addresses work, and
                // broadcast is enabled so that a subnet broadcast address is accepted.
                using (var client = new UdpClient(address.AddressFamily) { EnableBroadcast = true })
                {
                    foreach (var sale in sales)
                    {
                        var data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(sale));
                        // A failure partway through stops the batch. The sales sent before it have
                        // already gone out, but Result stays false.
                        client.Send(data, data.Length, new IPEndPoint(address, port));
                    }
                }
                Result = true;
            }
            catch (Exception ex)
            {
                // Also reached when the address setting is missing or cannot be parsed, because
                // IPAddress.Parse throws on it.
                logger.Error(ex, "UdpMessageService - unable to send the sale message");
            }
        }
    }
}
