/*
 * Holds the state behind an administrator configuration screen as a WPF view model. It carries
 * ICommand properties for the screen's buttons and events, service references, and backing fields
 * for captions, help lines, setting values, brushes and Visibility flags. Each public property
 * here wraps one backing field and announces changes through ObservableObject's PropertyChanged
 * event, which is how bound controls learn to re-read it. The class is partial, so its members may
 * be spread across several source files that compile into one type. The getters and setters keep
 * no state beyond their own field and need no particular call order.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Service.Configuration;
using Service.Configuration.Enums;
using System.Windows.Controls;
using System.Windows.Media;
using DataModel;
using DataModel.Repositories;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Middleware;
using Service.Session;
using NLog;
using Service.TemperatureMonitor;
using System.Collections.Generic;


namespace Ui.Kiosk
{
    public partial class AdminConfigurationViewModel : ObservableObject
    {
        #region Commands

        /// <summary>
        /// Every command here except Txt1Command has a private setter, so only code in this class
        /// can assign it; until that happens the property reads null and a control bound to it has
        /// nothing to run. These setters raise no PropertyChanged, so a command must be assigned
        /// before the view binds, or the binding keeps the earlier null.
        /// </summary>
        public ICommand MainMenuCommand { get; private set; }
        public ICommand DeviceTestsMenuCommand { get; private set; }
        public ICommand InfoCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand GetMSRSerialCommand { get; private set; }
        public ICommand LoadDefaultsCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand NormalModeCommand { get; private set; }
        public ICommand AdvancedModeCommand { get; private set; }
        public ICommand TabSelectionChangedCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        /// <summary>
        /// SelectionChanged and SelectionCategoryChanged are ICommand properties, not .NET events,
        /// despite their names: a view reaches them through a binding, and += cannot be used on
        /// them.
        /// </summary>
        public ICommand SelectionChanged { get; private set; }
        public ICommand SelectionCategoryChanged { get; private set; }
        public ICommand PortChangedCommand { get; private set; }
        /// <summary>
        /// Txt1Command is get-only, so only a property initializer or a constructor of this class
        /// can set it; after construction it can never change, so a binding made after that always
        /// sees its final value.
        /// </summary>
        public ICommand Txt1Command { get; }
        public ICommand FireKeyboard { get; private set; }

        #endregion

        #region Private Fields

        /// <summary>
        /// Service references start as null; any member that calls through one before it is
        /// assigned throws NullReferenceException, so they must be set before any code calls
        /// through them.
        /// </summary>
        private IDeviceService deviceService;
        private IMiddlewareService middlewareService;
        private ISessionService sessionService;
        private ILanguageService languageService;
        private IConfigurationService configurationService;
        private IEquipmentRepository equipmentRepository;
        private ICreditHandlerService creditHandlerService;
        /// <summary>
        /// Backing fields for the display strings; the screen sees a change only when it goes
        /// through the matching public property, which raises PropertyChanged. Assigning a field
        /// directly stores the text but leaves bound controls showing the old value until some
        /// later notification for that property.
        /// </summary>
        private string _adminMenuText;
        private string _configText;
        private string _deviceTestText;
        private string _reloadText;
        private string _loadDefaultsText;
        private string _saveText;
        private string _kioskText;
        private string _nameText;
        private string _infoNameText;
        private string _barcodeScannerText;
        private string _barcodeTimeoutText;
        private string _barcodeInfoText;
        private string _barcodeTimeoutInfoText;
        /// <summary>
        /// _barcodeTimeoutEntry keeps what was typed as a string with no parsing, so code that
        /// needs a number from it has to convert it and handle text such as an empty string or
        /// letters.
        /// </summary>
        private string _barcodeTimeoutEntry;
        private string _billValInfoText;
        private string _billValidatorText;
        private string _sensorBoardText;
        private string _sensorBoardInfoText;
        private string _transactionCanceledAlertText;
        private string _transactionCanceledAlertInfoText;
        private string _nayaxPortText;
        private string _nayaxPortInfoText;
        private string _themeText;
        private string _themeInfoText;
        private string _restrictedCategoryText;
        private string _restrictedCategoryInfoText;
        private string _barcodeSoundText;
        private string _barcodeSoundInfoText;
        private string _msrText;
        private string _msrInfoText;
        private string _doorSwitchText;
        private string _doorSwitchInfoText;
        private string _ssTimeoutText;
        /// <summary>
        /// scannerPositionText and scannerPositionInfoText drop the underscore prefix used around
        /// them; the prefix style has no effect on behaviour, since only the wrapping property and
        /// the name it passes to OnPropertyChanged matter to bindings.
        /// </summary>
        private string scannerPositionText;
        private string scannerPositionInfoText;
        private string _ssTimeoutInfoText;
        private string _sessionTimeoutText;
        private string _sessionTimeoutInfoText;
        private string _tieredPricingConfigText;
        private string _tieredPricingTypeText;
        private string _tieredPricingTypeInfoText;
        private string _tieredPricingFeeText;
        private string _tieredPricingFeeInfoText;
        private string _transactionFeeText;
        private string _transactionFeeInfoText;
        /// <summary>
        /// transactionFee is a decimal, not a string like its neighbours, so it holds an exact
        /// base-10 amount such as 0.35 without binary rounding; its property also compares values
        /// before notifying.
        /// </summary>
        private decimal transactionFee;
        private string _creditHandlerText;
        private string _creditHandlerClientText;
        private string _creditHandlerClientInfoText;
        private string _chMaxAttemptsText;
        private string _chMaxAttemptsInfoText;
        private string _chRetryIntervalText;
        private string _chRetryIntervalInfoText;
        private string _chOfflineSalesText;
        private string _chOfflineSalesInfoText;
        private string _chOfflineSalesDefaultText;
        private string _chOfflineSalesDefaultInfoText;
        private string _chMaxLifetimeText;
        private string _chMaxLifetimeInfoText;
        private string _fpConfigText;
        private string _fpScannerText;
        private string _fpScannerInfoText;
        private string _fpScannerComparisonText;
        private string _fpScannerComparisonInfoText;
        private string _fpScannerTimeoutText;
        private string _fpScannerTimeoutInfoText;
        private string _castlesUPT1000PortText;
        private string _castlesUPT1000PortInfoText;
        private string _billValidatorPortText;
        private string _billValidatorPortInfoText;
        private string _shoppingCartMaxAmountText;
        private string _shoppingCartMaxAmountInfoText;
        private string _shoppingCartMaxQuantityText;
        private string _shoppingCartMaxQuantityInfoText;
        private string _middlewareSendReloadsText;
        private string _middlewareSendReloadsInfoText;
        private string _hardwareText;
        private string _middlewareText;
        private string _mwURIText;
        private string _mwURIInfoText;
        private string _mwEquipApiKey;
        private string _mwUsernameInfoText;
        private string _mwUpdateProductsText;
        private string _mwUpdateProductsInfoText;
        private string _mwUpdateAdsText;
        private string _mwUpdatePromosInfoText;
        private string _mwSendSalesText;
        private string _mwSendSalesInfoText;
        private string _mwSendHeartbeatText;
        private string _mwSendHeartbeatInfoText;
        private string _mwUpdateLocationText;
        private string _mwUpdateLocationInfoText;
        private string _mwSendCollectionsText;
        private string _mwSendCollectionsInfoText;
        private string _mwSendMessagesText;
        private string _mwSendMessagesInfoText;
        private string _mwUpdateConfigText;
        private string _mwUpdateConfigInfoText;
        private string lynkText;
        private string maxRetriesText;
        private string maxPiggybackRetriesText;
        private string maxRetriesInfoText;
        private string maxPiggybackRetriesInfoText;
        private string lynkRetryIntervalInfoText;
        private string _heartlandText;
        private string _apiText;
        private string _heartlandAPIInfoText;
        private string _heartlandSiteIdText;
        private string _heartlandSiteIdInfoText;
        private string _heartlandUsernameText;
        private string _heartlandUsernameInfoText;
        private string _heartlandDevIDText;
        private string _heartlandDevIDInfoText;
        private string _heartlandEncryptionTypeText;
        private string _heartlandLicenseIdText;
        private string _heartlandLicenseIdInfoText;
        private string _heartlandDeviceIdText;
        private string _heartlandDeviceIdInfoText;
        private string _heartlandPasswordText;
        private string _heartlandPasswordInfoText;
        private string _heartlandVersionNumberText;
        private string _heartlandVersionNumberInfoText;
        private string _heartlandUSConnectTokenText;
        private string _heartlandUSConnectTokenInfoText;
        private string _udpMessagePortText;
        private string _udpMessagePortInfoText;
        private string _udpMessageSubnetAddressInfoText;
        private string _udpMessageSubnetAddressText;
        private string _elbenexText;
        private string _elbenexStoredValueNameText;
        private string _elbenexStoredValueNameInfoText;
        private string _elbenexCardswipeProxText;
        private string _elbenexAPIInfoText;
        private string _elbenexPasswordText;
        private string _elbenexPasswordInfoText;
        private string _elbenexUsernameText;
        private string _elbenexUsernameInfoText;
        private string _elbenexSerialNumberText;
        private string _elbenexSerialNumberInfoText;
        private string _elbenexEcommerceText;
        private string _elbenexEcommercePasswordInfoText;
        private string _elbenexEcommerceUsernameInfoText;
        private string _elbenexEcommerceSerialNumberInfoText;
        private string usConnectApiText;
        private string usConnectAPIInfoText;
        private string _temperaturesText;
        private string _temperatureLogIntervalText;
        private string _temperatureLogIntervalInfoText;
        private string _temp1ConfigText;
        private string _temp2ConfigText;
        private string _temp3ConfigText;
        private string _temp4ConfigText;
        private string _temp5ConfigText;
        private string _areasText;
        private string _areasInfoText;
        private string _maxText;
        private string _maxInfoText;
        private string _offsetText;
        private string _offsetInfoText;
        private string _shutdownText;
        private string _shutdownInfoText;
        private string _displayRecieptsText;
        private string _displayReceiptsInfoText;
        private string _CHCCReloadAmountsText;
        private string _CHCCReloadAmountsInfoText;
        private string _CHOfflineCCSalesText;
        private string _CHOfflineCCSalesInfoText;
        private string _successAudioAlertText;
        private string _successAudioAlertInfoText;
        private string multiLanguageEnabledText;
        private string multiLanguageEnabledInfoText;
        private string cameraEnabledText;
        private string cameraEnabledInfoText;
        private string _cameraHeightText;
        private string _cameraHeightInfoText;
        private string _cameraWidthText;
        private string _cameraWidthInfoText;
        private string _cameraSnapshotPathText;
        private string _cameraSnapshotPathInfoText;
        private string _backToTopText;
        private string printerText;
        private string advancedText;
        private string normalText;

        /// <summary>
        /// Fields ending in Entry are strings kept apart from their Text and InfoText companions,
        /// so changing an entry never alters a caption or help line, and the reverse.
        /// </summary>
        private string veCashCardHeaderText;
        private string veCashCardApiTokenText;
        private string veCashCardApiTokenEntry;
        private string uRLText;
        private string veCashCardURLEntry;
        private string veCashCardPrefixText;
        private string veCashCardPrefixEntry;
        private string veCashCardPrefixCaseSensitiveText;
        private string veCashCardApiTokenInfoText;
        private string veCashCardURLInfoText;
        private string veCashCardPrefixInfoText;
        private string veCashCardPrefixCaseSensitiveInfoText;
        private string warningPortUnplugged;

        /* Opera Configuration Texts */
        private string operaTransactionCodeInfoText;
        private string operaCashierIDInfoText;
        private string operaPasswordInfoText;
        private string operaUserNameInfoText;
        private string operaURLInfoText;
        private string operaClientSecretInfoText;
        private string operaClientIDInfoText;
        private string operaHotelIDInfoText;
        private string operaApiInfoText;

        //Barcode Scanner
        private barcodeScannerTypes barcodeScanner;
        /// <summary>
        /// Setting values begin at their type defaults until assigned: false for each bool, 0 for
        /// each int and decimal, null for each string, and for each enum field the member with
        /// underlying value 0.
        /// </summary>
        private bool barcodeScannerPlaySound;
        /// <summary>
        /// selectedScannerPosition is a bool, so it can record only two positions; a third choice
        /// would need a different type.
        /// </summary>
        private bool selectedScannerPosition;

        //Bill Validator
        private billValidatorTypes billValidatorReader;

        //Camera
        private bool multiLanguageEnabled;
        private bool cameraEnabled;
        /// <summary>
        /// cameraHeight and cameraWidth are ints with no range check on the fields. Both 0, the
        /// default, and negative numbers can be stored, so code using them as sizes must not assume
        /// they are positive.
        /// </summary>
        private int cameraHeight;
        private int cameraWidth;
        private string cameraSnapshotPath;

        //CastlesTerminal
        private castlesTerminalTypes castlesTerminal;

        //Language
        private defaultLanguages defaultLanguage;
        private bool saseSensitive;

        //Cancelation Alert
        private bool cancelationAudioAlert;

        //Credit Handler
        private string creditHandlerCCReloadAmounts;

        //Credit Handler Client
        private creditHandlerClientTypes creditHandlerClient;

        //Credit Handler Max Lifetime alert
        private int creditHandlerMaxLifetime;

        //Credit Handler Max Attempts
        private int creditHandlerMaxNumberOfAttempts;

        //Credit Handler "Allow Rewards" Credit Card Sales
        private bool creditHandlerOfflineCreditCardSales;

        //Credit Handler Reload Success Alert
        private bool successAudioAlert;

        //Credit Handler Offline Sales
        private bool creditHandlerOfflineSales;

        //Credit Handler Offline Sales Balance
        private decimal creditHandlerOfflineSalesDefaultBalance;

        //Credit Handler Retry Interval
        private int creditHandlerRetryIntervalSeconds;

        //Fingerprint Scanner DP4500 Reader Comparison Threshold
        private int dp4500ComparisonThreshold;

        //Fingerprint Scanner
        private fingerprintScannerTypes fingerprintScanner;

        //BillValidatorPort
        private string billValidatorPort;

        //Sensor Board Port
        private string _sensorBoardPortText;
        /// <summary>
        /// The sensor board port group keeps a caption, a help line and the port name itself, all
        /// as strings, so the port is stored by its name rather than by an index.
        /// </summary>
        private string _sensorBoardPortInfoText;
        private string sensorBoardPort;

        //Credit Handler Client
        private string creditHandlerHeartlandUri;
        /// <summary>
        /// Client credentials and endpoints are plain strings held for the life of this view model;
        /// null and an empty string are different values here, and either can be stored.
        /// </summary>
        private string creditHandlerHeartlandSiteId;
        private string creditHandlerHeartlandUsername;
        private string creditHandlerHeartlandDeveloperId;
        private string creditHandlerHeartlandEncryptionVersionType;
        private string creditHandlerHeartlandLicenseId;
        private string creditHandlerHeartlandDeviceId;
        private string creditHandlerHeartlandPassword;
        private string creditHandlerHeartlandVersionNbr;
        private string creditHandlerHeartlandUsConnectToken;
        private printerTypes printerType;
        /// <summary>
        /// The endpoint addresses are private const strings. They are fixed when the program is
        /// built, visible only inside this class, and copied into each place that uses them, so
        /// changing one means rebuilding.
        /// </summary>
        private const string USCONNECT_CA_PRODUCTION_URI = "https://prod-ca.operator.example/v1/";
        private const string USCONNECT_CA_TESTING_URI = "https://dev-ca.operator.example/v1/";
        private const string USCONNECT_PRODUCTION_URI = "https://prod.operator.example/v1/";
        private const string USCONNECT_TESTING_URI = "https://dev.operator.example/v1/";
        private string creditHandlerHeartlandUsConnectUri;
        private string creditHandlerELBENEXStoredValueName;
        private string creditHandlerELBENEXCardswipeUri;
        private const string ELBENEX_PRODUCTION_URI = "https://ec.usatech.com:9443/soap/ec2";
        private const string ELBENEX_SANDBOX_URI = "https://ec-ecc.usatech.com:9443/soap/ec2";
        /// <summary>
        /// A PEM-style block kept as a verbatim string literal. Because of the @ prefix, every line
        /// break and the leading spaces on each continuation line belong to the constant's value
        /// exactly as written.
        /// </summary>
        private const string ELBENEX_SANDBOX_TOKEN = @"-----BEGIN CERTIFICATE-----
        MIIDojCCAoqgAwIBAgIQepBTtxKxT65DpcZaiQDcvTANBgkqhkiG9w0BAQUFADBRMRMwEQYKCZIm
        iZPyLGQBGRYDY29tMRcwFQYKCZImiZPyLGQBGRYHdXNhdGVjaDEhMB8GA1UEAxMYVVNBIFRlY2hu
        b2xvZ2llcyBSb290IENBMB4XDTA2MDMxNjE2MTkzNloXDTE3MDcxMTE4MTAxNlowUTETMBEGCgmS
        JomT8ixkARkWA2NvbTEXMBUGCgmSJomT8ixkARkWB3VzYXRlY2gxITAfBgNVBAMTGFVTQSBUZWNo
        bm9sb2dpZXMgUm9vdCBDQTCCASIwDQYJKoZIhvcNAQEBBQADggEPADCCAQoCggEBAM1WEv7grG1o
        jsio0Icxj8CdccJI//yddiNkXlUyiDFpvSdybYZeRfRP59xZFDKoHM4qx969JRTKtUQWEGbyKmQg
        nhwt5bgvcRKTvKIFtq/85CMdFZaq3D3hC0J23Hn/oEvenhAlU1FqCIN4w3BnB4tJdt0sH8H3PvUy
        TNnou3zksHtVp8ckPpwsxflfgGnL+oFO73GbR75U4oWFeJpqAQOyxY6nSRwRUJVl38nVCSY+stWN
        LBaDSNyAkS3ET/DaCVs5Achdn/2SqUMRivvoFfw+X94qkEF1nO6VJk3G1iEW6V3miVb1u55NPgym
        H8VeMtl3VDyT+7Ag5UUljezvJjMCAwEAAaN2MHQwCwYDVR0PBAQDAgGGMA8GA1UdEwEB/wQFMAMB
        Af8wHQYDVR0OBBYEFHFcjBLouqY0D123BXyDH0x0pNI0MBAGCSsGAQQBgjcVAQQDAgEBMCMGCSsG
        AQQBgjcVAgQWBBT506SXvi+Xim99ueBu28+KJuDdVzANBgkqhkiG9w0BAQUFAAOCAQEACtM5tpG4
        L4U2CfH5oEEpKDXo8gZGNwt98SRWzBYaq+SgMihlA21x5Kj8giSiYrBNY5P37cdH1nhizx6lZdNo
        43LG3mAPMGz0PNpGmJ7vuCioQqaWwbvb8R/o8BPDSxgWDNpiA2bwDL+z1J3/TbKmA090jqVnaXBH
        zRa08OxJ0J40FMHfl2Tos5kCDT7e0XzTf/mkkN6+7cjKQcwe2yO/+AKGcRleBGE/8kPp0NS0XxHJ
        GByi9CiZZqJf2oQrDR/cRHD/0xnhP+g7OCV5XZnGwnhTOlDOIpJdySZwN5RtBYH/Bb0hw6Mfev8J
        Qp0VszwpugD4yJ4+qGQD4nhw8q731g==
        -----END CERTIFICATE-----";
        private string creditHandlerElbenexCardswipeUsername;
        private string creditHandlerElbenexCardswipePassword;
        private string creditHandlerElbenexCardswipeSerialNumber;
        private string creditHandlerElbenexCardswipeToken;
        private string creditHandlerELBENEXEcommerceUri;
        private string creditHandlerElbenexEcommercePassword;
        private string creditHandlerElbenexEcommerceUsername;
        private string creditHandlerElbenexEcommerceSerialNumber;
        private string creditHandlerElbenexEcommerceToken;
        /// <summary>
        /// Retry counts and intervals are plain ints with no bounds kept by the fields, so 0 and
        /// negative values can be stored; the code that reads them decides what such values mean.
        /// </summary>
        private int lynkRetryInterval;
        private int lynkMaxNumberAttempts;
        private int lynkMaxNumberPiggybackAttempts;
        private magneticStripeReaderTypes magneticStripeReader;

        //Middleware
        private string middlewareApiKey;
        /// <summary>
        /// One int per kind of middleware send or update. Each starts at 0, and the unit of each
        /// number is set by the code that reads it, not by these fields.
        /// </summary>
        private int middlewareSendCollections;
        private int middlewareSendHeartbeat;
        private int middlewareSendMessages;
        private int middlewareSendReloads;
        private int middlewareSendSales;
        private int middlewareUpdateLocation;
        private int middlewareUpdateProducts;
        private int middlewareUpdateAdvertisements;
        private int middlewareUpdateConfiguration;
        private string middlewareUri;

        //General
        private string name;

        //Nayax Terminal
        private nayaxTerminalTypes nayaxTerminal;
        private string nayaxTerminalPort;

        //ScreenSaverTimeout
        private int screenSaverTimeout;

        //Session
        private bool displayReceiptOptional;
        /// <summary>
        /// displayReceiptOptional and displayReceiptTimeout pair a bool switch with an int amount;
        /// they read false and 0 until assigned.
        /// </summary>
        private int displayReceiptTimeout;

        //Sensor Board
        private sensorBoardTypes sensorBoard;
        /// <summary>
        /// sessionTimeout sits under the sensor board heading but is a separate int and does not
        /// depend on sensorBoard.
        /// </summary>
        private int sessionTimeout;

        //ShoppingCart
        private decimal shoppingCartMaxAmount;
        /// <summary>
        /// The cart limits use decimal for money and int for a count, so an amount limit such as
        /// 25.50 is stored exactly while the quantity limit takes whole items only.
        /// </summary>
        private int shoppingCartMaxQuantity;

        //Temperature Monitor
        private int temperatureLogInterval;

        //UDP Broadcast
        private string udpMessagePortEntry;
        private string udpMessageSubnetAddress;

        //Temperature Monitor
        private string temperatureMonitor1_Areas;
        /// <summary>
        /// Each of the five monitors gets the same four fields: Areas as a string, Max as a
        /// decimal, Offset and Shutdown as ints. Adding a sixth monitor means adding all four
        /// fields and matching handling wherever the five sets are read or written.
        /// </summary>
        private decimal temperatureMonitor1_Max;
        private int temperatureMonitor1_Offset;
        private int temperatureMonitor1_Shutdown;

        private string temperatureMonitor2_Areas;
        private decimal temperatureMonitor2_Max;
        private int temperatureMonitor2_Offset;
        private int temperatureMonitor2_Shutdown;

        private string temperatureMonitor3_Areas;
        private decimal temperatureMonitor3_Max;
        private int temperatureMonitor3_Offset;
        private int temperatureMonitor3_Shutdown;

        private string temperatureMonitor4_Areas;
        private decimal temperatureMonitor4_Max;
        private int temperatureMonitor4_Offset;
        private int temperatureMonitor4_Shutdown;

        private string temperatureMonitor5_Areas;
        private decimal temperatureMonitor5_Max;
        private int temperatureMonitor5_Offset;
        private int temperatureMonitor5_Shutdown;

        //Tiered Pricing
        private tieredPricingTypes tieredPricingType;

        //Theme
        private themeTypes theme;

        /// <summary>
        /// category holds one string and categories a list of strings; nothing in these fields ties
        /// the single value to the list, so the chosen category need not be present in it.
        /// </summary>
        private string category;
        private string portInUseForThisDevice;

        //Fee
        private decimal tieredPricingFee;

        //UPT-1000 Port
        private string upt1000Port;

        //Pin code
        private int ageRestrictionPin;
        /// <summary>
        /// The PIN above is an int while these are strings. As an int, a PIN entered as 0042
        /// becomes 42 and reads back as 42, dropping the leading zeros.
        /// </summary>
        private string ageRestrictionPinText;
        private string ageRestrictionPinInfoText;
        private string ageRestrictionText;
        private string ageRestrictionInfoText;

        private bool restrictedOption;
        private string operaApiEntry;
        private string operaHotelIDEntry;
        private string operaClientIDEntry;
        private string operaClientSecretEntry;
        private string operaURLEntry;
        private string operaUserNameEntry;
        private string operaPasswordEntry;
        private string operaCashierIDEntry;
        private string operaTransactionCodeEntry;
        /// <summary>
        /// Both lists are null until assigned, so code that enumerates or adds to them before then
        /// throws NullReferenceException.
        /// </summary>
        private List<string> categories;
        private List<string> portsInUse;
        private string swipeSessionText;
        /// <summary>
        /// Brush fields start null; a control whose Background is bound to a null Brush paints no
        /// background for that area.
        /// </summary>
        private Brush _background;
        private Brush uptRedBackground;
        private Brush nayaxRedBackground;
        private Brush sensorBoardBackground;


        /// <summary>
        /// default(Visibility) is Visible, whose underlying value is 0, so every Visibility field
        /// here shows its element until assigned. To start hidden, a field has to be set to
        /// Collapsed or Hidden explicitly.
        /// </summary>
        private Visibility normalViewVisible;
        private Visibility _advancedViewVisible;

        //Barcode Scanner
        private Visibility _barcodeScannerNoneVisibility;
        //Bill Validator
        private Visibility _billValidatorPortVisibility;

        //Fingerprint Scanner
        private Visibility _fingerprintScannerDP4050Visibility;

        //Credit Handler - Heartland
        private Visibility _heartlandVisibility;

        //Credit Handler - Lynk
        private Visibility lynkVisibility;

        //Magnetic Strip Reader
        private Visibility magneticStripeReaderVisibility;

        //Nayax Terminal
        private Visibility nayaxTerminalPortVisibility;

        //Tab Control
        private TabItem _tabControlSelectedItem;

        //Temperature Monitor
        private Visibility _temperatureVisibility;

        //UPT-1000
        private Visibility _UPT1000Visibility;

        //Credit Handler - ELBENEX CardSwipe
        private Visibility _elbenexVisibility;

        //Credit Handler - ELBENEX Ecommerce
        private Visibility _elbenexEcommerceVisibility;


        //Pin Code
        private Visibility _pinViewVisible;
        private Visibility _restrictedCategoryViewVisible;

        //Temperature Sensor
        private Visibility monitorDifferenceViewVisible;
        /// <summary>
        /// There is one error flag per port-bearing device, so each port warning can be shown or
        /// hidden independently of the others.
        /// </summary>
        private Visibility billPortErrorVisibility;
        private Visibility uptPortErrorVisibility;
        private Visibility nayaxPortErrorVisibility;
        private Visibility sensorBoardPortErrorVisibility;
        private Visibility veCashCardVisibility;
        private Visibility operaVisibility;

        //Sensor Board Port
        private Visibility _sensorBoardPortVisibility;
        private Visibility _sessionErrorVisibility;
        private Visibility _globalConnectVisibility;
        #endregion

        #region Public Properties

        /// <summary>
        /// Every string property from here on follows one pattern: the getter returns its backing
        /// field, and the setter stores the value and then raises PropertyChanged with the
        /// property's own name.
        /// </summary>
        public string AdminMenuText
        {
            get
            {
                return _adminMenuText;
            }
            set
            {
                // The field is written before the event so that a handler reading AdminMenuText
                // while handling PropertyChanged already gets the new text; with the two lines
                // swapped it would see the old one.
                _adminMenuText = value;
                // The string passed must equal the property name exactly. A misspelt name raises
                // the event for a property nobody binds to, and the screen keeps the old text with
                // no error reported.
                OnPropertyChanged("AdminMenuText");
            }
        }

        public string ConfigText
        {
            get
            {
                return _configText;
            }
            set
            {
                _configText = value;
                // There is no equality check before notifying: assigning the same text again still
                // raises PropertyChanged, so bound controls re-read the value each time the setter
                // runs.
                OnPropertyChanged("ConfigText");
            }
        }

        public string DeviceTestText
        {
            get
            {
                return _deviceTestText;
            }
            set
            {
                // There is no null check either: null is stored and announced, and a TextBlock
                // bound to it then shows empty text.
                _deviceTestText = value;
                // OnPropertyChanged comes from ObservableObject, which wraps the name in
                // PropertyChangedEventArgs and invokes PropertyChanged; when no view has
                // subscribed, the call does nothing.
                OnPropertyChanged("DeviceTestText");
            }
        }

        public string ReloadText
        {
            get
            {
                return _reloadText;
            }
            set
            {
                _reloadText = value;
                OnPropertyChanged("ReloadText");
            }
        }

        public string LoadDefaultsText
        {
            get
            {
                return _loadDefaultsText;
            }
            set
            {
                _loadDefaultsText = value;
                OnPropertyChanged("LoadDefaultsText");
            }
        }

        public string SaveText
        {
            get
            {
                return _saveText;
            }
            set
            {
                _saveText = value;
                OnPropertyChanged("SaveText");
            }
        }

        public string KioskText
        {
            get
            {
                return _kioskText;
            }
            set
            {
                _kioskText = value;
                OnPropertyChanged("KioskText");
            }
        }

        public string NameText
        {
            get
            {
                return _nameText;
            }
            set
            {
                // NameText wraps _nameText, which is a different field from name; setting one
                // never changes the other.
                _nameText = value;
                OnPropertyChanged("NameText");
            }
        }

        public string InfoNameText
        {
            get
            {
                return _infoNameText;
            }
            set
            {
                _infoNameText = value;
                OnPropertyChanged("InfoNameText");
            }
        }

        public string BarcodeScannerText
        {
            get
            {
                return _barcodeScannerText;
            }
            set
            {
                _barcodeScannerText = value;
                OnPropertyChanged("BarcodeScannerText");
            }
        }

        public string BarcodeTimeoutText
        {
            get
            {
                return _barcodeTimeoutText;
            }
            set
            {
                _barcodeTimeoutText = value;
                OnPropertyChanged("BarcodeTimeoutText");
            }
        }

        public string BarcodeInfoText
        {
            get
            {
                return _barcodeInfoText;
            }
            set
            {
                _barcodeInfoText = value;
                OnPropertyChanged("BarcodeInfoText");
            }
        }

        public string BarcodeTimeoutInfoText
        {
            get
            {
                return _barcodeTimeoutInfoText;
            }
            set
            {
                _barcodeTimeoutInfoText = value;
                OnPropertyChanged("BarcodeTimeoutInfoText");
            }
        }

        public string BarcodeTimeoutEntry
        {
            get
            {
                return _barcodeTimeoutEntry;
            }
            set
            {
                // The typed text is stored unparsed and with no range check, so '0', '-5' and
                // 'abc' are all kept and announced alike; the code that consumes it must parse and
                // validate it.
                _barcodeTimeoutEntry = value;
                OnPropertyChanged("BarcodeTimeoutEntry");
            }
        }

        /// <summary>
        /// BillValInfoText wraps _billValInfoText and is separate from BillValidatorText despite
        /// the similar names; the two can hold different strings.
        /// </summary>
        public string BillValInfoText
        {
            get
            {
                return _billValInfoText;
            }
            set
            {
                _billValInfoText = value;
                OnPropertyChanged("BillValInfoText");
            }
        }

        public string BillValidatorText
        {
            get
            {
                return _billValidatorText;
            }
            set
            {
                _billValidatorText = value;
                OnPropertyChanged("BillValidatorText");
            }
        }

        public string SensorBoardText
        {
            get
            {
                return _sensorBoardText;
            }
            set
            {
                _sensorBoardText = value;
                OnPropertyChanged("SensorBoardText");
            }
        }

        public string SensorBoardInfoText
        {
            get
            {
                return _sensorBoardInfoText;
            }
            set
            {
                _sensorBoardInfoText = value;
                OnPropertyChanged("SensorBoardInfoText");
            }
        }

        public string TransactionCanceledAlertText
        {
            get
            {
                return _transactionCanceledAlertText;
            }
            set
            {
                _transactionCanceledAlertText = value;
                OnPropertyChanged("TransactionCanceledAlertText");
            }
        }

        public string TransactionCanceledAlertInfoText
        {
            get
            {
                return _transactionCanceledAlertInfoText;
            }
            set
            {
                _transactionCanceledAlertInfoText = value;
                OnPropertyChanged("TransactionCanceledAlertInfoText");
            }
        }

        public string NayaxPortText
        {
            get
            {
                return _nayaxPortText;
            }
            set
            {
                _nayaxPortText = value;
                OnPropertyChanged("NayaxPortText");
            }
        }

        public string NayaxPortInfoText
        {
            get
            {
                return _nayaxPortInfoText;
            }
            set
            {
                _nayaxPortInfoText = value;
                OnPropertyChanged("NayaxPortInfoText");
            }
        }

        public string ThemeText
        {
            get
            {
                return _themeText;
            }
            set
            {
                _themeText = value;
                OnPropertyChanged("ThemeText");
            }
        }

        public string ThemeInfoText
        {
            get
            {
                return _themeInfoText;
            }
            set
            {
                _themeInfoText = value;
                OnPropertyChanged("ThemeInfoText");
            }
        }

        public string RestrictedCategoryText
        {
            get
            {
                return _restrictedCategoryText;
            }
            set
            {
                _restrictedCategoryText = value;
                OnPropertyChanged("RestrictedCategoryText");
            }
        }

        public string RestrictedCategoryInfoText
        {
            get
            {
                return _restrictedCategoryInfoText;
            }
            set
            {
                _restrictedCategoryInfoText = value;
                OnPropertyChanged("RestrictedCategoryInfoText");
            }
        }

        public string BarcodeSoundText
        {
            get
            {
                return _barcodeSoundText;
            }
            set
            {
                _barcodeSoundText = value;
                OnPropertyChanged("BarcodeSoundText");
            }
        }

        public string BarcodeSoundInfoText
        {
            get
            {
                return _barcodeSoundInfoText;
            }
            set
            {
                _barcodeSoundInfoText = value;
                OnPropertyChanged("BarcodeSoundInfoText");
            }
        }

        /// <summary>
        /// The name passed here is "MSRText", matching the upper-case property name character for
        /// character, as a binding needs.
        /// </summary>
        public string MSRText
        {
            get
            {
                return _msrText;
            }
            set
            {
                _msrText = value;
                OnPropertyChanged("MSRText");
            }
        }

        public string MSRInfoText
        {
            get
            {
                return _msrInfoText;
            }
            set
            {
                _msrInfoText = value;
                OnPropertyChanged("MSRInfoText");
            }
        }

        public string DoorSwitchText
        {
            get
            {
                return _doorSwitchText;
            }
            set
            {
                _doorSwitchText = value;
                OnPropertyChanged("DoorSwitchText");
            }
        }

        public string DoorSwitchInfoText
        {
            get
            {
                return _doorSwitchInfoText;
            }
            set
            {
                _doorSwitchInfoText = value;
                OnPropertyChanged("DoorSwitchInfoText");
            }
        }

        public string SSTimeoutText
        {
            get
            {
                return _ssTimeoutText;
            }
            set
            {
                _ssTimeoutText = value;
                OnPropertyChanged("SSTimeoutText");
            }
        }

        public string ScannerPositionText
        {
            get
            {
                return scannerPositionText;
            }
            set
            {
                // Writes the field without an underscore, scannerPositionText, and then notifies,
                // in the same order as every other setter here.
                scannerPositionText = value;
                OnPropertyChanged("ScannerPositionText");
            }
        }

        public string ScannerPositionInfoText
        {
            get
            {
                return scannerPositionInfoText;
            }
            set
            {
                scannerPositionInfoText = value;
                OnPropertyChanged("ScannerPositionInfoText");
            }
        }

        /// <summary>
        /// Declared after the scanner-position pair although its caption SSTimeoutText comes before
        /// it; declaration order has no effect on binding.
        /// </summary>
        public string SSTimeoutInfoText
        {
            get
            {
                return _ssTimeoutInfoText;
            }
            set
            {
                _ssTimeoutInfoText = value;
                OnPropertyChanged("SSTimeoutInfoText");
            }
        }

        /// <summary>
        /// SessionTimeoutText carries caption text only; the timeout value is the int
        /// sessionTimeout, which this property never reads or writes.
        /// </summary>
        public string SessionTimeoutText
        {
            get
            {
                return _sessionTimeoutText;
            }
            set
            {
                _sessionTimeoutText = value;
                OnPropertyChanged("SessionTimeoutText");
            }
        }

        public string SessionTimeoutInfoText
        {
            get
            {
                return _sessionTimeoutInfoText;
            }
            set
            {
                _sessionTimeoutInfoText = value;
                OnPropertyChanged("SessionTimeoutInfoText");
            }
        }

        public string TieredPricingConfigText
        {
            get
            {
                return _tieredPricingConfigText;
            }
            set
            {
                _tieredPricingConfigText = value;
                OnPropertyChanged("TieredPricingConfigText");
            }
        }

        /// <summary>
        /// TieredPricingTypeText is text only; the pricing choice is the enum field
        /// tieredPricingType and the fee is the decimal tieredPricingFee.
        /// </summary>
        public string TieredPricingTypeText
        {
            get
            {
                return _tieredPricingTypeText;
            }
            set
            {
                _tieredPricingTypeText = value;
                OnPropertyChanged("TieredPricingTypeText");
            }
        }

        public string TieredPricingTypeInfoText
        {
            get
            {
                return _tieredPricingTypeInfoText;
            }
            set
            {
                _tieredPricingTypeInfoText = value;
                OnPropertyChanged("TieredPricingTypeInfoText");
            }
        }

        public string TieredPricingFeeText
        {
            get
            {
                return _tieredPricingFeeText;
            }
            set
            {
                _tieredPricingFeeText = value;
                OnPropertyChanged("TieredPricingFeeText");
            }
        }

        public string TieredPricingFeeInfoText
        {
            get
            {
                return _tieredPricingFeeInfoText;
            }
            set
            {
                _tieredPricingFeeInfoText = value;
                OnPropertyChanged("TieredPricingFeeInfoText");
            }
        }

        /// <summary>
        /// TransactionFeeText is the caption string; the amount itself is the decimal
        /// TransactionFee below, which has its own notification rule.
        /// </summary>
        public string TransactionFeeText
        {
            get
            {
                return _transactionFeeText;
            }
            set
            {
                _transactionFeeText = value;
                OnPropertyChanged("TransactionFeeText");
            }
        }

        public string TransactionFeeInfoText
        {
            get
            {
                return _transactionFeeInfoText;
            }
            set
            {
                _transactionFeeInfoText = value;
                OnPropertyChanged("TransactionFeeInfoText");
            }
        }

        /// <summary>
        /// TransactionFee is the one property in this section that notifies only on a real change,
        /// so writing the amount it already holds makes no bound control re-read it.
        /// </summary>
        public decimal TransactionFee
        {
            get
            {
                return transactionFee;
            }
            set
            {
                // decimal equality ignores trailing zeros: 1.50m equals 1.5m. Setting 1.50 while
                // 1.5 is stored skips the block, the field keeps 1.5, and a display without a
                // fixed format still shows 1.5.
                if (value != transactionFee)
                {
                    // The new amount is stored before the event, so a listener reading
                    // TransactionFee in its handler gets, for example, 2.00 after a change from
                    // 1.50.
                    transactionFee = value;
                    OnPropertyChanged("TransactionFee");
                }
            }
        }

        /// <summary>
        /// This returns to the unconditional pattern: CreditHandlerText notifies on every
        /// assignment, whether the value is equal or not.
        /// </summary>
        public string CreditHandlerText
        {
            get
            {
                return _creditHandlerText;
            }
            set
            {
                _creditHandlerText = value;
                OnPropertyChanged("CreditHandlerText");
            }
        }

        public string CreditHandlerClientText
        {
            get
            {
                return _creditHandlerClientText;
            }
            set
            {
                _creditHandlerClientText = value;
                OnPropertyChanged("CreditHandlerClientText");
            }
        }

        public string CreditHandlerClientInfoText
        {
            get
            {
                return _creditHandlerClientInfoText;
            }
            set
            {
                _creditHandlerClientInfoText = value;
                OnPropertyChanged("CreditHandlerClientInfoText");
            }
        }

        /// <summary>
        /// CHMaxAttemptsText is only the caption; the attempt count lives in the int
        /// creditHandlerMaxNumberOfAttempts, which this property neither reads nor writes.
        /// </summary>
        public string CHMaxAttemptsText
        {
            get
            {
                return _chMaxAttemptsText;
            }
            set
            {
                _chMaxAttemptsText = value;
                OnPropertyChanged("CHMaxAttemptsText");
            }
        }

        public string CHMaxAttemptsInfoText
        {
            get
            {
                return _chMaxAttemptsInfoText;
            }
            set
            {
                _chMaxAttemptsInfoText = value;
                OnPropertyChanged("CHMaxAttemptsInfoText");
            }
        }

        /// <summary>
        /// Likewise, CHRetryIntervalText carries text only; the interval value is the int
        /// creditHandlerRetryIntervalSeconds.
        /// </summary>
        public string CHRetryIntervalText
        {
            get
            {
                return _chRetryIntervalText;
            }
            set
            {
                _chRetryIntervalText = value;
                OnPropertyChanged("CHRetryIntervalText");
            }
        }

        public string CHRetryIntervalInfoText
        {
            get
            {
                return _chRetryIntervalInfoText;
            }
            set
            {
                _chRetryIntervalInfoText = value;
                OnPropertyChanged("CHRetryIntervalInfoText");
            }
        }

        /// <summary>
        /// CHOfflineSalesText holds its caption only. The switch is the bool
        /// creditHandlerOfflineSales and the default balance is the decimal
        /// creditHandlerOfflineSalesDefaultBalance, and this setter touches neither.
        /// </summary>
        public string CHOfflineSalesText
        {
            get
            {
                return _chOfflineSalesText;
            }
            set
            {
                _chOfflineSalesText = value;
                OnPropertyChanged("CHOfflineSalesText");
            }
        }

        #endregion
    }
}
