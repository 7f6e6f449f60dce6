/*
 * Backs the kiosk operator menu screen. When the view loads, it reads device, network,
 * configuration and language data into bindable properties, then keeps them current with two
 * timers. A 3-second timer refreshes the clock, the IP address, the last-event times and the
 * pending transaction count. A 1-second timer runs only when a real sensor board is present; it
 * reloads five temperature slots and recolours them. Commands either send dialog messages through
 * WeakReferenceMessenger or act directly: unlock a sensor, copy values to the clipboard or switch
 * °F/°C. ViewLoaded and ViewUnloaded must alternate because they attach and detach the timer
 * handlers.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Middleware;
using Service.TemperatureMonitor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ui.Kiosk
{
    /// <summary>
    /// Exposes a fixed set of five temperature slots, T1 to T5. Each slot is spread over parallel
    /// properties: reading, raw value, setting, areas, unlock visibility, colour and countdown.
    /// Slot numbers match TemperatureMonitor ids 1 to 5 and the keys of the temperature dictionary.
    /// </summary>
    public class OperatorMenuViewModel : ObservableObject
    {
        private StackPanel _hardwareContent;
        private string _currentDate;
        private string _kioskNameText;
        private string _kioskTVIDText;
        private string _creditHandlerValue;
        private string _serialNumberValue;
        private string _ipAddressValue;
        private string _msrValue;
        private string _doorStateValue;
        private string _lastProductUpdateValue;
        private string _lastCollectionPostedValue;
        private string _lastSalePostedValue;
        private string _pendingTransactionsValue;
        private string _kioskBuild;
        private string _windowsVersion;
        private string _offText;
        /// <summary>
        /// _t1Temp to _t5Temp hold the formatted reading with its unit, or OffText when the sensor
        /// gives no value.
        /// </summary>
        private string _t1Temp;
        private string _t2Temp;
        private string _t3Temp;
        private string _t4Temp;
        private string _t5Temp;
        /// <summary>
        /// _t1 to _t5 hold the bare number of the current reading in the selected unit, with no
        /// unit symbol. A missing reading becomes an empty string, because a null decimal? gives ""
        /// from ToString.
        /// </summary>
        private string _t1;
        private string _t2;
        private string _t3;
        private string _t4;
        private string _t5;
        private string _t1Setting;
        private string _t2Setting;
        private string _t3Setting;
        private string _t4Setting;
        private string _t5Setting;
        private string _t1Area;
        private string _t2Area;
        private string _t3Area;
        private string _t4Area;
        private string _t5Area;
        /// <summary>
        /// Unlock buttons show only for monitors that report Locked. Hidden keeps their layout
        /// space, while the no-sensor path uses Collapsed instead.
        /// </summary>
        private Visibility _t1Unlock;
        private Visibility _t2Unlock;
        private Visibility _t3Unlock;
        private Visibility _t4Unlock;
        private Visibility _t5Unlock;
        /// <summary>
        /// These two are always set as opposites, so either the temperature panel or the no-sensor
        /// message is visible.
        /// </summary>
        private Visibility tempatatureOnVisibility;
        private Visibility tempatatureOffVisibility;
        /// <summary>
        /// Marks a date that was never recorded; RunUpdate compares each last-event time to it to
        /// choose the "No ..." texts. It is set in ViewLoaded before the update timer starts.
        /// </summary>
        private DateTime DTDefault;
        private Visibility ucbVisibility;

        private string lastHeartbeatLabelText;
        private string lastHeartbeatText;

        private string _operatorMenuText;
        private string _informationText;
        private string _kioskBuildText;
        private string _windowsVersionText;
        private string _creditHandlerText;
        private string _serialNumberText;
        private string _ipText;
        private string _msrSerialNumberText;
        private string _doorStateText;
        private string _lastProductUpdateText;
        private string _lastCollectionPostedText;
        private string _lastSalePostedText;
        private string _pendingTransactionsText;
        private string _temperaturesText;
        private string _settingsText;
        private string _areasText;
        private string _unlockText;
        private string _dataSyncText;
        private string _sendCollectionsText;
        private string _restartServicesText;
        private string _restartSystemText;
        private string _exitOperatorMenuText;
        private string _adminMenuText;
        private string _veInfoText;
        private string noSensorText;

        /// <summary>
        /// Per-slot colour: red above the monitor's Max, green at or below it, and black when the
        /// sensor gives no reading.
        /// </summary>
        private SolidColorBrush t1Foreground;
        private SolidColorBrush t2Foreground;
        private SolidColorBrush t3Foreground;
        private SolidColorBrush t4Foreground;
        private SolidColorBrush t5Foreground;
        /// <summary>
        /// Per-slot lockout countdown text, filled only while a slot is over its limit and not yet
        /// locked.
        /// </summary>
        private string t1CountDown;
        private string t2CountDown;
        private string t3CountDown;
        private string t4CountDown;
        private string t5CountDown;

        /// <summary>
        /// CountdownValues is rebuilt on every GetTemperatures call with one entry per monitor.
        /// CountdownValuesFinal starts empty in the constructor and is not filled in this class.
        /// </summary>
        private ObservableCollection<TempatureCountDown> countdownValues;
        private ObservableCollection<TempatureCountDown> countdownValuesFinal;

        public ICommand DataSyncCommand { get; private set; }
        public ICommand SendCollectionsCommand { get; private set; }
        public ICommand RestartCommand { get; private set; }
        public ICommand ExitOpMenuCommand { get; private set; }
        public ICommand AdminMenu { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand UnlockCommand { get; private set; }
        public ICommand HelpCommand { get; private set; }
        public ICommand ProductCommand { get; private set; }
        public ICommand TempatureButtonCommand { get; private set; }
        public ICommand CopyToSerialCommand { get; private set; }
        public ICommand CopyToNameCommand { get; private set; }
        public ICommand CopyToTVIDCommand { get; private set; }
        public ICommand ViewPOGCommand { get; private set; }
        /// <summary>
        /// t drives RunUpdate every 3000 ms and tUI drives TUI_Elapsed every 1000 ms. Both raise
        /// Elapsed on a thread-pool thread, not the UI thread.
        /// </summary>
        private Timer t;
        private Timer tUI;

        private IDeviceService deviceService;
        private IMiddlewareService middlewareService;
        private IConfigurationService configurationService;
        private ILanguageService languageService;
        private ITemperatureMonitorService tempMonitorService;
        private string workingText;
        /// <summary>
        /// Holds "F" or "C". GetTemperatures converts from Fahrenheit only when it is "C", and
        /// DisplayTemp picks the unit suffix from it.
        /// </summary>
        private string SelectedTempature;

        private ICreditHandlerService creditHandlerService;
        private DataModel.Repositories.IEquipmentRepository repository;

        private ISensorBoard sensorBoard;


        /// <summary>
        /// Latest readings keyed by monitor id. Each GetTemperatures call replaces it and
        /// DisplayCountdownAndProgressBar reads it afterwards, so it stays null until the first
        /// call.
        /// </summary>
        private Dictionary<int, decimal?> temps;
        /// <summary>
        /// Formatted TeamViewer id or "Not Installed". It is kept so CopyToTVID copies the id
        /// without the "(TVID: ...)" wrapper shown on screen.
        /// </summary>
        private string teamViewerId;

        /// <summary>
        /// Date and time text, set when the view loads and again on every RunUpdate tick.
        /// </summary>
        public string CurrentDate
        {
            get { return _currentDate; }
            set { _currentDate = value; OnPropertyChanged("CurrentDate"); }
        }

        public string KioskNameText
        {
            get { return _kioskNameText; }
            set { _kioskNameText = value; OnPropertyChanged("KioskNameText"); }
        }

        public string KioskTVIDText
        {
            get { return _kioskTVIDText; }
            set { _kioskTVIDText = value; OnPropertyChanged("KioskTVIDText"); }
        }

        public string CreditHandlerValue
        {
            get { return _creditHandlerValue; }
            set { _creditHandlerValue = value; OnPropertyChanged("CreditHandlerValue"); }
        }

        public string SerialNumberValue
        {
            get { return _serialNumberValue; }
            set { _serialNumberValue = value; OnPropertyChanged("SerialNumberValue"); }
        }

        public string IPAddressValue
        {
            get { return _ipAddressValue; }
            set { _ipAddressValue = value; OnPropertyChanged("IPAddressValue"); }
        }

        public string MSRValue
        {
            get { return _msrValue; }
            set { _msrValue = value; OnPropertyChanged("MSRValue"); }
        }

        public string DoorStateValue
        {
            get { return _doorStateValue; }
            set { _doorStateValue = value; OnPropertyChanged("DoorStateValue"); }
        }

        public string LastProductUpdateValue
        {
            get { return _lastProductUpdateValue; }
            set { _lastProductUpdateValue = value; OnPropertyChanged("LastProductUpdateValue"); }
        }

        public string LastCollectionPostedValue
        {
            get { return _lastCollectionPostedValue; }
            set { _lastCollectionPostedValue = value; OnPropertyChanged("LastCollectionPostedValue"); }
        }

        public string LastHeartbeatLabelText
        {
            get { return lastHeartbeatLabelText; }
            set { lastHeartbeatLabelText = value; OnPropertyChanged("LastHeartbeatLabelText"); }

        }

        public string LastHeartbeatText
        {
            get { return lastHeartbeatText; }
            set { lastHeartbeatText = value; OnPropertyChanged("LastHeartbeatText"); }

        }

        public string LastSalePostedValue
        {
            get { return _lastSalePostedValue; }
            set { _lastSalePostedValue = value; OnPropertyChanged("LastSalePostedValue"); }
        }

        public string PendingTransactionsValue
        {
            get { return _pendingTransactionsValue; }
            set { _pendingTransactionsValue = value; OnPropertyChanged("PendingTransactionsValue"); }
        }

        public string KioskBuild
        {
            get { return _kioskBuild; }
            set { _kioskBuild = value; OnPropertyChanged("KioskBuild"); }
        }

        public string WindowsVersion
        {
            get { return _windowsVersion; }
            set { _windowsVersion = value; OnPropertyChanged("WindowsVersion"); }
        }

        public string OffText
        {
            get { return _offText; }
            set { _offText = value; OnPropertyChanged("OffText"); }
        }

        public string T1Temp
        {
            get { return _t1Temp; }
            set { _t1Temp = value; OnPropertyChanged("T1Temp"); }
        }

        public string T2Temp
        {
            get { return _t2Temp; }
            set { _t2Temp = value; OnPropertyChanged("T2Temp"); }
        }

        public string T3Temp
        {
            get { return _t3Temp; }
            set { _t3Temp = value; OnPropertyChanged("T3Temp"); }
        }

        public string T4Temp
        {
            get { return _t4Temp; }
            set { _t4Temp = value; OnPropertyChanged("T4Temp"); }
        }

        public string T5Temp
        {
            get { return _t5Temp; }
            set { _t5Temp = value; OnPropertyChanged("T5Temp"); }
        }

        public string T1
        {
            get { return _t1; }
            set { _t1 = value; OnPropertyChanged("T1"); }
        }
        public string T2
        {
            get { return _t2; }
            set { _t2 = value; OnPropertyChanged("T2"); }
        }
        public string T3
        {
            get { return _t3; }
            set { _t3 = value; OnPropertyChanged("T3"); }
        }
        public string T4
        {
            get { return _t4; }
            set { _t4 = value; OnPropertyChanged("T4"); }
        }
        public string T5
        {
            get { return _t5; }
            set { _t5 = value; OnPropertyChanged("T5"); }
        }

        public string T1Setting
        {
            get { return _t1Setting; }
            set { _t1Setting = value; OnPropertyChanged("T1Setting"); }
        }

        public string T2Setting
        {
            get { return _t2Setting; }
            set { _t2Setting = value; OnPropertyChanged("T2Setting"); }
        }

        public string T3Setting
        {
            get { return _t3Setting; }
            set { _t3Setting = value; OnPropertyChanged("T3Setting"); }
        }

        public string T4Setting
        {
            get { return _t4Setting; }
            set { _t4Setting = value; OnPropertyChanged("T4Setting"); }
        }

        public string T5Setting
        {
            get { return _t5Setting; }
            set { _t5Setting = value; OnPropertyChanged("T5Setting"); }
        }

        public string T1Area
        {
            get { return _t1Area; }
            set { _t1Area = value; OnPropertyChanged("T1Area"); }
        }

        public string T2Area
        {
            get { return _t2Area; }
            set { _t2Area = value; OnPropertyChanged("T2Area"); }
        }

        public string T3Area
        {
            get { return _t3Area; }
            set { _t3Area = value; OnPropertyChanged("T3Area"); }
        }

        public string T4Area
        {
            get { return _t4Area; }
            set { _t4Area = value; OnPropertyChanged("T4Area"); }
        }

        public string T5Area
        {
            get { return _t5Area; }
            set { _t5Area = value; OnPropertyChanged("T5Area"); }
        }

        public Visibility T1Unlock
        {
            get { return _t1Unlock; }
            set { _t1Unlock = value; OnPropertyChanged("T1Unlock"); }
        }

        public Visibility T2Unlock
        {
            get { return _t2Unlock; }
            set { _t2Unlock = value; OnPropertyChanged("T2Unlock"); }
        }

        public Visibility T3Unlock
        {
            get { return _t3Unlock; }
            set { _t3Unlock = value; OnPropertyChanged("T3Unlock"); }
        }

        public Visibility T4Unlock
        {
            get { return _t4Unlock; }
            set { _t4Unlock = value; OnPropertyChanged("T4Unlock"); }
        }

        public Visibility T5Unlock
        {
            get { return _t5Unlock; }
            set { _t5Unlock = value; OnPropertyChanged("T5Unlock"); }
        }

        public Visibility TempatatureOnVisibility
        {
            get { return tempatatureOnVisibility; }
            set
            {
                tempatatureOnVisibility = value;
                OnPropertyChanged("TempatatureOnVisibility");
            }
        }

        public Visibility TempatatureOffVisibility
        {
            get { return tempatatureOffVisibility; }
            set
            {
                tempatatureOffVisibility = value;
                OnPropertyChanged("TempatatureOffVisibility");
            }
        }

        public Visibility UcbVisibility
        {
            get { return ucbVisibility; }
            set
            {
                ucbVisibility = value;
                OnPropertyChanged("UcbVisibility");
            }
        }

        public StackPanel HardwareContent
        {
            get { return _hardwareContent; }
            set { _hardwareContent = value; OnPropertyChanged("HardwareContent"); }
        }

        public string OperatorMenuText
        {
            get { return _operatorMenuText; }
            set { _operatorMenuText = value; OnPropertyChanged("OperatorMenuText"); }
        }
        public string InformationText
        {
            get { return _informationText; }
            set { _informationText = value; OnPropertyChanged("InformationText"); }
        }
        public string KioskBuildText
        {
            get { return _kioskBuildText; }
            set { _kioskBuildText = value; OnPropertyChanged("KioskBuildText"); }
        }
        public string WindowsVersionText
        {
            get { return _windowsVersionText; }
            set { _windowsVersionText = value; OnPropertyChanged("WindowsVersionText"); }
        }
        public string CreditHandlerText
        {
            get { return _creditHandlerText; }
            set { _creditHandlerText = value; OnPropertyChanged("CreditHandlerText"); }
        }
        public string SerialNumberText
        {
            get { return _serialNumberText; }
            set { _serialNumberText = value; OnPropertyChanged("SerialNumberText"); }
        }
        public string IPText
        {
            get { return _ipText; }
            set { _ipText = value; OnPropertyChanged("IPText"); }
        }
        public string MSRSerialNumberText
        {
            get { return _msrSerialNumberText; }
            set { _msrSerialNumberText = value; OnPropertyChanged("MSRSerialNumberText"); }
        }
        public string DoorStateText
        {
            get { return _doorStateText; }
            set { _doorStateText = value; OnPropertyChanged("DoorStateText"); }
        }
        public string LastProductUpdateText
        {
            get { return _lastProductUpdateText; }
            set { _lastProductUpdateText = value; OnPropertyChanged("LastProductUpdateText"); }
        }
        public string LastCollectionPostedText
        {
            get { return _lastCollectionPostedText; }
            set { _lastCollectionPostedText = value; OnPropertyChanged("LastCollectionPostedText"); }
        }
        public string LastSalePostedText
        {
            get { return _lastSalePostedText; }
            set { _lastSalePostedText = value; OnPropertyChanged("LastSalePostedText"); }
        }
        public string PendingTransactionsText
        {
            get { return _pendingTransactionsText; }
            set { _pendingTransactionsText = value; OnPropertyChanged("PendingTransactionsText"); }
        }
        public string TemperaturesText
        {
            get { return _temperaturesText; }
            set { _temperaturesText = value; OnPropertyChanged("TemperaturesText"); }
        }
        public string SettingsText
        {
            get { return _settingsText; }
            set { _settingsText = value; OnPropertyChanged("SettingsText"); }
        }
        public string AreasText
        {
            get { return _areasText; }
            set { _areasText = value; OnPropertyChanged("AreasText"); }
        }
        public string UnlockText
        {
            get { return _unlockText; }
            set { _unlockText = value; OnPropertyChanged("UnlockText"); }
        }
        public string DataSyncText
        {
            get { return _dataSyncText; }
            set { _dataSyncText = value; OnPropertyChanged("DataSyncText"); }
        }
        public string SendCollectionsText
        {
            get { return _sendCollectionsText; }
            set { _sendCollectionsText = value; OnPropertyChanged("SendCollectionsText"); }
        }
        public string RestartServicesText
        {
            get { return _restartServicesText; }
            set { _restartServicesText = value; OnPropertyChanged("RestartServicesText"); }
        }
        public string RestartSystemText
        {
            get { return _restartSystemText; }
            set { _restartSystemText = value; OnPropertyChanged("RestartSystemText"); }
        }
        public string ExitOperatorMenuText
        {
            get { return _exitOperatorMenuText; }
            set { _exitOperatorMenuText = value; OnPropertyChanged("ExitOperatorMenuText"); }
        }
        public string AdminMenuText
        {
            get { return _adminMenuText; }
            set { _adminMenuText = value; OnPropertyChanged("AdminMenuText"); }
        }
        public string VEInfoText
        {
            get { return _veInfoText; }
            set { _veInfoText = value; OnPropertyChanged("VEInfoText"); }
        }

        public string NoSensorText
        {
            get { return noSensorText; }
            set { noSensorText = value; OnPropertyChanged("NoSensorText"); }

        }

        public SolidColorBrush T1Foreground
        {
            get { return t1Foreground; }
            set { t1Foreground = value; OnPropertyChanged("T1Foreground"); }
        }
        public SolidColorBrush T2Foreground
        {
            get { return t2Foreground; }
            set { t2Foreground = value; OnPropertyChanged("T2Foreground"); }
        }
        public SolidColorBrush T3Foreground
        {
            get { return t3Foreground; }
            set { t3Foreground = value; OnPropertyChanged("T3Foreground"); }
        }
        public SolidColorBrush T4Foreground
        {
            get { return t4Foreground; }
            set { t4Foreground = value; OnPropertyChanged("T4Foreground"); }
        }
        public SolidColorBrush T5Foreground
        {
            get { return t5Foreground; }
            set { t5Foreground = value; OnPropertyChanged("T5Foreground"); }
        }
        public string T1CountDown
        {
            get { return t1CountDown; }
            set { t1CountDown = value; OnPropertyChanged("T1CountDown"); }
        }
        public string T2CountDown
        {
            get { return t2CountDown; }
            set { t2CountDown = value; OnPropertyChanged("T2CountDown"); }
        }
        public string T3CountDown
        {
            get { return t3CountDown; }
            set { t3CountDown = value; OnPropertyChanged("T3CountDown"); }
        }
        public string T4CountDown
        {
            get { return t4CountDown; }
            set { t4CountDown = value; OnPropertyChanged("T4CountDown"); }
        }
        public string T5CountDown
        {
            get { return t5CountDown; }
            set { t5CountDown = value; OnPropertyChanged("T5CountDown"); }
        }

        public ObservableCollection<TempatureCountDown> CountdownValues
        {
            get { return countdownValues; }
            set
            {
                countdownValues = value;
                OnPropertyChanged("CountdownValues");
            }
        }

        public ObservableCollection<TempatureCountDown> CountdownValuesFinal
        {
            get { return countdownValuesFinal; }
            set
            {
                countdownValuesFinal = value;
                OnPropertyChanged("CountdownValuesFinal");
            }
        }

        /// <summary>
        /// Stores the services and wires the commands. The timers are only created here, not
        /// started, so nothing refreshes until ViewLoaded runs. UnlockCommand is the only command
        /// that takes a parameter: the slot id as a string.
        /// </summary>
        public OperatorMenuViewModel(IDeviceService deviceService, 
            ITemperatureMonitorService tempMonitorService, 
            IMiddlewareService middlewareService, 
            ICreditHandlerService creditHandlerService,
            IConfigurationService configurationService, 
            ILanguageService languageService,
            DataModel.Repositories.IEquipmentRepository repository)
        {
            this.tempMonitorService = tempMonitorService;
            this.deviceService = deviceService;
            this.middlewareService = middlewareService;
            this.configurationService = configurationService;
            this.creditHandlerService = creditHandlerService;
            this.languageService = languageService;
            this.repository = repository;

            AdminMenu = new RelayCommand(OpenAdminMenu);
            DataSyncCommand = new RelayCommand(DataSync);
            ExitOpMenuCommand = new RelayCommand(ExitOpMenu);
            HelpCommand = new RelayCommand(Help);
            UnlockCommand = new RelayCommand<string>(Unlock);
            ProductCommand = new RelayCommand(ProductScreen);
            RestartCommand = new RelayCommand(Restart);
            SendCollectionsCommand = new RelayCommand(SendCollections);
            TempatureButtonCommand = new RelayCommand(ChangeTempature);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            CopyToSerialCommand = new RelayCommand(CopyToSerial);
            CopyToTVIDCommand = new RelayCommand(CopyToTVID);
            CopyToNameCommand = new RelayCommand(CopyToName);
            ViewPOGCommand = new RelayCommand(ViewPOG);

            t = new System.Timers.Timer(3000);
            tUI = new System.Timers.Timer(1000);

            // Fahrenheit is the starting unit; ViewLoaded resets it to "F" each time the view
            // appears.
            SelectedTempature = "F";

            CountdownValuesFinal = new ObservableCollection<TempatureCountDown>();
        }

        /// <summary>
        /// Fills every bindable value once and shows the "WORKING" placeholder for the values
        /// RunUpdate supplies on its first tick, three seconds later. It then starts the update
        /// timer and sets up the temperature panel.
        /// </summary>
        private void ViewLoaded()
        {
            var magstripereader = this.deviceService.GetDevice<IMagneticStripeReader>();
            var nayaxTerminal = this.deviceService.GetDevice<INayaxTerminal>();
            var castlesTerminal = this.deviceService.GetDevice<ICastlesTerminal>();

            var nameString = string.IsNullOrEmpty(this.middlewareService.ActivationCode) ? "" : $"(Activation Code: {this.middlewareService.ActivationCode})";
            var name = this.configurationService.GetValue(SettingNames.NAME);
            // Picks the name header. An empty middleware API key gives "UNREGISTERED", followed by
            // the activation code in parentheses when one exists. An unauthorized middleware gives
            // "UNAUTHORIZED" before the configured name. Otherwise the plain configured name is
            // shown.
            var middlewareAccess = string.IsNullOrEmpty(this.configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREAPIKEY)) ? $"UNREGISTERED {nameString}" : middlewareService.Unauthorized ? $"UNAUTHORIZED {name}" : name;
            var creditString = this.configurationService.GetValue(SettingNames.CREDITHANDLER_CLIENT);
            CurrentDate = $"{DateTime.Now.Date.ToShortDateString()} {DateTime.Now.ToShortTimeString()}";

            var teamviewerId = this.deviceService.GetTeamViewerId();
            // A TeamViewer id of 0 means none is installed. Otherwise the custom format groups the
            // digits in threes with spaces and pads to nine digits, so 1234567890 becomes "1 234
            // 567 890".
            this.teamViewerId = teamviewerId == 0 ? "Not Installed" : teamviewerId.ToString("# 000 000 000");

            KioskNameText = $"{middlewareAccess}";
            KioskTVIDText = $"(TVID: {this.teamViewerId})";
            CreditHandlerValue = creditString;
            SerialNumberValue = Common.SerialNumber.GetMacAddress();
            IPAddressValue = this.deviceService.GetIpAddress();

            // The magstripe reader serial is tried first, with the manufacturer serial appended in
            // parentheses when present, e.g. "A1 (M9)". The checks below then overwrite it, with a
            // Castles terminal taking precedence over a Nayax terminal. If all three are mocks,
            // MSRValue is left unset.
            if (!(magstripereader is MockMagneticStripeReader))
            {
                MSRValue = magstripereader.GetSerialNumber() + (!string.IsNullOrEmpty(magstripereader.GetMfgSerialNumber()) ? " (" + magstripereader.GetMfgSerialNumber() + ")" : string.Empty);
            }

            if (!(castlesTerminal is MockCastlesTerminal))
            {
                MSRValue = castlesTerminal.SerialNumber;
            }
            else if (!(nayaxTerminal is MockNayaxTerminal))
            {
                this.MSRValue = nayaxTerminal.GetSerialNumber();
            }

            // Must be assigned before t.Start below, since RunUpdate compares against it on every
            // tick.
            this.DTDefault = DateTime.MinValue.ToUniversalTime();

            // A mock UCB means no real board is present, so its area is hidden rather than shown.
            if(deviceService.GetDevice<IUcb>() is MockUcb)
            {
                UcbVisibility = Visibility.Hidden;
            } else
            {
                UcbVisibility = Visibility.Visible;
            }

            // These six values come from RunUpdate; the placeholder covers the three seconds
            // before its first tick.
            workingText = languageService.GetValue("WORKING");
            DoorStateValue = workingText;
            LastProductUpdateValue = workingText;
            LastCollectionPostedValue = workingText;
            LastHeartbeatText = workingText;
            LastSalePostedValue = workingText;
            PendingTransactionsValue = workingText;

            LastHeartbeatLabelText = languageService.GetValue("LAST_HEARTBEAT");
            OperatorMenuText = languageService.GetValue("OPERATOR_MENU");
            InformationText = languageService.GetValue("INFORMATION");
            KioskBuildText = languageService.GetValue("KIOSK_BUILD");
            WindowsVersionText = languageService.GetValue("WINDOWS_VERSION");
            CreditHandlerText = languageService.GetValue("CREDIT_HANDLER");
            SerialNumberText = languageService.GetValue("SERIAL_NUMBER");
            IPText = languageService.GetValue("IP");
            MSRSerialNumberText = languageService.GetValue("MAGSTRIPE_SERIAL_NUMBER");
            DoorStateText = languageService.GetValue("DOOR_STATE");
            LastProductUpdateText = languageService.GetValue("LAST_PRODUCT_UPDATE");
            LastCollectionPostedText = languageService.GetValue("LAST_COLLECTION_POSTED");
            LastSalePostedText = languageService.GetValue("LAST_SALE_POSTED");
            PendingTransactionsText = languageService.GetValue("PENDING_TRANSACTIONS");
            TemperaturesText = languageService.GetValue("TEMPERATURES");
            SettingsText = languageService.GetValue("SETTINGS");
            AreasText = languageService.GetValue("AREAS");
            UnlockText = languageService.GetValue("UNLOCK");
            DataSyncText = languageService.GetValue("DATASYNC");
            SendCollectionsText = languageService.GetValue("SEND_COLLECTIONS");
            RestartServicesText = languageService.GetValue("RESTART_SERVICES");
            RestartSystemText = languageService.GetValue("RESTART_SYSTEM");
            ExitOperatorMenuText = languageService.GetValue("EXIT_OPERATOR_MENU");
            AdminMenuText = languageService.GetValue("ADMINISTRATIVE_MENU");
            VEInfoText = languageService.GetValue("VE_INFO_HELP");

            // Reads the file version attribute of the entry assembly, so the build shown is that
            // of the launched executable.
            KioskBuild = $"Build: {System.Reflection.Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyFileVersionAttribute>().Version}";
            // Uses the registry's ReleaseId, with "1507" as the fallback when that value is
            // absent. The "Windows 10" prefix is fixed text.
            WindowsVersion = $"Windows 10 Build {Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId", "1507").ToString()}";

            SelectedTempature = "F";

            // Update loop
            this.t.Elapsed += RunUpdate;
            // Each ViewLoaded attaches RunUpdate again. ViewUnloaded must detach it before the
            // next load, or each tick would run it more than once.
            this.t.Start();

            // Temp screen
            TemperatureScreen();
        }

        /// <summary>
        /// Chooses between the live temperature panel and the no-sensor message, depending on
        /// whether a real sensor board is registered. It casts tempMonitorService to the concrete
        /// TemperatureMonitorService to set IsOperatorMenuOpen, so the injected service must be
        /// that class or the cast throws. With a board, it loads readings once right away so values
        /// appear before tUI's first tick.
        /// </summary>
        private void TemperatureScreen()
        {
            sensorBoard = deviceService.GetDevice<ISensorBoard>();

            if (sensorBoard != null && !(sensorBoard is MockSensorBoard))
            {
                ((TemperatureMonitorService)tempMonitorService).IsOperatorMenuOpen = true;
                TempatatureOffVisibility = Visibility.Collapsed;
                TempatatureOnVisibility = Visibility.Visible;

                // Init temps
                GetTemperatures();
                this.tUI.Elapsed += TUI_Elapsed;
                this.tUI.Start();
            }
            else
            {
                ((TemperatureMonitorService)tempMonitorService).IsOperatorMenuOpen = false;
                TempatatureOffVisibility = Visibility.Visible;
                TempatatureOnVisibility = Visibility.Collapsed;
                NoSensorText = languageService.GetValue("NO_SENSOR_BOARD");
                // Without a board no slot can be unlocked, so all five unlock buttons are removed
                // from the layout.
                T1Unlock = Visibility.Collapsed;
                T2Unlock = Visibility.Collapsed;
                T3Unlock = Visibility.Collapsed;
                T4Unlock = Visibility.Collapsed;
                T5Unlock = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread each second. It reloads readings and settings, waits one
        /// more second, then recolours the slots from the temps dictionary that the reload just
        /// filled.
        /// </summary>
        private void TUI_Elapsed(object sender, ElapsedEventArgs e)
        {
            GetTemperatures();
            System.Threading.Thread.Sleep(1000);
            DisplayCountdownAndProgressBar();
        }

        /// <summary>
        /// Stops both timers and detaches their handlers, undoing ViewLoaded and TemperatureScreen.
        /// Removing a handler that was never attached does nothing; this is the case for tUI when
        /// no sensor board exists.
        /// </summary>
        private void ViewUnloaded()
        {
            this.t.Stop();
            this.tUI.Stop();
            this.t.Elapsed -= RunUpdate;
            this.tUI.Elapsed -= TUI_Elapsed;
        }

        /// <summary>
        /// Asks the dialog host, through the messenger, to show the product list; no timeout is
        /// given.
        /// </summary>
        private void ProductScreen()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(ProductListControl),
                Notification = "ProductListControl"
               
            });
        }

        /// <summary>
        /// Opens the login control that precedes the administrative menu; the dialog carries a
        /// timeout of 20000.
        /// </summary>
        private void OpenAdminMenu()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(LogInControl),
                DialogTimeout = new DialogTimeoutMessage()
                {
                    Timeout = 20000
                },
                Notification = "OpenAdminMenu"
            });
        }

        /// <summary>
        /// Called every three seconds on a timer thread to refresh the clock, IP address, last
        /// product update, last sale, last collection, last heartbeat and pending transaction
        /// count. Any date equal to DTDefault is shown as a fixed "No ..." text instead, so a time
        /// that was never set does not appear as the minimum date.
        /// </summary>
        private void RunUpdate(object s, EventArgs e)
        {
            CurrentDate = $"{DateTime.Now.Date.ToShortDateString()} {DateTime.Now.ToShortTimeString()}";
            IPAddressValue = this.deviceService.GetIpAddress();
            LastProductUpdateValue = this.middlewareService.LastProductUpdate != DTDefault ? this.middlewareService.LastProductUpdate.ToString() : "No Product Updates";

            var lastSale = this.repository.GetLastSalePostedDate();
            LastSalePostedValue = lastSale != DTDefault ? lastSale.ToString() : "No Sales Posted";

            var lastCollection = this.repository.GetLastCollection();
            LastCollectionPostedValue = lastCollection != DTDefault ? lastCollection.ToString() : "No Collections Posted";

            LastHeartbeatText = this.middlewareService.LastHeartbeat != DTDefault ? this.middlewareService.LastHeartbeat.ToString() : "No Heartbeat Posted";

            PendingTransactionsValue = this.creditHandlerService.GetPendingTransactionsCount().ToString();
        }

        /// <summary>
        /// Shows the planogram viewer through the messenger, without a timeout.
        /// </summary>
        private void ViewPOG()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(ViewPlanogramControl),
                Notification = "ViewPlanogram"
            });
        }

        /// <summary>
        /// Sets CompanyInfo to false on the HelpViewModel resolved from the service provider, then
        /// opens the help dialog with a timeout of 5000.
        /// </summary>
        private void Help()
        {
            App.Current.Services.GetService<HelpViewModel>().CompanyInfo = false;

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(HelpControl),
                DialogTimeout = new DialogTimeoutMessage()
                {
                    Timeout = 5000
                },
            });
        }

        /// <summary>
        /// Refreshes everything shown per slot: setting and area strings, unlock buttons, the
        /// countdown list, and readings in the selected unit. It expects TemperatureMonitors to
        /// hold ids 1 to 5 and the readings dictionary to have keys 1 to 5. A missing monitor makes
        /// FirstOrDefault return null, so the Locked read throws; a missing key throws from the
        /// indexer.
        /// </summary>
        public void GetTemperatures()
        {
            // Constants of the Fahrenheit-to-Celsius formula C = (F - 32) × 5 / 9, used below only
            // when Celsius is selected.
            int t1Offset = 32;
            int tAdjust = 5;
            int tRateOfChange = 9;



            this.T1Setting = TempMonitorToString(1);
            this.T2Setting = TempMonitorToString(2);
            this.T3Setting = TempMonitorToString(3);
            this.T4Setting = TempMonitorToString(4);
            this.T5Setting = TempMonitorToString(5);

            this.T1Area = TempMonitorAreasToString(1);
            this.T2Area = TempMonitorAreasToString(2);
            this.T3Area = TempMonitorAreasToString(3);
            this.T4Area = TempMonitorAreasToString(4);
            this.T5Area = TempMonitorAreasToString(5);

            // The unlock button shows only for a locked monitor; an unlocked one is Hidden, so the
            // row keeps its shape.
            this.T1Unlock = tempMonitorService.TemperatureMonitors.Where(x => x.Id == 1).FirstOrDefault().Locked ? Visibility.Visible : Visibility.Hidden;
            this.T2Unlock = tempMonitorService.TemperatureMonitors.Where(x => x.Id == 2).FirstOrDefault().Locked ? Visibility.Visible : Visibility.Hidden;
            this.T3Unlock = tempMonitorService.TemperatureMonitors.Where(x => x.Id == 3).FirstOrDefault().Locked ? Visibility.Visible : Visibility.Hidden;
            this.T4Unlock = tempMonitorService.TemperatureMonitors.Where(x => x.Id == 4).FirstOrDefault().Locked ? Visibility.Visible : Visibility.Hidden;
            this.T5Unlock = tempMonitorService.TemperatureMonitors.Where(x => x.Id == 5).FirstOrDefault().Locked ? Visibility.Visible : Visibility.Hidden;

            temps = new Dictionary<int, decimal?>();
            // The service's dictionary replaces the empty one just created. Readings arrive in
            // Fahrenheit, and a null value means the sensor gave no reading.
            temps = this.tempMonitorService.GetTemperatures();
            
            // Assigning a new collection raises one CountdownValues change. Each entry pairs a
            // monitor id with its Shutdown minutes.
            CountdownValues = new ObservableCollection<TempatureCountDown>();

            foreach (var i in tempMonitorService.TemperatureMonitors)
            {
                TempatureCountDown tempcnt = new TempatureCountDown
                {
                    Id = i.Id,
                    CountDown = i.Shutdown
                };
                
                CountdownValues.Add(tempcnt);
            }

            decimal? t1 = null;
            decimal? t2 = null;
            decimal? t3 = null;
            decimal? t4 = null;
            decimal? t5 = null;

            // Worked example: a reading of 41 becomes (41 - 32) × 5 / 9 = 5. The divisor is cast
            // to decimal so the division is not integer division. A null reading stays null
            // through the lifted arithmetic.
            if (SelectedTempature == "C")
            {
                t1 = ((((temps[1] - t1Offset) * tAdjust) / (decimal)tRateOfChange));
                t2 = ((((temps[2] - t1Offset) * tAdjust) / (decimal)tRateOfChange));
                t3 = ((((temps[3] - t1Offset) * tAdjust) / (decimal)tRateOfChange));
                t4 = ((((temps[4] - t1Offset) * tAdjust) / (decimal)tRateOfChange));
                t5 = ((((temps[5] - t1Offset) * tAdjust) / (decimal)tRateOfChange));
            }
            else
            {
                t1 = temps[1];
                t2 = temps[2];
                t3 = temps[3];
                t4 = temps[4];
                t5 = temps[5];
            }

            // Bare values for bindings that need the number alone; a null reading becomes an empty
            // string.
            T1 = t1.ToString();
            T2 = t2.ToString();
            T3 = t3.ToString();
            T4 = t4.ToString();
            T5 = t5.ToString();

            // Formatted values with their unit, or OffText for a null reading.
            T1Temp = $"{DisplayTemp(t1)}";
            T2Temp = $"{DisplayTemp(t2)}";
            T3Temp = $"{DisplayTemp(t3)}";
            T4Temp = $"{DisplayTemp(t4)}";
            T5Temp = $"{DisplayTemp(t5)}";
        }

        /// <summary>
        /// Colours each slot and fills its lockout countdown by comparing the last readings with
        /// each monitor's Max. Property names T{i}Foreground and T{i}CountDown are built and set by
        /// reflection, so slot i needs matching properties and temps must hold keys 1 to
        /// temps.Count. Values are written to the OperatorMenuViewModel resolved from the service
        /// provider. The writes run inside Dispatcher.Invoke because this method runs on a timer
        /// thread, which also keeps brush creation on the UI thread.
        /// </summary>
        private void DisplayCountdownAndProgressBar()
        {
            if (temps != null)
            {
                for (int i = 1; i <= temps.Count; i++)
                {
                    string Property = $"T{i}Foreground";
                    string PropertyCountDown = $"T{i}CountDown";
                    var Prop = typeof(OperatorMenuViewModel).GetProperty(Property);
                    var PropCountDown = typeof(OperatorMenuViewModel).GetProperty(PropertyCountDown);

                    // Only a monitor with Max above zero is compared. A slot without one keeps its
                    // colour unless its reading is null.
                    TemperatureMonitor tempMon = tempMonitorService.TemperatureMonitors.Where(x => x.Id == i && x.Max > 0).FirstOrDefault();

                    App.Current.Dispatcher.Invoke(delegate
                    {
                        if (tempMon != null)
                        {
                            if (temps[i] != null)
                            {
                                // Only a reading strictly above Max counts as over: with Max 41, a
                                // reading of 41 stays green and 41.5 turns red.
                                if (tempMon.Max < temps[i])
                                {
                                    Prop.SetValue(App.Current.Services.GetService<OperatorMenuViewModel>(), new SolidColorBrush(Colors.Red));

                                    if (tempMon.Locked == false)
                                    {
                                        // While over the limit and not yet locked, the countdown
                                        // comes from the service's CountDownForLockout entry for
                                        // this monitor, or a clock symbol when that entry is null.
                                        // Once the monitor is locked the text is cleared, and
                                        // GetTemperatures shows the unlock button instead.
                                        var strSD = ((TemperatureMonitorService)tempMonitorService).CountDownForLockout;
                                        PropCountDown.SetValue(App.Current.Services.GetService<OperatorMenuViewModel>(), strSD[tempMon.Id] == null ? "🕑" : strSD[tempMon.Id].ToString());
                                    }
                                    else
                                    {
                                        PropCountDown.SetValue(App.Current.Services.GetService<OperatorMenuViewModel>(), string.Empty);
                                    }
                                }
                                else
                                {
                                    Prop.SetValue(App.Current.Services.GetService<OperatorMenuViewModel>(), new SolidColorBrush(Colors.Green));
                                    PropCountDown.SetValue(App.Current.Services.GetService<OperatorMenuViewModel>(), string.Empty);
                                }
                            }
                        }

                        // A null reading turns the slot black whether or not a monitor is
                        // configured, which is why this test sits outside the monitor check.
                        if (temps[i] == null)
                        {
                            Prop.SetValue(App.Current.Services.GetService<OperatorMenuViewModel>(), new SolidColorBrush(Colors.Black));
                        }

                    });
                }
            }
        }

        /// <summary>
        /// Builds the settings text for a slot from its monitor's Max and Shutdown, e.g. Max 41 and
        /// Shutdown 30 give "41°F - 30 min". The unit stays °F even when Celsius is selected. A
        /// slot with no monitor, or a Max of zero or less, shows "N/A".
        /// </summary>
        private string TempMonitorToString(int id)
        {
            string s = "N/A";


            var a = tempMonitorService.TemperatureMonitors.Where(x => x.Id == id && x.Max > 0).FirstOrDefault();
            if (a != null)
            {
                s = $"{a.Max}°F - {a.Shutdown} min";
            }

            return s;
        }

        /// <summary>
        /// Joins the monitor's area names with commas, e.g. "Top, Bottom". The result is an empty
        /// string for a slot with no monitor, a Max of zero or less, or no area names.
        /// </summary>
        private string TempMonitorAreasToString(int id)
        {
            string s = string.Empty;


            var a = tempMonitorService.TemperatureMonitors.Where(x => x.Id == id && x.Max > 0).FirstOrDefault();
            if (a != null)
            {
                if (a.AreaNames.Any())
                {
                    s = string.Join(", ", a.AreaNames);
                }
            }

            return s;
        }

        /// <summary>
        /// Toggles between "F" and "C" and reloads at once, so readings switch units without
        /// waiting for the next tUI tick. Any value other than "C" counts as Fahrenheit and
        /// switches to Celsius.
        /// </summary>
        private void ChangeTempature()
        {
            if (SelectedTempature == "C")
            {
                SelectedTempature = "F";
            }
            else
            {
                SelectedTempature = "C";
            }

            GetTemperatures();
        }

        /// <summary>
        /// Formats with at most one decimal place and the unit suffix: 41.66 gives "41.7°F" and 5
        /// gives "5°C". Because the "#" placeholders drop zeros, a reading of exactly 0 shows only
        /// the unit.
        /// </summary>
        private string DisplayTemp(decimal? temp)
        {
            if (temp == null)
            {
                return OffText;
            }

            return SelectedTempature == "C" ? 
                    $"{temp.Value:#.#°C}" : 
                    $"{temp.Value:#.#°F}" ;
        }

        /// <summary>
        /// The command parameter is the slot number as text, e.g. "3"; int.Parse throws on anything
        /// non-numeric. Clearing the lock is left to the temperature monitor service.
        /// </summary>
        private void Unlock(string tempId)
        {
            this.tempMonitorService.ResetTempSensorLock(int.Parse(tempId));
        }

        /// <summary>
        /// Shows the processing dialog with a timeout of 15000 first. It then calls the product,
        /// advertisement, metadata and weather updates in that order.
        /// </summary>
        private void DataSync()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(OperatorMenuProcessingControl),
                DialogTimeout = new DialogTimeoutMessage()
                {
                    Timeout = 15000
                },
                Notification = "UpdateProducts"
            });

            middlewareService.UpdateProducts();
            middlewareService.UpdateAdvertisements();
            middlewareService.UpdateMetadata();
            middlewareService.UpdateWeather();
        }

        /// <summary>
        /// Checks whether posting did anything by reading the last collection date before and after
        /// PostCollection. If both reads return the same date, a NoCollectionsPosted dialog with a
        /// timeout of 2000 follows the processing dialog.
        /// </summary>
        public void SendCollections()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(OperatorMenuProcessingControl),
                DialogTimeout = new DialogTimeoutMessage()
                {
                    Timeout = 3000
                },
                Notification = "SubmitCollections"
            });

            var lastCollection = repository.GetLastCollection();
            middlewareService.PostCollection();

            if (lastCollection == repository.GetLastCollection())
            {
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = typeof(NoCollectionsPostedControl),
                    DialogTimeout = new DialogTimeoutMessage()
                    {
                        Timeout = 2000
                    },
                    Notification = "NoCollectionsPosted"
                });
            }
        }

        /// <summary>
        /// Only asks for confirmation: it sends RestartConfirmationControl with a timeout named
        /// "ConfirmationTimeout" of 15000. No restart is started here.
        /// </summary>
        private void Restart()
        {
            DialogTimeoutMessage pm = new DialogTimeoutMessage()
            {
                Name = "ConfirmationTimeout",
                Timeout = 15000
            };

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(RestartConfirmationControl),
                DialogTimeout = pm,
                Notification = "ShowConfirmation"
            });
        }

        /// <summary>
        /// Sends an OperatorMenuMessage with "ExitMenu" for its receiver to handle. The timers are
        /// not stopped here; that happens in ViewUnloaded.
        /// </summary>
        private void ExitOpMenu()
        {
            WeakReferenceMessenger.Default.Send(new OperatorMenuMessage()
            {
                Notification = "ExitMenu"
            });
        }

        private void CopyToSerial()
        {
            // A null serial is copied as an empty string.
            Clipboard.SetText(SerialNumberValue ?? "");
        }

        /// <summary>
        /// Copies the activation code when one exists, otherwise the displayed name header, which
        /// may include the UNREGISTERED or UNAUTHORIZED prefix. A null value becomes an empty
        /// string.
        /// </summary>
        private void CopyToName()
        {
            string strName = (KioskNameText) ?? "";

            if (!string.IsNullOrEmpty(middlewareService.ActivationCode))
            {
                strName = middlewareService.ActivationCode ?? "";
            }
            else
            {
                strName = (KioskNameText) ?? "";
            }
            Clipboard.SetText(strName);
        }

        private void CopyToTVID()
        {
            // Copies the formatted id, such as "1 234 567 890", or "Not Installed". Before
            // ViewLoaded the field is null, so an empty string is copied.
            Clipboard.SetText(teamViewerId ?? "");
        }
    }
}
