/*
 * Tests single services against local resources: a UDP socket on loopback, a fresh SQLite
 * repository, a mock UCB board, and the session and alert services wired together.
 * NewConfiguration upserts the given settings and then loads from the database and the shipped
 * file, as the start does. TemperatureMonitorTests reuses it too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DataModel;
using DataModel.Repositories;
using Service.Alert;
using Service.Configuration;
using Service.CreditHandler;
using Service.Configuration.Enums;
using Service.Device;
using Service.Device.Helpers;
using Service.Fingerprint;
using Service.Session;
using Service.TemperatureMonitor;
using Service.UcbMonitor;
using Service.UdpMessage;
using Xunit;

namespace Kiosk.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Configuration loaded as the start loads it; the given settings stand in the database first.
        /// </summary>
        internal static IConfigurationService NewConfiguration(IEquipmentRepository repository, params (string Name, string Value)[] settings)
        {
            // Settings must be written before LoadFromDB so that loading picks them up.
            foreach (var setting in settings)
            {
                repository.UpsertSetting(new Setting { Name = setting.Name, Value = setting.Value });
            }
            IConfigurationService configuration = new ConfigurationService("TESTKIOSK", repository);
            configuration.LoadFromDB();
            configuration.LoadFromFile("Config/Configuration.xml");
            return configuration;
        }

        [Fact]
        public void UdpMessage_SendMessage_ReachesListener()
        {
            // Port 0 lets the system pick a free port, which is then passed to the service as
            // UDPMESSAGE_PORT.
            using var listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            var configuration = NewConfiguration(TestDatabase.NewRepository(),
                (SettingNames.UDPMESSAGE_SUBNETADDRESS, "127.0.0.1"),
                (SettingNames.UDPMESSAGE_PORT, ((IPEndPoint)listener.Client.LocalEndPoint).Port.ToString()));
            IUdpMessageService udp = new UdpMessageService(configuration);

            udp.SendMessage(new List<SaleData> { new SaleData { Processed = DateTime.Now, Products = new List<ProductData> { new ProductData { Count = 2, Name = "Cola", ProductCode = "C1" } } } });

            Assert.True(udp.Result);
            // With a receive timeout, Receive throws instead of blocking forever if no datagram
            // arrives.
            listener.Client.ReceiveTimeout = 5000;
            IPEndPoint from = null;
            var text = Encoding.UTF8.GetString(listener.Receive(ref from));
            // Only the product code is checked, as a JSON-style "ProductCode":"C1" pair inside the
            // payload.
            Assert.Contains("\"ProductCode\":\"C1\"", text);
        }

        [Fact]
        public void Fingerprint_Identify_FindsStoredPrintAndMissesUnknown()
        {
            var repository = TestDatabase.NewRepository();
            // A print matching the stored FMD string must return that row with its token, and any
            // other string must give null.
            repository.UpsertFingerprint(new DataModel.Fingerprint { AccountId = "ACC1", FmdData = "FMD-ONE", TokenData = "TOKEN-ONE" });
            IFingerprintService fingerprints = new FingerprintService(repository, NewConfiguration(repository));

            Assert.Equal("TOKEN-ONE", fingerprints.IdentifyFingerprint("FMD-ONE").TokenData);
            Assert.Null(fingerprints.IdentifyFingerprint("FMD-OTHER"));
        }

        /// <summary>
        /// The mock board, keeping the runner command the monitor hands it.
        /// </summary>
        private class RecordingUcb : MockUcb, IUcb
        {
            public RunnerCommand Runner;
            /// <summary>
            /// Re-listing IUcb on this class and implementing the method explicitly sends the
            /// monitor's interface call here instead of to MockUcb. The test can then reach the
            /// runner's serial command.
            /// </summary>
            void IUcb.AddRunnerCommand(string name, RunnerCommand command) => Runner = command;
        }

        [Fact]
        public void UcbMonitor_SellSubmitsSellCommand_AndDisplayFollowsBoard()
        {
            var board = new RecordingUcb();
            IDeviceService devices = new DeviceService();
            devices.AddDevice(board);
            IUcbMonitorService monitor = new UcbMonitorService(devices, NewConfiguration(TestDatabase.NewRepository()));
            string shown = null;
            monitor.DisplayChanged += (s, text) => shown = text;
            monitor.Start();

            monitor.Sell(12);
            // The serial command is initialized and then fed a reply framed by STX and ETX. The
            // monitor must strip the framing and raise DisplayChanged with the text.
            board.Runner.SerialCommand.Initialize();
            board.Runner.SerialCommand.SetResponse(Encoding.ASCII.GetBytes("\u0002INSERT COINS\u0003"));

            // Sell(12) must submit exactly one command of the form STX, "sell;12", CR LF.
            Assert.Equal("\u0002sell;12\r\n", Encoding.ASCII.GetString(Assert.Single(board.Submitted).GetCommand()));
            Assert.Equal("INSERT COINS", shown);
            Assert.Equal("INSERT COINS", monitor.Display);
        }

        [Fact]
        public void Alert_RaisedBySession_IsQueuedAsEvent()
        {
            var repository = TestDatabase.NewRepository();
            var configuration = NewConfiguration(repository);
            IDeviceService devices = new DeviceService();
            var sessionService = new SessionService(configuration);
            var creditHandlerService = new CreditHandlerService(devices, configuration, repository);
            var temperatureMonitorService = new TemperatureMonitorService(devices, configuration, repository);
            // Start is never called, so the alert service must already pick up session alerts once
            // it is constructed.
            IAlertService alerts = new AlertService(devices, temperatureMonitorService, sessionService, creditHandlerService, repository);

            // The alert's subject and body must be queued unchanged as one pending event.
            sessionService.ActivityAlert("TransactionWentOffline", "Sale T1");

            var queued = Assert.Single(repository.GetPendingEvents());
            Assert.Equal("TransactionWentOffline", queued.Subject);
            Assert.Equal("Sale T1", queued.Body);
        }
    }
}
