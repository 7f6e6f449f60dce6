/*
 * Checks the device layer end to end in two ways. The first test has every device factory build
 * its device from a test configuration. It registers them all with one device service, starts them
 * and drives a barcode scan through the instance the service hands back. The second test connects
 * the control board driver to a socat pseudo-terminal pair and plays the board on the other end
 * from a background task. It then checks the parsed replies and how long the driver waits on a
 * board that stays silent.
 */
using Service.Configuration.Enums;
using Service.Device;
using Service.Language;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Kiosk.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void TheStartBuildsEachDeviceTheSettingsNameAndStartsThem()
        {
            var repository = TestDatabase.NewRepository();
            var configuration = ServicesTests.NewConfiguration(repository);
            ILanguageService languageService = new LanguageService(Iso639languages.TWO_LETTER, repository);
            IDeviceService deviceService = new DeviceService();

            // The array order matters: the type assertion below compares position by position, and
            // devices[0] is taken to be the scanner.
            IDevice[] devices =
            {
                BarcodeScanner.Factory(configuration, deviceService),
                BillValidator.Factory(configuration, deviceService),
                Camera.Factory(configuration, deviceService),
                CastlesTerminal.Factory(configuration, deviceService),
                FingerprintScanner.Factory(configuration, deviceService),
                MagneticStripeReader.Factory(configuration, deviceService, languageService),
                NayaxTerminal.Factory(configuration, deviceService),
                RfidReader.Factory(configuration, deviceService),
                SensorBoard.Factory(configuration, deviceService),
                UCB.Factory(configuration, deviceService),
            };
            foreach (var device in devices)
            {
                deviceService.AddDevice(device);
            }
            bool started = false;
            // The handler is attached before StartAll, so a ServiceStarted raised during the start
            // is not missed.
            deviceService.ServiceStarted += (sender, e) => started = true;
            deviceService.StartAll();

            // With this configuration each factory returns its Mock type. Assert.Equal compares
            // the sequences in order, so a device built as another type or in another slot fails
            // here.
            Assert.Equal(new[] { typeof(MockBarcodeScanner), typeof(MockBillValidator), typeof(MockCamera), typeof(MockCastlesTerminal),
                typeof(MockFingerprintScanner), typeof(MockMagneticStripeReader), typeof(MockNayaxTerminal), typeof(MockRfidReader),
                typeof(MockSensorBoard), typeof(MockUcb) }, devices.Select(d => d.GetType()));
            Assert.True(started);

            string scanned = null;
            var scanner = deviceService.GetDevice<IBarcodeScanner>();
            // The assertion right after ScanBarcode shows the event is raised before the call
            // returns.
            scanner.BarcodeScanned += (sender, barcode) => scanned = barcode;
            scanner.ScanBarcode("0123456789101");
            // GetDevice hands back the registered instance itself, not a new one.
            Assert.Same(devices[0], scanner);
            Assert.Equal("0123456789101", scanned);
        }

        [Fact]
        public async Task TheControlBoardAnswersThroughTheRunnerAndSilenceTimesOut()
        {
            // The using declarations dispose in reverse order, so the board port is closed before
            // socat is killed.
            using var pty = new PseudoTerminalPair();
            // The port setting points at the kiosk end of the pair, so the factory builds VEUcb,
            // the type asserted next, instead of the mock seen in the first test.
            var configuration = ServicesTests.NewConfiguration(TestDatabase.NewRepository(), (SettingNames.DEVICES_UCBPORT, pty.Kiosk));
            IUcb ucb = UCB.Factory(configuration, new DeviceService());
            Assert.IsType<VEUcb>(ucb);
            ucb.Start();
            // ReadTimeout bounds each ReadByte at five seconds, so a kiosk that never writes fails
            // the board task with a timeout instead of hanging the test.
            using var board = new SerialPort(pty.Board) { ReadTimeout = 5000 };
            board.Open();

            // The board task expects the commands in the order they are submitted below. The
            // status reply is written in two pieces 200 ms apart, so the driver has to join a
            // reply spread over more than one read, up to the line break.
            var boardAnswers = Task.Run(() =>
            {
                Assert.Equal("\u0002escrow\r\n", ReadCommand(board));
                board.Write("\u0002\r\n");
                Assert.Equal("\u0002status?\r\n", ReadCommand(board));
                board.Write("\u0002status;01");
                Thread.Sleep(200);
                board.Write(";250\r\n");
            });
            var escrow = new Escrow();
            bool? escrowComplete = null;
            escrow.CommandComplete += (sender, success) => escrowComplete = success;
            ucb.SubmitCommand(escrow);
            var status = new Status();
            ucb.SubmitCommand(status);
            await boardAnswers;

            // The bare escrow reply reads as success with Response "OK". The status reply
            // "status;01;250" gives SELECTION_OK and a credit of 2.50 from the 250.
            Assert.True(escrowComplete);
            Assert.Equal("OK", escrow.result.Response);
            Assert.Equal(UcbMachineStatus.SELECTION_OK, status.result.Status);
            Assert.Equal(2.50M, status.result.Credit);

            // No board task runs now, so this escrow gets no reply. SubmitCommand returns only
            // when its wait runs out, between 0.9 and 3 seconds here, and leaves Response null.
            var unanswered = new Escrow();
            var clock = Stopwatch.StartNew();
            ucb.SubmitCommand(unanswered);
            Assert.InRange(clock.ElapsedMilliseconds, 900, 3000);
            Assert.Null(unanswered.result.Response);
            ucb.Stop();
        }

        /// <summary>
        /// Reads one command byte by byte, up to and including the line feed. Each byte is cast
        /// straight to a char, so only single-byte text reads back as written.
        /// </summary>
        private static string ReadCommand(SerialPort board)
        {
            var command = new StringBuilder();
            char c;
            do
            {
                c = (char)board.ReadByte();
                command.Append(c);
            } while (c != '\n');
            return command.ToString();
        }

        /// <summary>
        /// Two linked pseudo-terminals (socat): the kiosk's serial port and the device's end.
        /// </summary>
        private sealed class PseudoTerminalPair : IDisposable
        {
            private readonly Process socat;

            public string Kiosk { get; }

            public string Board { get; }

            public PseudoTerminalPair()
            {
                // A new GUID folder per pair keeps parallel tests from sharing link paths.
                string folder = Path.Combine(Path.GetTempPath(), "kiosk-tests", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                Kiosk = Path.Combine(folder, "kiosk");
                Board = Path.Combine(folder, "board");
                // raw with echo off passes bytes unchanged and keeps the terminal from writing
                // them back to the sender.
                socat = Process.Start("socat", $"pty,raw,echo=0,link={Kiosk} pty,raw,echo=0,link={Board}");
                var wait = Stopwatch.StartNew();
                // socat creates the links after it has started, so this polls every 20 ms. After
                // five seconds it returns whether or not the links exist.
                while (!(File.Exists(Kiosk) && File.Exists(Board)) && wait.ElapsedMilliseconds < 5000)
                {
                    Thread.Sleep(20);
                }
            }

            public void Dispose()
            {
                socat.Kill();
                // Waiting for the exit lets socat end before the next test starts its own pair.
                socat.WaitForExit();
            }
        }
    }
}
