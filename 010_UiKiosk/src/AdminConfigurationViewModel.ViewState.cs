/*
 * Holds the state behind the admin configuration screen and checks its serial port choices. Most
 * value properties raise PropertyChanged only when the new value differs from the old one, while
 * the Visibility and Brush properties notify on every assignment. The constructor stores the
 * injected services, wraps the handler methods in RelayCommands, and calls LoadLanguages,
 * LoadSettings and UpdateVisibility in that order. It then builds Categories from the product
 * repository and PortsInUse from the machine's serial ports. ViewLoaded reloads settings and
 * reruns the selection handlers, and PortChanged compares each configured port against the shared
 * PortsInUse list and sets the matching error flag and background.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using Service.Configuration.Enums;
using Service.Device;
using Service.Language;
using Service.Middleware;
using Service.Session;
using Service.CreditHandler;
using Service.Configuration;
using System.Windows.Threading;
using System.Net.Sockets;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace Ui.Kiosk
{
    public partial class AdminConfigurationViewModel: ObservableObject
    {
        /// <summary>
        /// Setter pattern used by most value properties here: compare with the backing field and
        /// raise PropertyChanged only on a real change. Assigning the same value again leaves
        /// bindings untouched. For strings the != operator compares contents, so a new but equal
        /// string raises nothing.
        /// </summary>
        public string TemperatureMonitor3_Areas
        {
            get => temperatureMonitor3_Areas;
            set
            {
                if (value != temperatureMonitor3_Areas)
                {
                    temperatureMonitor3_Areas = value;
                    OnPropertyChanged(nameof(TemperatureMonitor3_Areas));
                }
            }
        }
        /// <summary>
        /// A decimal comparison is by value, so 30.0m and 30.00m count as equal, and assigning one
        /// after the other raises no notification.
        /// </summary>
        public decimal TemperatureMonitor3_Max
        {
            get => temperatureMonitor3_Max;
            set
            {
                if (value != temperatureMonitor3_Max)
                {
                    temperatureMonitor3_Max = value;
                    OnPropertyChanged(nameof(TemperatureMonitor3_Max));
                }
            }
        }
        /// <summary>
        /// Same change-checked pattern, used for an int field; the same applies to the matching
        /// properties for monitors 4 and 5 below.
        /// </summary>
        public int TemperatureMonitor3_Offset
        {
            get => temperatureMonitor3_Offset;
            set
            {
                if (value != temperatureMonitor3_Offset)
                {
                    temperatureMonitor3_Offset = value;
                    OnPropertyChanged(nameof(TemperatureMonitor3_Offset));
                }
            }
        }
        public int TemperatureMonitor3_Shutdown
        {
            get => temperatureMonitor3_Shutdown;
            set
            {
                if (value != temperatureMonitor3_Shutdown)
                {
                    temperatureMonitor3_Shutdown = value;
                    OnPropertyChanged(nameof(TemperatureMonitor3_Shutdown));
                }
            }
        }
        public string TemperatureMonitor4_Areas
        {
            get => temperatureMonitor4_Areas;
            set
            {
                if (value != temperatureMonitor4_Areas)
                {
                    temperatureMonitor4_Areas = value;
                    OnPropertyChanged(nameof(TemperatureMonitor4_Areas));
                }
            }
        }
        public decimal TemperatureMonitor4_Max
        {
            get => temperatureMonitor4_Max;
            set
            {
                if (value != temperatureMonitor4_Max)
                {
                    temperatureMonitor4_Max = value;
                    OnPropertyChanged(nameof(TemperatureMonitor4_Max));
                }
            }
        }
        public int TemperatureMonitor4_Offset
        {
            get => temperatureMonitor4_Offset;
            set
            {
                if (value != temperatureMonitor4_Offset)
                {
                    temperatureMonitor4_Offset = value;
                    OnPropertyChanged(nameof(TemperatureMonitor4_Offset));
                }
            }
        }
        public int TemperatureMonitor4_Shutdown
        {
            get => temperatureMonitor4_Shutdown;
            set
            {
                if (value != temperatureMonitor4_Shutdown)
                {
                    temperatureMonitor4_Shutdown = value;
                    OnPropertyChanged(nameof(TemperatureMonitor4_Shutdown));
                }
            }
        }
        public string TemperatureMonitor5_Areas
        {
            get => temperatureMonitor5_Areas;
            set
            {
                if (value != temperatureMonitor5_Areas)
                {
                    temperatureMonitor5_Areas = value;
                    OnPropertyChanged(nameof(TemperatureMonitor5_Areas));
                }
            }
        }
        public decimal TemperatureMonitor5_Max
        {
            get => temperatureMonitor5_Max;
            set
            {
                if (value != temperatureMonitor5_Max)
                {
                    temperatureMonitor5_Max = value;
                    OnPropertyChanged(nameof(TemperatureMonitor5_Max));
                }
            }
        }
        public int TemperatureMonitor5_Offset
        {
            get => temperatureMonitor5_Offset;
            set
            {
                if (value != temperatureMonitor5_Offset)
                {
                    temperatureMonitor5_Offset = value;
                    OnPropertyChanged(nameof(TemperatureMonitor5_Offset));
                }
            }
        }
        public int TemperatureMonitor5_Shutdown
        {
            get => temperatureMonitor5_Shutdown;
            set
            {
                if (value != temperatureMonitor5_Shutdown)
                {
                    temperatureMonitor5_Shutdown = value;
                    OnPropertyChanged(nameof(TemperatureMonitor5_Shutdown));
                }
            }
        }
        /// <summary>
        /// Holds one value of the tieredPricingTypes enum; the TieredPricingTypes list property
        /// below supplies the choices for it.
        /// </summary>
        public tieredPricingTypes TieredPricingType
        {
            get => tieredPricingType;
            set
            {
                if (value != tieredPricingType)
                {
                    tieredPricingType = value;
                    OnPropertyChanged(nameof(TieredPricingType));
                }
            }
        }
        
        /// <summary>
        /// Unlike most setters, this one also calls UpdateVisibility after notifying, so a new
        /// theme recomputes the visibility flags. Reassigning the current theme skips both calls.
        /// </summary>
        public themeTypes Theme
        {
            get => theme;
            set
            {
                if (value != theme)
                {
                    theme = value;
                    OnPropertyChanged(nameof(Theme));
                    UpdateVisibility();
                }
            }
        }

        /// <summary>
        /// Like Theme, a changed category reruns UpdateVisibility. An unchanged value does nothing.
        /// </summary>
        public string Category
        {
            get => category;
            set
            {
                if (value != category)
                {
                    category = value;
                    OnPropertyChanged(nameof(Category));
                    UpdateVisibility();
                }
            }
        }

        /// <summary>
        /// Plain change-checked string; nothing in the code shown here reads it.
        /// </summary>
        public string PortInUseForThisDevice
        {
            get => portInUseForThisDevice;
            set
            {
                if (value != portInUseForThisDevice)
                {
                    portInUseForThisDevice = value;
                    OnPropertyChanged(nameof(PortInUseForThisDevice));
                }
            }
        }

        /// <summary>
        /// Change-checked decimal; it is compared by value, as with the temperature maxima.
        /// </summary>
        public decimal TieredPricingFee
        {
            get => tieredPricingFee;
            set
            {
                if (value != tieredPricingFee)
                {
                    tieredPricingFee = value;
                    OnPropertyChanged(nameof(TieredPricingFee));
                }
            }
        }

        /// <summary>
        /// PortChanged reads this port and may set it to null and then reload it from
        /// DEVICES_UPT1000PORT. That causes two notifications in a row.
        /// </summary>
        public string UPT1000Port
        {
            get => upt1000Port;
            set
            {
                if (value != upt1000Port)
                {
                    upt1000Port = value;
                    OnPropertyChanged(nameof(UPT1000Port));
                }
            }
        }

        /// <summary>
        /// The PIN is held as an int, so any leading zeros typed by the user are not kept in this
        /// value.
        /// </summary>
        public int AgeRestrictionPin
        {
            get => ageRestrictionPin;
            set
            {
                if (value != ageRestrictionPin)
                {
                    ageRestrictionPin = value;
                    OnPropertyChanged(nameof(AgeRestrictionPin));
                }
            }
        }

        /// <summary>
        /// Caption strings for the PIN and alert options; each raises a notification only when its
        /// text actually changes.
        /// </summary>
        public string AgeRestrictionPinText
        {
            get => ageRestrictionPinText;
            set
            {
                if (value != ageRestrictionPinText)
                {
                    ageRestrictionPinText = value;
                    OnPropertyChanged(nameof(AgeRestrictionPinText));
                }
            }
        }

        public string AgeRestrictionPinInfoText
        {
            get => ageRestrictionPinInfoText;
            set
            {
                if (value != ageRestrictionPinInfoText)
                {
                    ageRestrictionPinInfoText = value;
                    OnPropertyChanged(nameof(AgeRestrictionPinInfoText));
                }
            }
        }

        public string AgeRestrictionText
        {
            get => ageRestrictionText;
            set
            {
                if (value != ageRestrictionText)
                {
                    ageRestrictionText = value;
                    OnPropertyChanged(nameof(AgeRestrictionText));
                }
            }
        }

        public string AgeRestrictionInfoText
        {
            get => ageRestrictionInfoText;
            set
            {
                if (value != ageRestrictionInfoText)
                {
                    ageRestrictionInfoText = value;
                    OnPropertyChanged(nameof(AgeRestrictionInfoText));
                }
            }
        }


        /// <summary>
        /// Bound against RestrictionOptions, where true shows "Alert" and false shows "Pin".
        /// </summary>
        public bool RestrictedOption
        {
            get => restrictedOption;
            set
            {
                if (value !=restrictedOption)
                {
                    restrictedOption = value;
                    OnPropertyChanged(nameof(RestrictedOption));
                }
            }
        }

        /// <summary>
        /// The Opera entry properties that follow all use the same change-checked string pattern
        /// and store whatever text the view binds into them.
        /// </summary>
        public string OperaApiEntry
        {
            get => operaApiEntry;
            set
            {
                if (value != operaApiEntry)
                {
                    operaApiEntry = value;
                    OnPropertyChanged(nameof(OperaApiEntry));
                }
            }
        }

        public string OperaHotelIDEntry
        {
            get => operaHotelIDEntry;
            set
            {
                if (value != operaHotelIDEntry)
                {
                    operaHotelIDEntry = value;
                    OnPropertyChanged(nameof(OperaHotelIDEntry));
                }
            }
        }

        public string OperaClientIDEntry
        {
            get => operaClientIDEntry;
            set
            {
                if (value != operaClientIDEntry)
                {
                    operaClientIDEntry = value;
                    OnPropertyChanged(nameof(OperaClientIDEntry));
                }
            }
        }

        public string OperaClientSecretEntry
        {
            get => operaClientSecretEntry;
            set
            {
                if (value != operaClientSecretEntry)
                {
                    operaClientSecretEntry = value;
                    OnPropertyChanged(nameof(OperaClientSecretEntry));
                }
            }
        }

        public string OperaURLEntry
        {
            get => operaURLEntry;
            set
            {
                if (value != operaURLEntry)
                {
                    operaURLEntry = value;
                    OnPropertyChanged(nameof(OperaURLEntry));
                }
            }
        }

        public string OperaUserNameEntry
        {
            get => operaUserNameEntry;
            set
            {
                if (value != operaUserNameEntry)
                {
                    operaUserNameEntry = value;
                    OnPropertyChanged(nameof(OperaUserNameEntry));
                }
            }
        }

        public string OperaPasswordEntry
        {
            get => operaPasswordEntry;
            set
            {
                if (value != operaPasswordEntry)
                {
                    operaPasswordEntry = value;
                    OnPropertyChanged(nameof(OperaPasswordEntry));
                }
            }
        }

        public string OperaCashierIDEntry
        {
            get => operaCashierIDEntry;
            set
            {
                if (value != operaCashierIDEntry)
                {
                    operaCashierIDEntry = value;
                    OnPropertyChanged(nameof(OperaCashierIDEntry));
                }
            }
        }

        public string OperaTransactionCodeEntry
        {
            get => operaTransactionCodeEntry;
            set
            {
                if (value != operaTransactionCodeEntry)
                {
                    operaTransactionCodeEntry = value;
                    OnPropertyChanged(nameof(OperaTransactionCodeEntry));
                }
            }
        }

        /// <summary>
        /// For a List, != compares references. Assigning a new list raises a notification, but
        /// adding items to the current list does not, so the view only refreshes when the property
        /// is replaced.
        /// </summary>
        public List<string> Categories
        {
            get => categories;
            set
            {
                if (value != categories)
                {
                    categories = value;
                    OnPropertyChanged(nameof(Categories));
                }
            }
        }

        /// <summary>
        /// PortChanged adds entries to this list in place. Because only reassignment is detected,
        /// those additions raise no PropertyChanged for PortsInUse.
        /// </summary>
        public List<string> PortsInUse
        {
            get => portsInUse;
            set
            {
                if (value != portsInUse)
                {
                    portsInUse = value;
                    OnPropertyChanged(nameof(PortsInUse));
                }
            }
        }

        /// <summary>
        /// No equality check here: every assignment raises PropertyChanged, even with the same
        /// text.
        /// </summary>
        public string SwipeSessionText
        {
            get => swipeSessionText;
            set
            {
                swipeSessionText = value;
                OnPropertyChanged(nameof(SwipeSessionText));
            }
        }

        /// <summary>
        /// Background for the bill validator port selector. PortChanged assigns a new
        /// SolidColorBrush on every pass through an active branch, so each of those passes raises a
        /// notification.
        /// </summary>
        public Brush RedBackground
        {
            get => _background;
            set
            {
                _background = value;
                OnPropertyChanged(nameof(RedBackground));
            }
        }

        /// <summary>
        /// UPT1000 counterpart of RedBackground; PortChanged sets it to red or AliceBlue.
        /// </summary>
        public Brush UPTRedBackground
        {
            get => uptRedBackground;
            set
            {
                uptRedBackground = value;
                OnPropertyChanged(nameof(UPTRedBackground));
            }
        }

        /// <summary>
        /// Nayax counterpart of RedBackground; PortChanged sets it to red or AliceBlue.
        /// </summary>
        public Brush NayaxRedBackground
        {
            get => nayaxRedBackground;
            set
            {
                nayaxRedBackground = value;
                OnPropertyChanged(nameof(NayaxRedBackground));
            }
        }

        /// <summary>
        /// Sensor board counterpart of RedBackground; PortChanged sets it to red or AliceBlue.
        /// </summary>
        public Brush SensorBoardBackground
        {
            get => sensorBoardBackground;
            set
            {
                sensorBoardBackground = value;
                OnPropertyChanged(nameof(SensorBoardBackground));
            }
        }

        /// <summary>
        /// ViewLoaded sets this to Visible and AdvancedViewVisible to Collapsed, so each load of
        /// the view starts in the normal layout.
        /// </summary>
        public Visibility NormalViewVisible
        {
            get => normalViewVisible;
            set
            {
                normalViewVisible = value;
                OnPropertyChanged(nameof(NormalViewVisible));
            }
        }

        public Visibility AdvancedViewVisible
        {
            get => _advancedViewVisible;
            set
            {
                _advancedViewVisible = value;
                OnPropertyChanged(nameof(AdvancedViewVisible));
            }
        }

        public Visibility BarcodeScannerNoneVisibility
        {
            get => _barcodeScannerNoneVisibility;
            set
            {
                _barcodeScannerNoneVisibility = value;
                OnPropertyChanged(nameof(BarcodeScannerNoneVisibility));
            }
        }

        public Visibility BillValidatorPortVisibility
        {
            get => _billValidatorPortVisibility;
            set
            {
                _billValidatorPortVisibility = value;
                OnPropertyChanged(nameof(BillValidatorPortVisibility));
            }
        }

        public Visibility FingerprintScannerDP4050Visibility
        {
            get => _fingerprintScannerDP4050Visibility;
            set
            {
                _fingerprintScannerDP4050Visibility = value;
                OnPropertyChanged(nameof(FingerprintScannerDP4050Visibility));
            }
        }

        public Visibility HeartlandVisibility
        {
            get => _heartlandVisibility;
            set
            {
                _heartlandVisibility = value;
                OnPropertyChanged(nameof(HeartlandVisibility));
            }
        }

        public Visibility LynkVisibility
        {
            get => lynkVisibility;
            set
            {
                lynkVisibility = value;
                OnPropertyChanged(nameof(LynkVisibility));
            }
        }

        public Visibility MagneticStripeReaderVisibility
        {
            get => magneticStripeReaderVisibility;
            set
            {
                magneticStripeReaderVisibility = value;
                OnPropertyChanged(nameof(MagneticStripeReaderVisibility));
            }
        }

        public Visibility NayaxTerminalPortVisibility
        {
            get => nayaxTerminalPortVisibility;
            set
            {
                nayaxTerminalPortVisibility = value;
                OnPropertyChanged(nameof(NayaxTerminalPortVisibility));
            }
        }

        /// <summary>
        /// Holds the WPF TabItem object itself rather than an index or key, so whatever reads it
        /// works with the actual control instance.
        /// </summary>
        public TabItem TabControlSelectedItem
        {
            get => _tabControlSelectedItem;
            set
            {
                _tabControlSelectedItem = value;
                OnPropertyChanged(nameof(TabControlSelectedItem));
            }
        }

        public Visibility TemperatureVisibility
        {
            get => _temperatureVisibility;
            set
            {
                _temperatureVisibility = value;
                OnPropertyChanged(nameof(TemperatureVisibility));
            }
        }

        public Visibility UPT1000Visibility
        {
            get => _UPT1000Visibility;
            set
            {
                _UPT1000Visibility = value;
                OnPropertyChanged(nameof(UPT1000Visibility));
            }
        }

        public Visibility ELBENEXVisibility
        {
            get => _elbenexVisibility;
            set
            {
                _elbenexVisibility = value;
                OnPropertyChanged(nameof(ELBENEXVisibility));
            }
        }

        public Visibility ELBENEXEcommerceVisibility
        {
            get => _elbenexEcommerceVisibility;
            set
            {
                _elbenexEcommerceVisibility = value;
                OnPropertyChanged(nameof(ELBENEXEcommerceVisibility));
            }
        }

        public Visibility PinViewVisible
        {
            get => _pinViewVisible;
            set
            {
                _pinViewVisible = value;
                OnPropertyChanged(nameof(PinViewVisible));
            }
        }

        public Visibility RestrictedCategoryViewVisible
        {
            get => _restrictedCategoryViewVisible;
            set
            {
                _restrictedCategoryViewVisible = value;
                OnPropertyChanged(nameof(RestrictedCategoryViewVisible));
            }
        }

        public Visibility MonitorDifferenceViewVisible
        {
            get => monitorDifferenceViewVisible;
            set
            {
                monitorDifferenceViewVisible = value;
                OnPropertyChanged(nameof(MonitorDifferenceViewVisible));
            }
        }

        /// <summary>
        /// The constructor starts this as Hidden. PortChanged makes it Visible when
        /// BillValidatorPort is not found in PortsInUse.
        /// </summary>
        public Visibility BillPortErrorVisibility
        {
            get => billPortErrorVisibility;
            set
            {
                billPortErrorVisibility = value;
                OnPropertyChanged(nameof(BillPortErrorVisibility));
            }
        }

        /// <summary>
        /// Same role as BillPortErrorVisibility, for UPT1000Port.
        /// </summary>
        public Visibility UPTPortErrorVisibility
        {
            get => uptPortErrorVisibility;
            set
            {
                uptPortErrorVisibility = value;
                OnPropertyChanged(nameof(UPTPortErrorVisibility));
            }
        }

        /// <summary>
        /// Same role as BillPortErrorVisibility, for NayaxTerminalPort.
        /// </summary>
        public Visibility NayaxPortErrorVisibility
        {
            get => nayaxPortErrorVisibility;
            set
            {
                nayaxPortErrorVisibility = value;
                OnPropertyChanged(nameof(NayaxPortErrorVisibility));
            }
        }

        /// <summary>
        /// Same role as BillPortErrorVisibility, for SensorBoardPort.
        /// </summary>
        public Visibility SensorBoardPortErrorVisibility
        {
            get => sensorBoardPortErrorVisibility;
            set
            {
                sensorBoardPortErrorVisibility = value;
                OnPropertyChanged(nameof(SensorBoardPortErrorVisibility));
            }
        }

        public Visibility VeCashCardVisibility
        {
            get => veCashCardVisibility;
            set
            {
                veCashCardVisibility = value;
                OnPropertyChanged(nameof(VeCashCardVisibility));
            }
        }

        public Visibility OperaVisibility
        {
            get => operaVisibility;
            set
            {
                operaVisibility = value;
                OnPropertyChanged(nameof(OperaVisibility));
            }
        }

        public Visibility SensorBoardPortVisibility
        {
            get => _sensorBoardPortVisibility;
            set
            {
                _sensorBoardPortVisibility = value;
                OnPropertyChanged(nameof(SensorBoardPortVisibility));
            }
        }

        public Visibility SessionErrorVisibility
        {
            get => _sessionErrorVisibility;
            set
            {
                _sessionErrorVisibility = value;
                OnPropertyChanged(nameof(SessionErrorVisibility));
            }
        }

        public Visibility GlobalConnectVisibility
        {
            get => _globalConnectVisibility;
            set
            {
                _globalConnectVisibility = value;
                OnPropertyChanged(nameof(GlobalConnectVisibility));
            }
        }



        /// <summary>
        /// Each read builds a new sequence from Enum.GetValues, which returns members in order of
        /// their underlying values. That order is the order offered to the view. The other enum
        /// list properties below work the same way.
        /// </summary>
        public IEnumerable<barcodeScannerTypes> BarcodeScanners
        {
            get => Enum.GetValues(typeof(barcodeScannerTypes)).Cast<barcodeScannerTypes>();
        }

        public IEnumerable<billValidatorTypes> BillValidators
        {
            get => Enum.GetValues(typeof(billValidatorTypes)).Cast<billValidatorTypes>();
        }

        public IEnumerable<castlesTerminalTypes> CastlesTerminals
        {
            get => Enum.GetValues(typeof(castlesTerminalTypes)).Cast<castlesTerminalTypes>();
        }

        public IEnumerable<creditHandlerClientTypes> CreditHandlerClients
        {
            get => Enum.GetValues(typeof(creditHandlerClientTypes)).Cast<creditHandlerClientTypes>();
        }
        /// <summary>
        /// Expression-bodied, so each read creates a new two-entry dictionary. A binding typically
        /// uses Key as the selected value and Value as the display text.
        /// </summary>
        public Dictionary<bool, string> EnableStates => new Dictionary<bool, string>
        {
            { true, "Enabled" },
            { false, "Disabled" },
        };

        /// <summary>
        /// Maps the RestrictedOption flag to its label: true is "Alert" and false is "Pin".
        /// </summary>
        public Dictionary<bool, string> RestrictionOptions => new Dictionary<bool, string>
        {
            { true, "Alert" },
            { false, "Pin" },
        };

        /// <summary>
        /// Maps a bool to a position label: true is "Center" and false is "Left".
        /// </summary>
        public Dictionary<bool, string> ScannerPositons => new Dictionary<bool, string>
        {
            { true, "Center" },
            { false, "Left" },
        };

        public IEnumerable<fingerprintScannerTypes> FingerprintScanners
        {
            get => Enum.GetValues(typeof(fingerprintScannerTypes)).Cast<fingerprintScannerTypes>();
        }

        public IEnumerable<heartlandApiTypes> HeartlandApiTypes
        {
            get => Enum.GetValues(typeof(heartlandApiTypes)).Cast<heartlandApiTypes>();
        }

        public IEnumerable<usConnectApiTypes> UsConnectApiTypes
        {
            get => Enum.GetValues(typeof(usConnectApiTypes)).Cast<usConnectApiTypes>();
        }

        public IEnumerable<magneticStripeReaderTypes> MagneticStripeReaders
        {
            get => Enum.GetValues(typeof(magneticStripeReaderTypes)).Cast<magneticStripeReaderTypes>();
        }

        public IEnumerable<nayaxTerminalTypes> NayaxTerminals
        {
            get => Enum.GetValues(typeof(nayaxTerminalTypes)).Cast<nayaxTerminalTypes>();
        }

        public IEnumerable<sensorBoardTypes> SensorBoards
        {
            get => Enum.GetValues(typeof(sensorBoardTypes)).Cast<sensorBoardTypes>();
        }

        public IEnumerable<themeTypes> Themes
        {
            get => Enum.GetValues(typeof(themeTypes)).Cast<themeTypes>();
        }

        public IEnumerable<tieredPricingTypes> TieredPricingTypes
        {
            get => Enum.GetValues(typeof(tieredPricingTypes)).Cast<tieredPricingTypes>();
        }

        public IEnumerable<elbenexApiTypes> ElbenexApiTypes
        {
            get => Enum.GetValues(typeof(elbenexApiTypes)).Cast<elbenexApiTypes>();
        }

        public IEnumerable<printerTypes> PrinterTypes
        {
            get => Enum.GetValues(typeof(printerTypes)).Cast<printerTypes>();
        }

        /// <summary>
        /// The certification and production gateway endpoints are fixed strings. Being readonly,
        /// they cannot be reassigned after construction.
        /// </summary>
        private readonly string HEARTLAND_TESTING_URI = "https://cert.api2.heartlandportico.com/Hps.Exchange.PosGateway/POSgatewayservice.asmx";
        private readonly string HEARTLAND_PRODUCTION_URI = "https://api2-c.heartlandportico.com/Hps.Exchange.PosGateway/PosGatewayService.asmx";
        /// <summary>
        /// NLog logger named after this class, created once per instance.
        /// </summary>
        readonly Logger logger = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// The order matters: services are stored before anything calls into them, and LoadSettings
        /// runs before UpdateVisibility, so visibility is worked out from the loaded values.
        /// Categories and PortsInUse are built after those calls and do not depend on them.
        /// </summary>
        public AdminConfigurationViewModel(ISessionService sessionService, IDeviceService deviceService, IMiddlewareService middlewareService, ILanguageService languageService, IConfigurationService configurationService, IEquipmentRepository equipmentRepository, ICreditHandlerService creditHandlerService)
        {


            this.deviceService = deviceService;
            this.middlewareService = middlewareService;
            this.sessionService = sessionService;
            this.languageService = languageService;
            this.configurationService = configurationService;
            this.equipmentRepository = equipmentRepository;
            this.creditHandlerService = creditHandlerService;
            MainMenuCommand = new RelayCommand(OpenMainMenu);
            DeviceTestsMenuCommand = new RelayCommand(OpenDeviceTestsMenu);
            // The generic RelayCommand passes the command parameter from the view to ShowInfo as a
            // string.
            InfoCommand = new RelayCommand<string>(ShowInfo);
            ReloadCommand = new RelayCommand(ReloadConfigurations);
            GetMSRSerialCommand = new RelayCommand(RefreshMSRSerialNumber);
            SaveCommand = new RelayCommand(Save);
            NormalModeCommand = new RelayCommand(NormalButtonClicked);
            AdvancedModeCommand = new RelayCommand(AdvancedViewButtonClicked);
            TabSelectionChangedCommand = new RelayCommand(TabSelectionChanged);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            SelectionChanged = new RelayCommand(SelectionChangedForPin);
            SelectionCategoryChanged = new RelayCommand(SelectionCategory);
            PortChangedCommand = new RelayCommand(PortChanged);
            FireKeyboard = new RelayCommand(KeyboardLoad);
            LoadLanguages();
            LoadSettings();
            UpdateVisibility();
            // Categories is first set to an empty list and later replaced by the finished list.
            // Because the two are different instances, both assignments raise notifications.
            Categories = new();
            List<string> categoriesTempList = new List<string>();

            // Collects distinct, non-null product categories in the order first seen. For example,
            // products with categories "Snacks", null, "Drinks", "Snacks" give ["Snacks",
            // "Drinks"] before "None" is appended.
            foreach (var item in equipmentRepository.GetProducts().ToList<DataModel.Product>())
            {
                // Products with a null Category are skipped, so they add no entry.
                if (item.Category != null)
                {
                    if (!categoriesTempList.Contains(item.Category))
                    {
                        categoriesTempList.Add(item.Category);
                    }
                }
            }
            // "None" is always added last, after the product categories, so the list is never
            // empty even when there are no products.
            categoriesTempList.Add("None");
            Categories = categoriesTempList;

            WarningPortUnplugged = "THIS PORT IS NOT PLUGGED IN";
            // All four port error markers start hidden; ViewLoaded later calls PortChanged, which
            // may show them.
            BillPortErrorVisibility = Visibility.Hidden;
            UPTPortErrorVisibility = Visibility.Hidden;
            NayaxPortErrorVisibility = Visibility.Hidden;
            SensorBoardPortErrorVisibility = Visibility.Hidden;
            PortsInUse = new List<string>();
            // A snapshot of the port names present when the view model is created. ToList returns
            // a new mutable list, which the following Add and PortChanged rely on. The first
            // empty-list assignment above is replaced immediately.
            PortsInUse = SerialPort.GetPortNames().ToList();
            // The empty string is added as a selectable "no port" entry. PortChanged treats an
            // empty port as valid, so selecting it clears the error.
            PortsInUse.Add("");

        }

        /// <summary>
        /// Runs on every load of the view. LoadSettings must come first so the three handlers after
        /// it work from freshly loaded values. The view is then reset to normal mode, and the
        /// category, PIN and port checks are rerun to bring their visibility and background state
        /// in line with those values.
        /// </summary>
        public void ViewLoaded()
        {
            LoadSettings();
            NormalViewVisible = Visibility.Visible;
            AdvancedViewVisible = Visibility.Collapsed;
            SelectionCategory();
            SelectionChangedForPin();
            PortChanged();
        }

        /// <summary>
        /// Empty body: running ViewUnloadedCommand has no effect.
        /// </summary>
        private void ViewUnloaded()
        {

        }


        /// <summary>
        /// Starts the Windows touch keyboard from a fixed path, with CreateNoWindow set. Each call
        /// starts a new process. Nothing here catches exceptions, so if Process.Start fails (for
        /// example, a missing file), the exception goes back to whatever ran the command.
        /// </summary>
        private void KeyboardLoad()
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.CreateNoWindow = true;
            processStartInfo.FileName = "C:\\Program Files\\Common Files\\Microsoft Shared\\Ink\\Tabtip.exe";
            Process.Start(processStartInfo);
        }

        /// <summary>
        /// Checks the four device ports (bill validator, UPT1000, Nayax, sensor board) with the
        /// same three cases. An empty port hides the error and uses AliceBlue. A port missing from
        /// PortsInUse is added to the list, then flagged red and visible, and the property is
        /// reloaded from configuration. A port that is in the list and also among the current OS
        /// port names is cleared back to AliceBlue. A port that is listed but no longer attached to
        /// the machine matches no branch, so its earlier state stays.
        /// </summary>
        private void PortChanged()
        {
            // If PortsInUse is null, every check is skipped and all four error markers keep their
            // current state.
            if (PortsInUse != null)
            {
                // Covers both null and "", including the blank entry the constructor adds to
                // PortsInUse.
                if (string.IsNullOrEmpty(BillValidatorPort))
                {
                    BillPortErrorVisibility = Visibility.Hidden;
                    RedBackground = new SolidColorBrush(Colors.AliceBlue);

                }
                else
                {
                    // Example: PortsInUse is ["COM1", "COM3", ""] and BillValidatorPort is "COM5".
                    // "COM5" is not in the list, so it is appended, the selector turns red, the
                    // error shows, and the saved DEVICES_BILLVALIDATORPORT value is reloaded.
                    if (!PortsInUse.Contains(BillValidatorPort))
                    {
                        PortsInUse.Add(BillValidatorPort);
                        // Setting the port to null before reloading means the final assignment
                        // always changes the value, even if the saved setting equals the port just
                        // checked.
                        BillValidatorPort = null;
                        RedBackground = new SolidColorBrush(Colors.Red);
                        BillPortErrorVisibility = Visibility.Visible;
                        // This replaces the user's current selection with the stored setting. The
                        // stored value is only known to be in PortsInUse if it equals the port
                        // just added.
                        BillValidatorPort = configurationService.GetValue(SettingNames.DEVICES_BILLVALIDATORPORT);
                    }
                    else if (SerialPort.GetPortNames().Contains(BillValidatorPort))
                    {
                        BillPortErrorVisibility = Visibility.Hidden;
                        RedBackground = new SolidColorBrush(Colors.AliceBlue);
                    }
                }

                // UPT1000 check, following the same cases as the bill validator above; the
                // fallback setting is DEVICES_UPT1000PORT.
                if (string.IsNullOrEmpty(UPT1000Port))
                {
                    UPTPortErrorVisibility = Visibility.Hidden;
                    UPTRedBackground = new SolidColorBrush(Colors.AliceBlue);

                }
                else
                {
                    if (!PortsInUse.Contains(UPT1000Port))
                    {
                        // After this Add, a later call with the same port finds it in the list and
                        // goes to the else-if path instead of flagging it again here.
                        PortsInUse.Add(UPT1000Port);
                        UPT1000Port = null;
                        UPTRedBackground = new SolidColorBrush(Colors.Red);
                        UPTPortErrorVisibility = Visibility.Visible;
                        UPT1000Port = configurationService.GetValue(SettingNames.DEVICES_UPT1000PORT);
                    }
                    else if (SerialPort.GetPortNames().Contains(UPT1000Port))
                    {
                        UPTPortErrorVisibility = Visibility.Hidden;
                        UPTRedBackground = new SolidColorBrush(Colors.AliceBlue);
                    }
                }

                // Nayax terminal check, following the same cases; the fallback setting is
                // DEVICES_NAYAXTERMINALPORT.
                if (string.IsNullOrEmpty(NayaxTerminalPort))
                {
                    NayaxPortErrorVisibility = Visibility.Hidden;
                    NayaxRedBackground = new SolidColorBrush(Colors.AliceBlue);

                }
                else
                {
                    if (!PortsInUse.Contains(NayaxTerminalPort))
                    {
                        PortsInUse.Add(NayaxTerminalPort);
                        // Cleared and then reloaded from configuration, as with the bill
                        // validator, so the reload always counts as a change.
                        NayaxTerminalPort = null;
                        NayaxRedBackground = new SolidColorBrush(Colors.Red);
                        NayaxPortErrorVisibility = Visibility.Visible;
                        NayaxTerminalPort = configurationService.GetValue(SettingNames.DEVICES_NAYAXTERMINALPORT);
                    }
                    else if (SerialPort.GetPortNames().Contains(NayaxTerminalPort))
                    {
                        NayaxPortErrorVisibility = Visibility.Hidden;
                        NayaxRedBackground = new SolidColorBrush(Colors.AliceBlue);
                    }
                }

                // Sensor board check, following the same cases; the fallback setting is
                // DEVICES_SENSORBOARDPORT.
                if (string.IsNullOrEmpty(SensorBoardPort))
                {
                    SensorBoardPortErrorVisibility = Visibility.Hidden;
                    SensorBoardBackground = new SolidColorBrush(Colors.AliceBlue);

                }
                else
                {
                    if (!PortsInUse.Contains(SensorBoardPort))
                    {
                        // Added entries stay in PortsInUse, so repeated calls with the same
                        // missing port add it only once.
                        PortsInUse.Add(SensorBoardPort);
                        SensorBoardPort = null;
                        SensorBoardBackground = new SolidColorBrush(Colors.Red);
                        SensorBoardPortErrorVisibility = Visibility.Visible;
                        SensorBoardPort = configurationService.GetValue(SettingNames.DEVICES_SENSORBOARDPORT);
                    }
                    else if (SerialPort.GetPortNames().Contains(SensorBoardPort))
                    {
                        SensorBoardPortErrorVisibility = Visibility.Hidden;
                        SensorBoardBackground = new SolidColorBrush(Colors.AliceBlue);
                    }
                }
            }
        }
    }
}
