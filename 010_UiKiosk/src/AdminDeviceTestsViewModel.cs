/*
 * Runs the kiosk's admin device-test screen. It keeps a list of DeviceTest rows, one per device or
 * check, and draws them by hand into TestsPanel as WPF grids whose buttons bind back to this view
 * model by command name. ViewLoaded must run first: it resolves the devices, subscribes to the
 * session's IDeviceTestsActivity and then calls CreateTests, and every other method assumes those
 * fields are set. Local checks (printer, sound, UDP message, network pings) update their rows
 * directly. Results from swipes, scans, bills and sensor readings arrive through the activity's
 * TestPerformed event. Every change ends in DisplayTests, which clears and rebuilds the whole
 * panel from DeviceTests.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DataModel;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.CreditHandler;
using Service.Device;
using Service.Device.Helpers;
using Service.UdpMessage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Net.Http;
using System.Printing;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using TransactionType = DataModel.TransactionType;
using Service.Configuration;
using Service.Alert;
using CommunityToolkit.Mvvm.Messaging;
using Service.Language;
using System.Diagnostics.Eventing.Reader;
using Service.CreditHandler.Commands.Swipe;
using Service.Session;
using Service.Device.Enums;

namespace Ui.Kiosk
{
    /// <summary>
    /// Each setter calls OnPropertyChanged without comparing the old and new values. Assigning the
    /// same list instance back, as most test methods do with DeviceTests, still notifies bindings.
    /// </summary>
    public class AdminDeviceTestsViewModel : ObservableObject
    {
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// NetworkTester.Ping fills this with entries keyed by the base address it was given. The
        /// ping tests read it to decide FAILED and clear it after redrawing. TestAllNetwork also
        /// locks on this instance, so concurrent network tests never see each other's entries.
        /// </summary>
        private readonly Dictionary<string, string> errorMessage = new Dictionary<string, string>();

        /// <summary>
        /// This is the empty TransactionData that HerculesTest passes to the stored-value lookup;
        /// nothing in this class fills it.
        /// </summary>
        private TransactionData transactionDto = new TransactionData();

        /// <summary>
        /// Only its Timeout is read, in TeamViewerTest, to choose between PASSED and INCOMPLETE
        /// after a successful ping.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// DisplayTests renders this list top to bottom. Rows are matched by DeviceType, by
        /// DeviceName, or by both, so several rows may share a type, such as the transaction row
        /// and the card reader row. It stays null until CreateTests runs.
        /// </summary>
        private List<DeviceTest>? _deviceTests;
        public List<DeviceTest>? DeviceTests
        {
            get { return _deviceTests; }
            set
            {
                _deviceTests = value;
                OnPropertyChanged(nameof(DeviceTests));
            }
        }

        /// <summary>
        /// ViewLoaded recreates this standalone holder on every load. CreateTests copies its Tests
        /// list reference, Status and Online into a new DeviceTests entry, so only the Test objects
        /// are shared between the two.
        /// </summary>
        private DeviceTest? _printerTest;
        public DeviceTest?  PrinterTest
        {
            get { return _printerTest!; }
            set
            {
                _printerTest = value;
                OnPropertyChanged(nameof(PrinterTest));
            }
        }

        /// <summary>
        /// Works like PrinterTest: it is rebuilt on each load, and only its Tests list is shared
        /// with the SOUND row in DeviceTests.
        /// </summary>
        private DeviceTest? _soundTest;
        public DeviceTest? SoundTest
        {
            get { return _soundTest!; }
            set
            {
                _soundTest = value;
                OnPropertyChanged(nameof(SoundTest));
            }
        }

        /// <summary>
        /// ViewLoaded replaces it with an empty StackPanel. DisplayTests clears and refills its
        /// children, so it must be set before DeviceTests is non-null.
        /// </summary>
        private StackPanel? _testsPanel;
        public StackPanel? TestsPanel
        {
            get { return _testsPanel; }
            set
            {
                _testsPanel = value;
                OnPropertyChanged(nameof(TestsPanel));
            }
        }

        /// <summary>
        /// Works like PrinterTest for the UDPMESSAGE row: it is rebuilt on each load, and only its
        /// Tests list is shared with the row in DeviceTests.
        /// </summary>
        private DeviceTest? _udpMessageTest;
        public DeviceTest? UdpMessageTest
        {
            get { return _udpMessageTest; }
            set
            {
                _udpMessageTest = value;
                OnPropertyChanged(nameof(UdpMessageTest));
            }
        }

        private ScrollViewer? _svMain;
        public ScrollViewer? svMain
        {
            get { return _svMain; }
            set
            {
                _svMain = value;
                OnPropertyChanged(nameof(svMain));
            }
        }

        private string? _testCameraText;
        public string? TestCameraText
        {
            get { return _testCameraText; }
            set
            {
                _testCameraText = value;
                OnPropertyChanged(nameof(TestCameraText));
            }
        }

        /// <summary>
        /// ViewLoaded fills these captions from languageService, and their setters notify the view.
        /// </summary>
        private string? _adminMenuText;
        public string? AdminMenuText
        {
            get { return _adminMenuText; }
            set
            {
                _adminMenuText = value;
                OnPropertyChanged(nameof(AdminMenuText));
            }
        }

        private string? _configurationText;
        public string? ConfigText
        {
            get { return _configurationText; }
            set
            {
                _configurationText = value;
                OnPropertyChanged(nameof(ConfigText));
            }
        }

        private string? _deviceTestsText;
        public string? DeviceTestsText
        {
            get { return _deviceTestsText; }
            set
            {
                _deviceTestsText = value;
                OnPropertyChanged(nameof(DeviceTestsText));
            }
        }

        private string? _backToTopText;
        public string? BackToTopText
        {
            get { return _backToTopText; }
            set
            {
                _backToTopText = value;
                OnPropertyChanged(nameof(BackToTopText));
            }
        }

        /// <summary>
        /// Created once in the constructor and kept for the lifetime of the view model, across
        /// every load and unload of the view.
        /// </summary>
        private UserControl? _cameraControl;
        public UserControl? CameraControl
        {
            get { return _cameraControl; }
            set
            {
                _cameraControl = value;
                OnPropertyChanged(nameof(CameraControl));
            }
        }

        public UserControl? Camera { get; set; }

        /// <summary>
        /// The view binds to these commands. DisplayTests also binds generated buttons to several
        /// of them by property-name string, so renaming one of those properties breaks the buttons
        /// without any compile error.
        /// </summary>
        public ICommand AdministrativeMenuCommand { get; private set; }
        public ICommand ConfigurationMenuCommand { get; private set; }
        public ICommand EquApiCommand { get; private set; }
        public ICommand EquApiV2Command { get; private set; }
        public ICommand HeartlandTestCommand { get; private set; }
        public ICommand HerculesTestCommand { get; private set; }
        public ICommand LynxTestCommand { get; private set; }
        public ICommand NetworkTestCommand { get; private set; }
        public ICommand NetworkTestAllCommand { get; private set; }
        public ICommand RefreshSensorBoardCommand { get; private set; }
        public ICommand ResetTestCommand { get; private set; }
        public ICommand ResetAllTestsCommand { get; private set; }
        public ICommand ReverseTransactionCommand { get; private set; }
        public ICommand ScanFingerprintCommand { get; private set; }
        public ICommand SendReportCommand { get; private set; }
        public ICommand TeamViewerCommand { get; private set; }
        public ICommand TestPrinterCommand { get; private set; }
        public ICommand TestSoundCommand { get; private set; }
        public ICommand TestTransactionCommand { get; private set; }
        public ICommand SendMessageCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public List<Test>? NetworkTests { get; set; }
        /// <summary>
        /// DisplayTests reads it to draw the Sale result row, and ReverseTransaction reads it to
        /// build the reversal. ViewUnloaded clears it, and nothing else in this class assigns it.
        /// </summary>
        public TransactionData? Transaction { get; set; }

        /// <summary>
        /// One amount input is reused across redraws. DisplayTests moves it into each new grid, so
        /// typed text survives a rebuild.
        /// </summary>
        private TextBox? testTextbox;
        public TextBox? TestTextbox
        {
            get { return testTextbox; }
            set
            {
                testTextbox = value;
                OnPropertyChanged(nameof(TestTextbox));
            }
        }
        private readonly IConfigurationService configurationService;
        private readonly ICreditHandlerService creditHandlerService;
        private readonly ILanguageService languageService;
        private IDeviceTestsActivity deviceTestsActivity;
        private readonly IDeviceService deviceService;
        private readonly ISessionService sessionService;
        /// <summary>
        /// ViewLoaded resolves these device handles. CreateTests calls GetType() and Status() on
        /// them, so each must be non-null by then.
        /// </summary>
        private IMagneticStripeReader msr;
        private ICastlesTerminal ct;
        private IBarcodeScanner bcs;
        private IBillValidator bVal;
        private IFingerprintScanner fps;
        private ISensorBoard sb;
        private IUdpMessageService udp;
        private iSerialCommand? currentCommand;

        private SaleTransactionCommand? SaleTransactionCommand;

        /// <summary>
        /// Caption of the fingerprint button. StartFPCapture sets it to the WAITING text, and a
        /// fingerprint result in DeviceTestsActivity_TestPerformed restores SCAN_FINGERPRINT.
        /// </summary>
        private string fpButtonText;

        /// <summary>
        /// Wires each command to a private handler and creates the camera control. The device
        /// handles, the activity and the test rows stay unset until ViewLoaded runs, so the test
        /// commands depend on the view having loaded.
        /// </summary>
        public AdminDeviceTestsViewModel(IDeviceService deviceService, ISessionService sessionService, ILanguageService languageService, IConfigurationService configurationService, IUdpMessageService udp, ICreditHandlerService creditHandler)
        {
            this.deviceService = deviceService;
            this.sessionService = sessionService;
            this.languageService = languageService;
            this.configurationService = configurationService;
            creditHandlerService = creditHandler;
            this.udp = udp;

            AdministrativeMenuCommand = new RelayCommand(GotoAdministrativeMenu);
            ConfigurationMenuCommand = new RelayCommand(GotoConfigurationMenu);
            EquApiCommand = new RelayCommand<Test>(EquApiTest);
            HeartlandTestCommand = new RelayCommand<Test>(HeartlandTest);
            HerculesTestCommand = new RelayCommand<Test>(HerculesTest);
            LynxTestCommand = new RelayCommand<Test>(LynxTest);
            NetworkTestCommand = new RelayCommand<Test>(NetworkIndTests);
            NetworkTestAllCommand = new RelayCommand(TestAllNetwork);
            RefreshSensorBoardCommand = new RelayCommand(RefreshSensorBoard);
            ResetAllTestsCommand = new RelayCommand(ResetTests);
            // RelayCommand<object> lets a reset button pass either a device name string or a
            // device Type, and ResetTest tells them apart at run time.
            ResetTestCommand = new RelayCommand<object>(ResetTest!);
            ReverseTransactionCommand = new RelayCommand(ReverseTransaction);
            ScanFingerprintCommand = new RelayCommand(StartFPCapture);
            SendReportCommand = new RelayCommand(SendReport);
            TestPrinterCommand = new RelayCommand(TestPrinter);
            TestSoundCommand = new RelayCommand(TestSound);
            TestTransactionCommand = new RelayCommand(TestingTransaction);
            SendMessageCommand = new RelayCommand(SendUdpMessage);
            TeamViewerCommand = new RelayCommand<Test>(TeamViewerTest);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);

            CameraControl = new CameraControl();
        }

        /// <summary>
        /// Runs on each load of the view. It resolves the devices, subscribes to the activity,
        /// recreates the three standalone rows and the amount box, and builds all rows through
        /// CreateTests, which reads the device fields set here.
        /// </summary>
        private void ViewLoaded()
        {
            // If deviceService is null, these fields become null, and CreateTests needs each of
            // them non-null.
            msr = deviceService?.GetDevice<IMagneticStripeReader>()!;
            bcs = deviceService?.GetDevice<IBarcodeScanner>()!;
            bVal = deviceService?.GetDevice<IBillValidator>()!;
            fps = deviceService?.GetDevice<IFingerprintScanner>()!;
            sb = deviceService?.GetDevice<ISensorBoard>()!;
            ct = deviceService?.GetDevice<ICastlesTerminal>()!;

            // ViewUnloaded removes the handler through this same field, so load and unload are
            // expected to alternate; two loads in a row would subscribe twice and apply each
            // result twice.
            deviceTestsActivity = sessionService.GetActivity<IDeviceTestsActivity>(true);
            deviceTestsActivity.TestPerformed += DeviceTestsActivity_TestPerformed;

            TestsPanel = new StackPanel();
            // Building fresh rows on each load means earlier printer, sound and UDP results are
            // dropped when the view is shown again.
            PrinterTest = new DeviceTest("PRINTER", languageService) { Status = TestStatus.UNTESTED, Online = false, Tests = new List<Test>() { new Test("PRINT TEXT", null, TestStatus.UNTESTED) } };
            SoundTest = new DeviceTest("SOUND", languageService) { Status = TestStatus.UNTESTED, Online = false, Tests = new List<Test>() { new Test("PLAY SOUND", null, TestStatus.UNTESTED) } };
            UdpMessageTest = new DeviceTest("UDPMESSAGE", languageService) { Status = TestStatus.UNTESTED, Online = false, Tests = new List<Test>() { new Test("SEND MESSAGE", null, TestStatus.UNTESTED) } };

            AdminMenuText = languageService.GetValue("ADMINISTRATIVE_MENU");
            ConfigText = languageService.GetValue("CONFIGURATION");
            DeviceTestsText = languageService.GetValue("DEVICE_TESTS");
            BackToTopText = languageService.GetValue("BACK_TO_TOP");
            fpButtonText = languageService.GetValue("SCAN_FINGERPRINT");

            // FindResource throws if the key is missing. The as-cast gives null only when the
            // resource exists but is not a Style.
            var tbStyle = App.Current.FindResource("ConfigurationTextbox1") as Style;

            // The Number input scope only hints the layout of the on-screen keyboard.
            // TestingTransaction still validates whatever text is typed.
            InputScopeName myIsn = new InputScopeName { NameValue = InputScopeNameValue.Number };
            InputScope myInputScope = new InputScope();
            myInputScope.Names.Add(myIsn);

            TestTextbox = new TextBox
            {
                Style = tbStyle
            };
            TestTextbox.Height = 45;
            TestTextbox.InputScope = myInputScope;

            CreateTests();
        }

        /// <summary>
        /// Detaches the TestPerformed handler so activity results stop redrawing this view once it
        /// is gone. It also drops the last transaction, so no Sale result row is drawn on the next
        /// load.
        /// </summary>
        private void ViewUnloaded()
        {
            deviceTestsActivity.TestPerformed -= DeviceTestsActivity_TestPerformed;
            Transaction = null;
        }

        /// <summary>
        /// Resets the matching rows, then always clears the amount box and redraws. A string resets
        /// rows with that DeviceName. A Type resets every row with that DeviceType, so
        /// IMagneticStripeReader resets both the TRANSACTION TESTS and MAGNETIC STRIPE READER rows.
        /// Any other argument resets nothing but still clears and redraws.
        /// </summary>
        private void ResetTest(object obj)
        {
            List<DeviceTest>? deviceTests;

            if (obj is string)
            {
                deviceTests = DeviceTests;
                // ToList is needed because ForEach exists on List<T> but not on IEnumerable<T>.
                deviceTests!.Where(x => x.DeviceName == (string)obj).ToList().ForEach(x =>
                {
                    x.Reset();
                });
                // Reassigning the same list raises PropertyChanged for bindings; the panel itself
                // is redrawn by DisplayTests below.
                DeviceTests = deviceTests;
            }
            else if (obj is Type)
            {
                deviceTests = DeviceTests;
                deviceTests!.Where(x => x.DeviceType == (Type)obj).ToList().ForEach(x =>
                {
                    x.Reset();
                });
                DeviceTests = deviceTests;
            }

            TestTextbox!.Text = string.Empty;

            DisplayTests();
        }

        /// <summary>
        /// Resets every row, plus the standalone PrinterTest and SoundTest, whose Tests lists are
        /// the same objects as in the copied rows. It then clears the amount box and redraws.
        /// </summary>
        private void ResetTests()
        {
            List<DeviceTest>? deviceTests = DeviceTests;
            deviceTests!.ToList().ForEach(x =>
            {
                x.Reset();
            });
            PrinterTest!.Reset();
            SoundTest!.Reset();
            DeviceTests = deviceTests;
            TestTextbox!.Text = string.Empty;

            DisplayTests();
        }

        /// <summary>
        /// Hands the live DeviceTests list to the report view model resolved from
        /// App.Current.Services, then sends a message asking for the dialog hosting
        /// AdminSendTestsReportControl. WeakReferenceMessenger delivers synchronously, and the list
        /// is assigned first so any recipient working with that instance already sees it.
        /// </summary>
        private void SendReport()
        {
            AdminSendTestsReportViewModel sendReportViewModel = App.Current.Services.GetService<AdminSendTestsReportViewModel>()!;

            sendReportViewModel.DeviceTests = DeviceTests;

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(AdminSendTestsReportControl), Notification = "SendTestReport" });
        }

        /// <summary>
        /// Rebuilds DeviceTests in display order: sound, printer, UDP message, barcode, bill
        /// validator, fingerprint, then the two card rows chosen by credit client, then sensor
        /// board and network tests. A hardware row starts as IGNORE when its resolved device is the
        /// mock type. Online is true only for a real device whose Status() returns true.
        /// </summary>
        private void CreateTests()
        {
            // Makes sure each standalone row has its default single test before its Tests list is
            // shared into the new rows.
            if (PrinterTest!.Tests == null)
            {
                PrinterTest.Tests = new List<Test>() { new Test("PRINT TEXT", null, TestStatus.UNTESTED) };
            }

            if (SoundTest!.Tests == null)
            {
                SoundTest.Tests = new List<Test>() { new Test("PLAY SOUND", null, TestStatus.UNTESTED) };
            }

            if (UdpMessageTest!.Tests == null)
            {
                UdpMessageTest.Tests = new List<Test>() { new Test("SEND MESSAGE", null, TestStatus.UNTESTED) };
            }

            // DeviceTests gets a new empty list, so results held in earlier hardware rows are
            // discarded. Only the three standalone rows carry their tests over, by reference.
            DeviceTests = new List<DeviceTest>();

            // The && in each Online expression short-circuits, so Status() is never called on a
            // mock device. Bill tests carry the dollar value as an int TestParameter, which the
            // TestPerformed handler matches against the inserted amount. The $50 and $100 tests
            // start as OPTIONAL instead of UNTESTED.
            List<DeviceTest> tmpDeviceTests = new List<DeviceTest>()
            {
                new DeviceTest("SOUND", languageService)
                {
                    // Tests is shared by reference, while Status and Online are copied values.
                    // Later status changes on this row do not reach SoundTest, but changes to its
                    // Test objects do.
                    Tests = SoundTest!.Tests!,
                    Status = SoundTest.Status,
                    Online = SoundTest.Online
                },
                new DeviceTest("PRINTER", languageService)
                {
                    Tests = PrinterTest?.Tests!,
                    Status = PrinterTest!.Status,
                    Online = PrinterTest.Online,
                },
                new DeviceTest("UDPMESSAGE", languageService)
                {
                    Tests = UdpMessageTest?.Tests!,
                    Status = UdpMessageTest!.Status,
                    Online = UdpMessageTest!.Online,
                },
                new DeviceTest(typeof(IBarcodeScanner), "BARCODE SCANNER", languageService)
                {
                    Tests = new List<Test>()
                    {
                        new Test("SCAN BARCODE TO VERIFY BARCODE READER", null, TestStatus.UNTESTED)
                    },
                    Status = bcs.GetType() == typeof(MockBarcodeScanner) ? TestStatus.IGNORE : TestStatus.UNTESTED,
                    Online = !bcs!.GetType().Equals(typeof(MockBarcodeScanner)) && bcs.Status()
                },
                new DeviceTest(typeof(IBillValidator), "BILL VALIDATOR", languageService)
                {
                    Tests = new List<Test>()
                    {
                        new Test("Insert $1 Bill", 1, TestStatus.UNTESTED),
                        new Test("Insert $5 Bill", 5, TestStatus.UNTESTED),
                        new Test("Insert $10 Bill", 10, TestStatus.UNTESTED),
                        new Test("Insert $20 Bill", 20, TestStatus.UNTESTED),
                        new Test("Insert $50 Bill", 50, TestStatus.OPTIONAL),
                        new Test("Insert $100 Bill", 100, TestStatus.OPTIONAL)
                    },
                    Status = bVal.GetType() == typeof(MockBillValidator) ? TestStatus.IGNORE : TestStatus.UNTESTED,
                    Online = !bVal!.GetType().Equals(typeof(MockBillValidator)) && bVal.Status()
                },
                new DeviceTest(typeof(IFingerprintScanner), "FINGERPRINT SCANNER", languageService)
                {
                    Tests = new List<Test>()
                    {
                        new Test("SCAN FINGERPRINT TO VERIFY FINGERPRINT SCANNER", null, TestStatus.UNTESTED)
                    },
                    Status = fps.GetType() == typeof(MockFingerprintScanner) ? TestStatus.IGNORE : TestStatus.UNTESTED,
                    Online = !fps!.GetType().Equals(typeof(MockFingerprintScanner)) && fps.Status(),
                }
            };

            // These rows are appended to the list just created. The card rows are added after
            // them, so they follow the fingerprint row on screen.
            DeviceTests!.AddRange(tmpDeviceTests);

            // With the Swipe client, both card rows are typed ICastlesTerminal, and the reader row
            // is IGNORE when msr resolved to UPT1000. Otherwise both are typed
            // IMagneticStripeReader, with MockMagneticStripeReader as the ignored type. In both
            // branches the reader row's status comes from msr.
            if(creditHandlerService.Client is Swipe)
            {
                DeviceTests.Add(new DeviceTest(typeof(ICastlesTerminal), "TRANSACTION TESTS", languageService)
                {
                    Tests = new List<Test>()
                    {
                            new Test("ENTER THE AMOUNT AND CLICK TEST BUTTON", null, TestStatus.UNTESTED)
                    },
                    Status = TestStatus.UNTESTED,
                    Online = true
                });

                DeviceTests.Add(new DeviceTest(typeof(ICastlesTerminal), "CASTLES READER", languageService)
                {
                    Tests = new List<Test>()
                    {
                            new Test("SWIPE CARD TO VERIFY READER", null, TestStatus.UNTESTED)
                    },
                    Status = msr!.GetType() == typeof(UPT1000) ? TestStatus.IGNORE : TestStatus.UNTESTED,
                    Online = !msr!.GetType().Equals(typeof(UPT1000)) && msr.Status()
                });
            }
            else
            {
                // This row starts online whatever the reader's state. DisplayTests and
                // TestingTransaction find it by this exact type and name pair.
                DeviceTests.Add(new DeviceTest(typeof(IMagneticStripeReader), "TRANSACTION TESTS", languageService)
                {
                    Tests = new List<Test>()
                    {
                        new Test("ENTER THE AMOUNT AND CLICK TEST BUTTON", null, TestStatus.UNTESTED)
                    },
                    Status = TestStatus.UNTESTED,
                    Online = true,
                });

                DeviceTests.Add(new DeviceTest(typeof(IMagneticStripeReader), "MAGNETIC STRIPE READER", languageService)
                {
                    Tests = new List<Test>()
                    {
                        new Test("SWIPE CARD TO VERIFY MAGNETIC STRIPE READER", null, TestStatus.UNTESTED)
                    },
                    Status = msr!.GetType() == typeof(MockMagneticStripeReader) ? TestStatus.IGNORE : TestStatus.UNTESTED,
                    Online = !msr!.GetType().Equals(typeof(MockMagneticStripeReader)) && msr.Status()
                });
            }

            // The network test descriptions double as dispatch keys. NetworkIndTests switches on
            // them, so each must match a case label character for character; a description with no
            // matching case leaves its test RUNNING.
            List<DeviceTest> secondaryDeviceTests = new List<DeviceTest>()
            {
                new DeviceTest(typeof(ISensorBoard), "SENSOR BOARD", languageService)
                {
                    // Door tests carry the door-state string that the TestPerformed handler
                    // compares against. Temperature tests carry the sensor number, which is the
                    // key looked up in the temperature dictionary.
                    Tests = new List<Test>()
                    {
                        new Test("DOOR OPENED", "OPENED", TestStatus.UNTESTED),
                        new Test("DOOR CLOSED", "CLOSED", TestStatus.UNTESTED),
                        new Test("TEMPERATURE SENSOR #1", 1, TestStatus.UNTESTED),
                        new Test("TEMPERATURE SENSOR #2", 2, TestStatus.UNTESTED),
                        new Test("TEMPERATURE SENSOR #3", 3, TestStatus.UNTESTED),
                        new Test("TEMPERATURE SENSOR #4", 4, TestStatus.UNTESTED),
                        new Test("TEMPERATURE SENSOR #5", 5, TestStatus.UNTESTED)
                    },
                    Status = sb.GetType() == typeof(MockSensorBoard) ? TestStatus.IGNORE : TestStatus.UNTESTED,
                    Online = !sb!.GetType().Equals(typeof(MockSensorBoard)) && sb.Status(),

                },
                new DeviceTest(typeof(NetworkTest), "NETWORK TESTS", languageService)
                {
                    Tests = new List<Test>
                    {
                        new Test("Equipment-api.talmemex.com", null, TestStatus.UNTESTED),
                        new Test("*.teamviewer.com", null, TestStatus.UNTESTED),
                        new Test("*.heartlandportico.com", null, TestStatus.UNTESTED),
                        new Test("hercules.talvenome.com", null, TestStatus.UNTESTED),
                        new Test("Lynx", null, TestStatus.UNTESTED)
                    },
                    Status = TestStatus.UNTESTED,
                    Online = true
                }
            };

            DeviceTests!.AddRange(secondaryDeviceTests);

            // This draws the first render; ViewLoaded relies on it to show the rows.
            DisplayTests();
        }

        #region TEST PRINTER
        /// <summary>
        /// Builds the visual for the test print: a logo, a row with the kiosk NAME setting and the
        /// current local time, and a PRINTER TEST caption. Five equal star rows are declared but
        /// only three are filled, so the other two share the height as blank space.
        /// </summary>
        private Grid BuildVisualElement()
        {
            int row = 0;

            Grid grid = new Grid { Margin = new Thickness(20, 0, 0, 0), VerticalAlignment = VerticalAlignment.Top };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // With BitmapCacheOption.OnLoad the image is read in full during EndInit, so the
            // bitmap is ready before the visual goes to PrintVisual.
            BitmapImage src = new BitmapImage();
            src.BeginInit();
            src.UriSource = new Uri(@"Images/LOGO.png", UriKind.Relative);
            src.CacheOption = BitmapCacheOption.OnLoad;
            src.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
            src.EndInit();

            Image logo = new Image();
            logo.Source = src;
            logo.Stretch = Stretch.Uniform;
            logo.HorizontalAlignment = HorizontalAlignment.Center;
            // row++ assigns the current row and then advances, placing the logo, title and caption
            // in rows 0, 1 and 2.
            Grid.SetRow(logo, row++);

            grid.Children.Add(logo);

            var style = App.Current.FindResource("ReceiptHeaderLabel");
            Grid titleGrid = new Grid();
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            TextBlock item = new TextBlock { Text = "Kiosk: " + configurationService.GetValue(Service.Configuration.Enums.SettingNames.NAME) };
            titleGrid.Children.Add(item);
            // DateTime.Now.ToString() uses the current culture's general date and time format.
            item = new TextBlock { Text = DateTime.Now.ToString() };
            Grid.SetColumn(item, 1);
            titleGrid.Children.Add(item);

            Grid.SetRow(titleGrid, row++);

            grid.Children.Add(titleGrid);

            StackPanel printerTestStackPanel = new StackPanel();
            item = new TextBlock { Text = "PRINTER TEST" };
            printerTestStackPanel.Children.Add(item);

            Grid.SetRow(printerTestStackPanel, row++);

            grid.Children.Add(printerTestStackPanel);

            return grid;
        }
        #endregion

        /// <summary>
        /// Rebuilds the entire panel on the UI thread, so event handlers and worker tasks can call
        /// it. Each DeviceTest becomes a header, a 4-pixel rule, a grid with columns weighted 1:2:1
        /// (TESTED, TEST, STATUS), another rule and a 12-pixel gap. The local row counter decides
        /// where each element is placed with Grid.SetRow.
        /// </summary>
        private void DisplayTests()
        {
            // Invoke blocks the caller until the redraw finishes. When called from the UI thread,
            // it runs inline.
            Application.Current.Dispatcher.Invoke(() =>
            {
                TestsPanel?.Children.Clear();
                if (DeviceTests != null)
                {
                    int row;
                    string disclaimer = string.Empty;
                    // Collects the action buttons for the current device and is cleared at the top
                    // of each pass. The buttons are drawn as extra rows under the tests.
                    List<Button> customButton = new List<Button>();
                    Border border;
                    SolidColorBrush brush;
                    TextBlock item;
                    Rectangle rectangle;
                    Button button;
                    Grid newGrid;
                    Grid queriedTransactionGrid;

                    // Brushes and styles are looked up once per redraw; FindResource throws for a
                    // missing key.
                    SolidColorBrush BLACK = App.Current.FindResource("Black") as SolidColorBrush;
                    SolidColorBrush BLUE = App.Current.FindResource("Blue") as SolidColorBrush;
                    SolidColorBrush COLOR_WHITE = Brushes.White;

                    Style configurationTbHeader = App.Current.FindResource("ConfigurationTextBlockHeader") as Style;
                    Style configurationTbDescrip = App.Current.FindResource("ConfigurationTextBlock") as Style;
                    Style testTextBlock = App.Current.FindResource("DeviceTestTextBlock") as Style;
                    Style toolsMenuTextBlock = App.Current.FindResource("ToolsMenuTextBlock") as Style;
                    Style adminMenuButton = App.Current.FindResource("ConfigurationMenuButton") as Style;

                    foreach(DeviceTest deviceTest in DeviceTests)
                    {
                        row = 0;
                        customButton.Clear();

                        TestsPanel.Children.Add(new TextBlock { Text = deviceTest.DeviceName.ToUpper(), Style = configurationTbHeader });
                        TestsPanel.Children.Add(new Rectangle { Fill = BLACK, Height = 4 });

                        newGrid = new Grid();
                        newGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        newGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                        newGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        newGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

                        // Row 0 of every device grid is the column header, drawn with bordered
                        // cells and no background.
                        for (int s = 0; s < 3; s++)
                        {
                            border = new Border()
                            {
                                BorderBrush = BLACK,
                                BorderThickness = new Thickness(1)
                            };

                            Grid.SetRow(border, row);
                            Grid.SetColumn(border, s);
                            newGrid.Children.Add(border);

                            item = new TextBlock { Style = configurationTbDescrip, TextAlignment = TextAlignment.Center };
                            switch (s)
                            {
                                case 0:
                                    item.Text = "TESTED";
                                    break;
                                case 1:
                                    item.Text = "TEST";
                                    break;
                                case 2:
                                    item.Text = "STATUS";
                                    break;
                            }

                            Grid.SetRow(item, row);
                            Grid.SetColumn(item, s);
                            newGrid.Children.Add(item);
                        }

                        row++;

                        // A PASSED or IGNORE device collapses to one summary row and gets none of
                        // its action buttons; only PASSED still gets RESET TEST below. IGNORE
                        // shows the device's State in its online colour, and PASSED shows TESTING
                        // COMPLETE.
                        if (deviceTest.Status == TestStatus.IGNORE || deviceTest.Status == TestStatus.PASSED)
                        {
                            newGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                            brush = BLACK;

                            for (int s = 0; s < 3; s++)
                            {
                                border = new Border()
                                {
                                    BorderBrush = BLACK,
                                    Background = Brushes.Transparent,
                                    BorderThickness = new Thickness(1)
                                };

                                Grid.SetRow(border, row);
                                Grid.SetColumn(border, s);
                                newGrid.Children.Add(border);
                            }

                            item = new TextBlock { Text = deviceTest.Status == TestStatus.IGNORE ? deviceTest.State?.ToString() : "TESTING COMPLETE", Style = testTextBlock, Foreground = deviceTest.Status == TestStatus.IGNORE ? deviceTest.OnlineColor : deviceTest.StatusColor };

                            Grid.SetRow(item, row);
                            Grid.SetColumn(item, 1);
                            newGrid.Children.Add(item);

                            item = new TextBlock { Text = deviceTest.Status.ToString(), Style = testTextBlock, Foreground = deviceTest.StatusColor };

                            Grid.SetRow(item, row);
                            Grid.SetColumn(item, 2);
                            newGrid.Children.Add(item);

                            row++;
                        }
                        else
                        {
                            // Each test adds two row definitions but moves row forward by one, or
                            // by two when a Sale result row is drawn. So n plain tests leave n
                            // unused star rows at the bottom of the grid.
                            foreach (Test test in deviceTest.Tests!)
                            {
                                newGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                                newGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                                // Rows are striped by parity: even rows get a blue background with
                                // white text, odd rows a transparent background with black text.
                                // The header is row 0, so the first test lands on row 1 and is
                                // unstriped.
                                brush = row % 2 == 0 ? COLOR_WHITE : BLACK;

                                for (int s = 0; s < 3; s++)
                                {
                                    border = new Border()
                                    {
                                        BorderBrush = BLACK,
                                        Background = row % 2 == 0 ? BLUE : Brushes.Transparent,
                                        BorderThickness = new Thickness(1)
                                    };

                                    Grid.SetRow(border, row);
                                    Grid.SetColumn(border, s);
                                    newGrid.Children.Add(border);
                                }

                                // Column 0 holds a nested 3:1:3 grid whose content depends on the
                                // row. It has the amount box and TEST button for the card
                                // transaction row, a full-width TEST button for network tests, or
                                // a check mark in its middle column once test.Tested is true.
                                queriedTransactionGrid = new Grid();
                                queriedTransactionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                                queriedTransactionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                                queriedTransactionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                                if (deviceTest.DeviceType == typeof(IMagneticStripeReader) && deviceTest.DeviceName == "TRANSACTION TESTS")
                                {
                                    Grid grid = new Grid();
                                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
                                    item = new TextBlock { Text = "$", Style = configurationTbDescrip, HorizontalAlignment = HorizontalAlignment.Right, Padding = new Thickness(0, 0, 5, 0) };

                                    Grid.SetColumn(item, 0);
                                    grid.Children.Add(item);
                                    // A WPF element can have only one logical parent. The shared
                                    // TestTextbox is detached from the grid of the previous redraw
                                    // before being added here, because adding it while still
                                    // parented would throw.
                                    if (TestTextbox!.Parent is Grid parent)
                                    {
                                        parent.Children.Remove(TestTextbox);
                                    }

                                    Grid.SetColumn(TestTextbox, 1);
                                    grid.Children.Add(TestTextbox);

                                    Grid.SetColumn(grid, 0);
                                    Grid.SetColumnSpan(grid, 2);
                                    queriedTransactionGrid.Children.Add(grid);

                                    button = new Button { Style = adminMenuButton };
                                    // The binding path resolves against the button's inherited
                                    // DataContext, so it only works while the panel is hosted
                                    // under this view model. The path must match the command
                                    // property's name.
                                    button.SetBinding(Button.CommandProperty, new Binding("TestTransactionCommand"));
                                    item = new TextBlock { Text = "TEST", Style = toolsMenuTextBlock };
                                    button.Content = item;
                                    // Grid clamps a column index beyond its definitions to the
                                    // last column, so in this three-column grid the button lands
                                    // in column 2.
                                    Grid.SetColumn(button, 3);
                                    queriedTransactionGrid.Children.Add(button);
                                }
                                else if (deviceTest.DeviceType == typeof(NetworkTest))
                                {
                                    button = new Button { Style = adminMenuButton };
                                    item = new TextBlock { Text = "TEST", Style = toolsMenuTextBlock };
                                    button.Content = item;
                                    button.SetBinding(Button.CommandProperty, new Binding("NetworkTestCommand"));
                                    // Binding with Source set to the test makes the Test object
                                    // itself the command parameter that NetworkIndTests receives.
                                    button.SetBinding(Button.CommandParameterProperty, new Binding { Source = test });
                                    Grid.SetColumn(button, 0);
                                    Grid.SetColumnSpan(button, 3);
                                    queriedTransactionGrid.Children.Add(button);
                                }
                                else
                                {
                                    rectangle = new Rectangle()
                                    {
                                        Fill = new ImageBrush { ImageSource = App.Current.FindResource("CheckMarkIcon") as BitmapImage },
                                        Stretch = Stretch.Uniform,
                                        Visibility = test.Tested ? Visibility.Visible : Visibility.Collapsed
                                    };

                                    Grid.SetColumn(rectangle, 1);
                                    queriedTransactionGrid.Children.Add(rectangle);
                                }
                                
                                Grid.SetRow(queriedTransactionGrid, row);
                                Grid.SetColumn(queriedTransactionGrid, 0);
                                newGrid.Children.Add(queriedTransactionGrid);

                                // When a Result exists it goes on a new line under the
                                // description; for example, after a $20 insert the bill row reads
                                // Insert $20 Bill, then $20.00 INSERTED.
                                disclaimer = string.IsNullOrEmpty(test.Result) ? test.Description : test.Description + Environment.NewLine + test.Result;

                                item = new TextBlock { Text = disclaimer, Style = testTextBlock, Foreground = brush };

                                Grid.SetRow(item, row);
                                Grid.SetColumn(item, 1);
                                newGrid.Children.Add(item);

                                // StatusColors is indexed by the enum's integer value, so its
                                // order must follow the TestStatus declaration order. A status
                                // past the end of the list throws.
                                item = new TextBlock { Text = test.Status.ToString(), Style = testTextBlock, Foreground = deviceTest.StatusColors!.ElementAt((int)test.Status) };

                                Grid.SetRow(item, row);
                                Grid.SetColumn(item, 2);
                                newGrid.Children.Add(item);

                                row++;

                                Grid resultGrid = new Grid();
                                // The Sale result row appears only on the magnetic stripe
                                // transaction row, only when its Result is exactly Success, and
                                // only when Transaction is a Sale. Transaction must be set
                                // whenever that result is shown.
                                if (deviceTest.DeviceType == typeof(IMagneticStripeReader) && deviceTest.DeviceName == "TRANSACTION TESTS" && !string.IsNullOrEmpty(test.Result) && test.Result == "Success")
                                {
                                    if (Transaction!.TransactionType == TransactionType.Sale)
                                    {
                                        resultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                                        resultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                                        resultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                                        for (int s = 0; s < 3; s++)
                                        {
                                            border = new Border()
                                            {
                                                BorderBrush = BLACK,
                                                BorderThickness = new Thickness(1)
                                            };

                                            Grid.SetRow(border, row);
                                            Grid.SetColumn(border, s);
                                            newGrid.Children.Add(border);
                                        }

                                        item = new TextBlock { Text = Transaction.TransactionId ?? "", Style = configurationTbDescrip, HorizontalAlignment = HorizontalAlignment.Center };
                                        Grid.SetColumn(item, 0);
                                        resultGrid.Children.Add(item);

                                        // The greedy group captures from the first opening tag to
                                        // the last closing tag on the same line; for example,
                                        // <ClientTxnId>A1</ClientTxnId> gives A1. With no match,
                                        // Groups[1] is an empty string and the Client ID text
                                        // stays blank.
                                        Regex regEx = new Regex(@"\<ClientTxnId\>(.*)\</ClientTxnId\>");
                                        Match match = regEx.Match(Transaction.TransactionResult!);

                                        item = new TextBlock { Text = $"Amount: ${Transaction.Sale!.GrandTotal}/ Client ID: {match.Groups[1].ToString()}", Style = configurationTbDescrip, HorizontalAlignment = HorizontalAlignment.Center };
                                        Grid.SetColumn(item, 1);
                                        resultGrid.Children.Add(item);
                                        button = new Button { Style = adminMenuButton };
                                        item = new TextBlock { Text = "REVERSE", Style = toolsMenuTextBlock };
                                        button.Content = item;
                                        // The REVERSE button runs ReverseTransaction, which
                                        // rebuilds a reversal from Transaction.
                                        button.SetBinding(Button.CommandProperty, new Binding("ReverseTransactionCommand"));
                                        Grid.SetColumn(button, 2);
                                        resultGrid.Children.Add(button);

                                        Grid.SetRow(resultGrid, row);
                                        Grid.SetColumn(resultGrid, 0);
                                        Grid.SetColumnSpan(resultGrid, 3);
                                        newGrid.Children.Add(resultGrid);

                                        row++;
                                    }

                                }
                            }

                            // Action buttons are queued in customButton. Each is drawn later in
                            // its own striped row, in the order added, with RESET TEST added last.
                            if (deviceTest.DeviceType == typeof(IFingerprintScanner))
                            {
                                button = new Button { Style = adminMenuButton };
                                button.SetBinding(Button.CommandProperty, new Binding("ScanFingerprintCommand"));
                                item = new TextBlock { Text = fpButtonText.ToUpper(), Style = toolsMenuTextBlock };
                                button.Content = item;
                                customButton.Add(button);
                            }

                            if (deviceTest.DeviceType == typeof(ISensorBoard))
                            {
                                button = new Button { Style = adminMenuButton };
                                button.SetBinding(Button.CommandProperty, new Binding("RefreshSensorBoardCommand"));
                                item = new TextBlock { Text = "REFRESH SENSOR BOARD READING", Style = toolsMenuTextBlock };
                                button.Content = item;
                                customButton.Add(button);
                            }

                            if (deviceTest.DeviceType == typeof(NetworkTest))
                            {
                                button = new Button { Style = adminMenuButton };
                                button.SetBinding(Button.CommandProperty, new Binding("NetworkTestAllCommand"));
                                foreach (Test test in deviceTest.Tests!)
                                {
                                    button.SetBinding(Button.CommandParameterProperty, new Binding { Source = test });
                                }

                                item = new TextBlock { Text = "TEST ALL", Style = toolsMenuTextBlock };
                                button.Content = item;
                                customButton.Add(button);
                            }

                            // Rows without a DeviceType are the software checks, told apart only
                            // by DeviceName. These names must match the ones given in ViewLoaded
                            // and CreateTests.
                            if (deviceTest.DeviceType == null)
                            {
                                if (deviceTest.DeviceName == "PRINTER")
                                {
                                    button = new Button { Style = adminMenuButton };
                                    button.SetBinding(Button.CommandProperty, new Binding("TestPrinterCommand"));
                                    item = new TextBlock { Text = "SEND TEST PRINT", Style = toolsMenuTextBlock };
                                    button.Content = item;
                                    customButton.Add(button);
                                }
                                if (deviceTest.DeviceName == "SOUND")
                                {
                                    button = new Button { Style = adminMenuButton };
                                    button.SetBinding(Button.CommandProperty, new Binding("TestSoundCommand"));
                                    item = new TextBlock { Text = "PLAY SOUND", Style = toolsMenuTextBlock };
                                    button.Content = item;
                                    customButton.Add(button);
                                }
                                if (deviceTest.DeviceName == "UDPMESSAGE")
                                {
                                    button = new Button { Style = adminMenuButton };
                                    button.SetBinding(Button.CommandProperty, new Binding("SendMessageCommand"));
                                    item = new TextBlock { Text = "SEND MESSAGE", Style = toolsMenuTextBlock };
                                    button.Content = item;

                                    customButton.Add(button);
                                }
                            }
                        }

                        // The reset parameter follows how rows are identified: the name for
                        // untyped rows and the type otherwise. ResetTest branches on which of the
                        // two it receives.
                        if (deviceTest.Status != TestStatus.IGNORE)
                        {
                            button = new Button { Style = adminMenuButton };
                            button.SetBinding(Button.CommandProperty, new Binding("ResetTestCommand"));
                            if (deviceTest.DeviceType == null)
                            {
                                button.SetBinding(Button.CommandParameterProperty, new Binding { Source = deviceTest.DeviceName });
                            }
                            else
                            {
                                button.SetBinding(Button.CommandParameterProperty, new Binding { Source = deviceTest.DeviceType });
                            }

                            item = new TextBlock { Text = "RESET TEST", Style = toolsMenuTextBlock };
                            button.Content = item;
                            customButton.Add(button);
                        }

                        // Each queued button gets its own row in the middle column, striped like
                        // the test rows above it.
                        foreach (Button b in customButton)
                        {
                            newGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                            brush = row % 2 == 0 ? COLOR_WHITE : BLACK;

                            for (int a = 0; a < 3; a++)
                            {
                                border = new Border()
                                {
                                    BorderBrush = BLACK,
                                    Background = row % 2 == 0 ? BLUE : Brushes.Transparent,
                                    BorderThickness = new Thickness(1)
                                };

                                Grid.SetRow(border, row);
                                Grid.SetColumn(border, a);
                                newGrid.Children.Add(border);
                            }

                            Grid.SetRow(b, row);
                            Grid.SetColumn(b, 1);
                            newGrid.Children.Add(b);

                            row++;
                        }

                        TestsPanel.Children.Add(newGrid);
                        TestsPanel.Children.Add(new Rectangle { Fill = BLACK, Height = 4 });
                        TestsPanel.Children.Add(new Rectangle { Fill = Brushes.Transparent, Height = 12 });


                    }
                }
            });


        }

        /// <summary>
        /// Only changes the fingerprint button caption and redraws. The caption returns to
        /// SCAN_FINGERPRINT when a fingerprint result reaches DeviceTestsActivity_TestPerformed.
        /// </summary>
        private void StartFPCapture() 
        {
            fpButtonText = languageService.GetValue("WAITING");

            Application.Current.Dispatcher.Invoke(() =>
            {
                DisplayTests();

            });
        }

        /// <summary>
        /// Asks the activity for fresh readings. Door and temperature values reported through
        /// TestPerformed are applied in DeviceTestsActivity_TestPerformed.
        /// </summary>
        private void RefreshSensorBoard()
        {
            deviceTestsActivity.RefreshSensorBoard();
        }

        /// <summary>
        /// Builds a Reverse request from the current Transaction, carrying over method, sale,
        /// swipes, barcode and token. The id is the ClientTxnId extracted from TransactionResult,
        /// not Transaction.TransactionId. Transaction and its TransactionResult must be set, as
        /// they are whenever the REVERSE button is drawn.
        /// </summary>
        private void ReverseTransaction()
        {
            Regex regEx = new Regex(@"\<ClientTxnId\>(.*)\</ClientTxnId\>");
            Match match = regEx.Match(Transaction.TransactionResult);

            TransactionData reverseData = new TransactionData()
            {
                TransactionType = TransactionType.Reverse,
                TransactionMethod = Transaction.TransactionMethod,
                TransactionId = match.Groups[1].ToString(),
                Sale = Transaction.Sale,
                CardSwipes = Transaction.CardSwipes,
                Barcode = Transaction.Barcode,
                Token = Transaction.Token
            };

            deviceTestsActivity.TestTransactionReverse(reverseData);
        }

        /// <summary>
        /// Validates the amount box, writes guidance into every test's Result, and starts the test
        /// transaction only for a valid amount. Any letter gives the numbers-only message. Text
        /// that fails decimal.TryParse or falls outside (0, 1] gives the range message. Empty text
        /// becomes 1. For example, 0.25 and 1 pass, while 1.01 and -0.5 get the range message and
        /// abc the letters message.
        /// </summary>
        private void TestingTransaction()
        {
            DeviceTest test = DeviceTests!.Where(x => x.DeviceType == typeof(IMagneticStripeReader) && x.DeviceName == "TRANSACTION TESTS").FirstOrDefault()!;
            if (!string.IsNullOrEmpty(TestTextbox!.Text))
            {
                if (TestTextbox.Text.Any(x => char.IsLetter(x)))
                {
                    string result = "PLEASE ENTER AMOUNT-ONLY NUMBERS";

                    test.Tests!.ForEach(x =>
                    {
                        {
                            x.Result = result;
                        }
                    });

                    DisplayTests();
                    return;
                }
            }
            
            if (!string.IsNullOrEmpty(TestTextbox.Text))
            {
                // decimal.TryParse uses the current culture, so the accepted decimal and group
                // separators follow the kiosk's culture settings.
                if (!decimal.TryParse(TestTextbox.Text, out decimal amount) || amount > Decimal.One || amount <= 0)
                {
                    string result = "PLEASE ENTER AMOUNT BETWEEN $0 AND $1 (NOT $0)";

                    test.Tests!.ForEach(x =>
                    {
                        {
                            x.Result = result;
                        }
                    });

                    DisplayTests();
                    return;
                }
            }

            if (string.IsNullOrEmpty(TestTextbox.Text))
            {
                // An empty box defaults to 1, and the value is written back so the guidance text
                // and the amount sent both read 1.
                TestTextbox.Text = "1";
            }


            string updatedResult = "FOR $" + TestTextbox.Text + " TRANSACTION, SWIPE THE CARD NOW";

            test.Tests!.ForEach(x =>
            {
                {
                    x.Result = updatedResult;
                }
            });

            // The amount goes to the activity as the box's text, not the parsed decimal. The
            // TestPerformed handler updates this row when an event names TRANSACTION TESTS.
            deviceTestsActivity.TestTransaction(TestTextbox.Text);
            DisplayTests();
        }

        /// <summary>
        /// Sends one canceled sale record whose single product name carries the kiosk NAME and the
        /// configured subnet address and port, then grades the test by udp.Result. True gives
        /// PASSED and online. False gives FAILED but still online. An exception leaves FAILED,
        /// offline and an empty Result.
        /// </summary>
        private void SendUdpMessage()
        {
            TestStatus status = TestStatus.FAILED;
            bool online = false;
            string result = string.Empty;

            List<DeviceTest> deviceTests = DeviceTests;
            // Untyped rows are matched by name only.
            DeviceTest? test = deviceTests!.Where(x => x.DeviceType == null && x.DeviceName == "UDPMESSAGE").FirstOrDefault()!;

            try
            {
                string name = configurationService.GetValue(Service.Configuration.Enums.SettingNames.NAME)!;

                string UDPMessagePort = configurationService.GetValue(Service.Configuration.Enums.SettingNames.UDPMESSAGE_PORT)!;
                string UDPMessageSubnetAddress = configurationService.GetValue(Service.Configuration.Enums.SettingNames.UDPMESSAGE_SUBNETADDRESS)!;

                Service.UdpMessage.SaleData data = new SaleData()
                {
                    Canceled = true,
                    AddedProduct = false,
                    Processed = DateTime.Now,
                    Products = new List<ProductData>()
                    {
                        new ProductData
                        {
                            Count = 1,
                            Name = $"{name} - {UDPMessageSubnetAddress} : {UDPMessagePort}",
                            Price = ""
                        }
                    }
                };

                udp.SendMessage(new List<SaleData> { data });

                if (udp.Result)
                {
                    status = TestStatus.PASSED;
                    online = true;
                    result = "SEND UDPMESSAGE SUCCESSFUL";
                }
                else
                {
                    status = TestStatus.FAILED;
                    online = true;
                    result = "SEND UDPMESSAGE FAILED";
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attmpeting to send sales messages out");
            }

            // Every test in the row gets the same Result and outcome through UpdateTest, before
            // the list is reassigned and the panel redrawn.
            test.Tests!.ForEach(x =>
            {
                {
                    x.Result = result;
                    test.UpdateTest(x, status, online);
                }
            });

            DeviceTests = deviceTests;
            DisplayTests();
        }

        #region TEST PRINTER

        /// <summary>
        /// Prints the BuildVisualElement visual to the local default print queue. PASSED means
        /// PrintVisual returned without an exception. With no default queue the test stays FAILED
        /// with an empty Result, and an exception is logged with that same outcome.
        /// </summary>
        private void TestPrinter()
        {
            TestStatus status = TestStatus.FAILED;
            bool online = false;
            string result = string.Empty;

            List<DeviceTest> deviceTests = DeviceTests;
            DeviceTest? test = deviceTests!.Where(x => x.DeviceType == null && x.DeviceName == "PRINTER").FirstOrDefault()!;

            try
            {
                LocalPrintServer ps = new LocalPrintServer();
                PrintQueue pq = ps.DefaultPrintQueue;

                if (pq != null)
                {
                    // PageMediaSize takes 1/96-inch units, so 264 by 960 asks for a 2.75 by 10
                    // inch portrait page.
                    PrintDialog dialog = new PrintDialog
                    {
                        PrintQueue = pq,
                        PrintTicket =
                        {
                            PageMediaSize = new PageMediaSize(264, 960),
                            PageOrientation = PageOrientation.Portrait
                        }
                    };

                    // The job name is Print_ followed by month, day and four-digit year, an
                    // underscore, then 24-hour hours, minutes and seconds.
                    dialog.PrintVisual(BuildVisualElement(), "Print_" + DateTime.Now.ToString("MMddyyyy_HHmmss"));

                    status = TestStatus.PASSED;
                    online = true;
                    result = "PRINT TEST SUCCESSFUL";
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex, "An exception occurred while attempting to print");
            }

            test.Tests!.ForEach(x =>
            {
                {
                    x.Result = result;
                    test.UpdateTest(x, status, online);
                }
            });

            DeviceTests = deviceTests;
            DisplayTests();
        }

        #endregion

        #region TEST SOUND

        /// <summary>
        /// Plays a wave file through the App's shared MediaPlayer. PASSED means Open and Play were
        /// called without an exception. WPF's MediaPlayer opens media asynchronously and reports
        /// load failures through events, so a pass does not confirm that sound played.
        /// </summary>
        private void TestSound()
        {
            TestStatus status = TestStatus.FAILED;
            bool online = false;
            string result = string.Empty;

            List<DeviceTest> deviceTests = DeviceTests;
            DeviceTest? test = deviceTests!.Where(x => x.DeviceType == null && x.DeviceName == "SOUND").FirstOrDefault()!;

            try
            {
                // MediaPlayer is a DispatcherObject, so these calls go through the UI dispatcher.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    (Application.Current as App).MediaPlayer.Open(new Uri(@"Sounds/TransactionCanceled.wav", UriKind.Relative));
                    (Application.Current as App).MediaPlayer.Play();
                });

                status = TestStatus.PASSED;
                online = true;
                result = "SOUND TEST SUCCESSFUL";
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to play sound.");
            }

            test.Tests!.ForEach(x =>
            {
                {
                    x.Result = result;
                    test.UpdateTest(x, status, online);
                }
            });

            DeviceTests = deviceTests;
            DisplayTests();
        }

        #endregion

        /// <summary>
        /// Applies results raised by the activity. e.Results is an untyped list: the last bool
        /// decides pass or fail, the last int is the bill value, the last string the message or
        /// door state, and the last Dictionary&lt;int, string&gt; the temperatures. The event's
        /// DeviceType picks which rows change. The panel is then redrawn through the dispatcher,
        /// whichever thread raised the event.
        /// </summary>
        private void DeviceTestsActivity_TestPerformed(object sender, DeviceTestResult e)
        {
            bool testPassed = false;
            int? value = null;
            string result = string.Empty;
            Dictionary<int, string> temps = null;

            List<DeviceTest> deviceTests = DeviceTests!;
            
            if (e.Results != null)
            {
                foreach (object o in e.Results)
                {
                    if (o is bool) { testPassed = (bool)o; }
                    if (o is int) { value = (int)o; }
                    if (o is string) { result = (string)o; }
                    if (o is Dictionary<int, string>) { temps = (Dictionary<int, string>)o; }
                }
            }


            // Swipe, scan and fingerprint results mark each test of the matching rows PASSED or
            // FAILED by the bool, and copy the string into Result.
            if (e.DeviceType == typeof(IBarcodeScanner) || e.DeviceType == typeof(IMagneticStripeReader) || e.DeviceType == typeof(IFingerprintScanner) || e.DeviceType == typeof(ICastlesTerminal))
            {

                if (e.DeviceType == typeof(IMagneticStripeReader))
                {
                    // Card device types own two rows. A TestName of TRANSACTION TESTS updates only
                    // the transaction row; any other name updates the remaining rows of that type,
                    // such as MAGNETIC STRIPE READER or CASTLES READER.
                    if (e.TestName == "TRANSACTION TESTS")
                    {
                        deviceTests.Where(x => x.DeviceType == e.DeviceType && x.DeviceName == e.TestName).ToList().ForEach(x =>
                        {
                            x.Tests.ForEach(y =>
                            {
                                y.Result = result;
                                x.UpdateTest(y, testPassed ? TestStatus.PASSED : TestStatus.FAILED);
                            });
                        });
                    }
                    else
                    {
                        deviceTests.Where(x => x.DeviceType == e.DeviceType && x.DeviceName != "TRANSACTION TESTS").ToList().ForEach(x =>
                        {
                            x.Tests.ForEach(y =>
                            {
                                y.Result = result;
                                x.UpdateTest(y, testPassed ? TestStatus.PASSED : TestStatus.FAILED);
                            });
                        });
                    }
                }
                else if(e.DeviceType == typeof(ICastlesTerminal))
                {
                    if (e.TestName == "TRANSACTION TESTS")
                    {
                        deviceTests.Where(x => x.DeviceType == e.DeviceType && x.DeviceName == e.TestName).ToList().ForEach(x =>
                        {
                            x.Tests.ForEach(y =>
                            {
                                y.Result = result;
                                x.UpdateTest(y, testPassed ? TestStatus.PASSED : TestStatus.FAILED);
                            });
                        });
                    }
                    else
                    {
                        deviceTests.Where(x => x.DeviceType == e.DeviceType && x.DeviceName != "TRANSACTION TESTS").ToList().ForEach(x =>
                        {
                            x.Tests.ForEach(y =>
                            {
                                y.Result = result;
                                x.UpdateTest(y, testPassed ? TestStatus.PASSED : TestStatus.FAILED);
                            });
                        });
                    }
                }
                else
                {
                    deviceTests.Where(x => x.DeviceType == e.DeviceType).ToList().ForEach(x =>
                    {
                        x.Tests.ForEach(y =>
                        {
                            y.Result = result;
                            x.UpdateTest(y, testPassed ? TestStatus.PASSED : TestStatus.FAILED);
                        });
                    });
                }
                // A fingerprint result restores the button caption that StartFPCapture changed to
                // WAITING.
                if (e.DeviceType == typeof(IFingerprintScanner))
                {
                    fpButtonText = languageService.GetValue("SCAN_FINGERPRINT");
                }
            }

            // A bill event with value 20 marks the $20 test PASSED with Result $20.00 INSERTED. A
            // value with no matching test changes nothing, and an event without an int is ignored.
            if (e.DeviceType == typeof(IBillValidator))
            {
                if (value != null)
                {
                    // This check spans all rows, and the sensor board's temperature tests also
                    // have int parameters, so it passes whenever those rows exist.
                    if (deviceTests.Any(x => x.Tests.Any(y => y.TestParameter != null && y.TestParameter is int)))
                    {
                        deviceTests.Where(x => x.DeviceType == e.DeviceType).ToList().ForEach(x =>
                        {
                            // The cast needs every test in the bill validator row to have an int
                            // TestParameter, which CreateTests provides.
                            x.Tests.Where(x1 => ((int)x1.TestParameter!) == value).ToList().ForEach(x2 =>
                            {
                                x2.Result = $"${value}.00 INSERTED";
                                x.UpdateTest(x2, TestStatus.PASSED);
                            });
                        });
                    }
                }
            }

            // A sensor event can carry a door state, temperatures, or both, and each part is
            // applied on its own.
            if (e.DeviceType == typeof(ISensorBoard))
            {
                if (!string.IsNullOrEmpty(result))
                {
                    deviceTests.Where(x => x.DeviceType == e.DeviceType).ToList().ForEach(x =>
                    {
                        // Door matching compares TestParameter.ToString() with the string; for
                        // example, OPENED marks the DOOR OPENED test and sets its Result to DOOR
                        // OPENED. Temperature tests take part in this comparison too, through the
                        // text of their numbers.
                        x.Tests.Where(x1 => x1.TestParameter.ToString() == result).ToList().ForEach(x2 =>
                        {
                            x2.Result = "DOOR " + result;
                            x.UpdateTest(x2, TestStatus.PASSED);
                        });
                    });
                }

                // Each non-empty dictionary entry updates the temperature test whose int parameter
                // equals its key; for example, key 3 writes its value as the Result of TEMPERATURE
                // SENSOR #3 and marks it PASSED. Empty values leave their test unchanged.
                if (temps != null)
                {
                    deviceTests.Where(x => x.DeviceType == e.DeviceType).ToList().ForEach(x =>
                    {
                        foreach (KeyValuePair<int, string> tmp in temps)
                        {
                            if (!string.IsNullOrEmpty(tmp.Value))
                            {
                                x.Tests.Where(x1 => x1.TestParameter is int && (int)x1.TestParameter == tmp.Key).ToList().ForEach(x2 =>
                                {
                                    x2.Result = tmp.Value;
                                    x.UpdateTest(x2, TestStatus.PASSED);
                                });
                            }
                        }
                    });
                }
            }

            // This is the same list instance, reassigned to raise PropertyChanged.
            DeviceTests = deviceTests;

            Application.Current.Dispatcher.Invoke(() =>
            {
                DisplayTests();

            });

        }

        /// <summary>
        /// Broadcasts an AdministrativeMenuMessage naming AdminConfigurationControl; whatever is
        /// registered for that message does the navigation.
        /// </summary>
        private void GotoConfigurationMenu()
        {
            WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage { UserControlType = typeof(AdminConfigurationControl), Notification = "OpenConfigMenu" });
        }

        /// <summary>
        /// Broadcasts an AdministrativeMenuMessage naming AdminMainMenuControl for the registered
        /// recipient to act on.
        /// </summary>
        private void GotoAdministrativeMenu()
        {
            WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage { UserControlType = typeof(AdminMainMenuControl), Notification = "OpenAdminMainMenu" });
        }

        #region HERCULES - HEARTLAND

        /// <summary>
        /// Grades the test from the pairs returned by StoredValueAccountDetailsNetwork for the
        /// empty transactionDto. Each pair overwrites the status: Pass gives PASSED, Timed Out
        /// gives INCOMPLETE, and any other key FAILED, so the last pair decides; Pass followed by
        /// Timed Out ends INCOMPLETE. No pairs leaves the status as it was, which is RUNNING when
        /// reached from NetworkIndTests.
        /// </summary>
        private void HerculesTest(Test test)
        {
            Heartland heartland = new Heartland(configurationService, creditHandlerService);

            foreach (KeyValuePair<string, string> keyValue in heartland.StoredValueAccountDetailsNetwork(transactionDto))
            {
                if (keyValue.Key == "Pass")
                {
                    test.Status = TestStatus.PASSED;
                }
                else if (keyValue.Key == "Timed Out")
                {
                    test.Status = TestStatus.INCOMPLETE;
                }
                else
                {
                    test.Status = TestStatus.FAILED;
                }
            }

            DisplayTests();
        }

        #endregion

        #region UPT1000 - LYNX

        /// <summary>
        /// PASSED when the ping succeeds. Otherwise it becomes FAILED only if errorMessage holds an
        /// entry keyed by the same base address passed to Ping; if not, the status is left
        /// unchanged. errorMessage is cleared after the redraw, so the next test starts empty.
        /// </summary>
        private void LynxTest(Test test)
        {
            if (NetworkTester.Ping(@"https://lynx.nayax.com/Operational/", "v1/cards/12345/credit", new Dictionary<string, string>() { { "", "" } }, errorMessage))
            {
                test.Status = TestStatus.PASSED;
            }
            else
            {
                foreach (KeyValuePair<string, string> keyValue in errorMessage)
                {
                    if (keyValue.Key == @"https://lynx.nayax.com/Operational/")
                    {
                        test.Status = TestStatus.FAILED;
                    }
                }
            }
            DisplayTests();
            errorMessage.Clear();
        }

        #endregion

        #region HEARTLAND

        /// <summary>
        /// Uses the same key-by-key grading as HerculesTest, applied to the pairs from
        /// TestHeartlandCredentials, so the last pair decides and no pairs leave the status
        /// unchanged.
        /// </summary>
        private void HeartlandTest(Test test)
        {
            Heartland heartland = new Heartland(configurationService, creditHandlerService);

            foreach (KeyValuePair<string, string> keyValue in heartland.TestHeartlandCredentials())
            {
                if (keyValue.Key == "Pass")
                {
                    test.Status = TestStatus.PASSED;
                }
                else if (keyValue.Key == "Timed Out")
                {
                    test.Status = TestStatus.INCOMPLETE;
                }
                else
                {
                    test.Status = TestStatus.FAILED;
                }
            }

            DisplayTests();
        }

        #endregion

        #region TEAMVIEWER

        /// <summary>
        /// A successful ping gives PASSED, or INCOMPLETE when httpClient.Timeout is above 180
        /// seconds. A failed ping gives FAILED only when errorMessage has an entry under the base
        /// address that was pinged; otherwise the status stays as it was.
        /// </summary>
        private void TeamViewerTest(Test test)
        {
            if (NetworkTester.Ping(@"https://webapi.teamviewer.com/", "api/v1/ping", new Dictionary<string, string>() { { "", "" } }, errorMessage))
            {
                if (httpClient.Timeout > TimeSpan.FromSeconds(180))
                {
                    test.Status = TestStatus.INCOMPLETE;
                }
                else
                {
                    test.Status = TestStatus.PASSED;
                }

            }
            else
            {
                foreach (KeyValuePair<string, string> keyValue in errorMessage)
                {
                    if (keyValue.Key == @"https://webapi.teamviewer.com/")
                    {
                        test.Status = TestStatus.FAILED;
                    }
                }
            }

            DisplayTests();
            errorMessage.Clear();
        }
        #endregion

        #region EQUIPMENT-API

        /// <summary>
        /// Follows the LynxTest pattern, with one extra header on the ping request. The FAILED
        /// lookup uses the same base address string as the ping, so the two must change together.
        /// </summary>
        private void EquApiTest(Test test)
        {

            if (NetworkTester.Ping(@"https://equipment-api.talmemex.com/", "api/Ping", new Dictionary<string, string>() { { "api-version", "3.1" } }, errorMessage))
            {
                test.Status = TestStatus.PASSED;
            }
            else
            {
                foreach (KeyValuePair<string, string> keyValue in errorMessage)
                {
                    if (keyValue.Key == @"https://equipment-api.talmemex.com/")
                    {
                        test.Status = TestStatus.FAILED;
                    }
                }
            }
            DisplayTests();
            errorMessage.Clear();
        }

        #endregion

        /// <summary>
        /// Marks the test RUNNING and redraws before dispatching; each case then sets the final
        /// status and redraws again. From TestAllNetwork's tasks the RUNNING state can render while
        /// the ping runs. From the single-test button the UI thread stays busy until the test
        /// returns.
        /// </summary>
        private void NetworkIndTests(Test test)
        {
            test.Status = TestStatus.RUNNING;
            DisplayTests();
            switch (test.Description)
            {
                case "Equipment-api.talmemex.com":
                    EquApiTest(test);
                    break;
                case "*.teamviewer.com":
                    TeamViewerTest(test);
                    break;
                case "*.heartlandportico.com":
                     HeartlandTest(test);
                    break;
                case "hercules.talvenome.com":
                    HerculesTest(test);
                    break;
                case "Lynx":
                    LynxTest(test);
                    break;
            }
        }

        private void TestAllNetwork()
        {
            // Each network test runs on its own task. The tasks take turns because they share
            // errorMessage, and their results appear in completion order. This throws if
            // DeviceTests has no NetworkTest row.
            DeviceTests.Where(x => x.DeviceType == typeof(NetworkTest)).FirstOrDefault()!.Tests.ForEach(x =>
            {
                // StartNew runs each test on the thread pool. Their redraws go through
                // DisplayTests' dispatcher call, so the panel is only touched on the UI thread.
                Task.Factory.StartNew(() =>
                {
                    // While one task holds the lock, the others block their pool threads. The lock
                    // also covers the errorMessage.Clear at the end of each test, so a test never
                    // reads entries left by another.
                    lock (errorMessage)
                    {
                        NetworkIndTests(x);
                    }
                });

            });

        }
    }
}
