/*
 * Reads the kiosk's stored settings from configurationService into this view model's properties,
 * and handles a few admin-screen view actions. LoadSettings fetches each setting by its
 * SettingNames key, most of them with a literal second argument such as an enum's none member, a
 * bool, a count or a decimal zero. Reset is the public way to run that load again, so its values
 * replace whatever the properties held before. Two button handlers switch between the normal and
 * advanced panels and then call SelectionCategory. A tab handler hands focus to the selected item.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Service.Configuration;
using Service.Configuration.Enums;
using System.Windows;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AdminConfigurationViewModel : ObservableObject
    {
        #region Methods

        /// <summary>
        /// Assigns each property from one configuration lookup, in a fixed order. There are no
        /// checks or conversions between the calls, so a value is stored exactly as GetValue
        /// returns it. If a lookup throws, the load stops there: properties earlier in the list
        /// already hold fresh values and later ones keep their old ones.
        /// </summary>
        private void LoadSettings()
        {
            // Calls with a second argument pass a literal whose type matches the target property:
            // enum members for device and option choices, ints for counts and intervals, bools for
            // switches, and M-suffixed decimals for money.
            Theme = configurationService.GetValue(SettingNames.THEME, themeTypes.blue);
            AgeRestrictionPin = configurationService.GetValue(SettingNames.AGERESTRICTION_PIN, 1234);
            RestrictedOption = configurationService.GetValue(SettingNames.AGERESTRICTION_PIN_OVERRIDE, true);
            BarcodeScanner = configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER, barcodeScannerTypes.none);
            // Like several string-style entries below, this call passes only the key. What it
            // yields for an unset key depends on GetValue's one-argument form, not on any value
            // given here.
            BarcodeTimeoutEntry = configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER_TIMEBETWEENSCANS);
            BarcodeScannerPlaySound = configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNERPLAYSOUND, true);
            BillValidatorPort = configurationService.GetValue(SettingNames.DEVICES_BILLVALIDATORPORT);
            BillValidatorReader = configurationService.GetValue(SettingNames.DEVICES_BILLVALIDATORREADER, billValidatorTypes.none);
            Category = configurationService.GetValue(SettingNames.AGERESTRICTION_CATEGORY);
            CameraEnabled = configurationService.GetValue(SettingNames.CAMERAENABLED, true);
            CameraHeight = configurationService.GetValue(SettingNames.DEVICES_CAMERAHEIGHT, 360);
            CameraWidth = configurationService.GetValue(SettingNames.DEVICES_CAMERAWIDTH, 640);
            CameraSnapshotPath = configurationService.GetValue(SettingNames.CAMERASNAPSHOTPATH);
            CancelationAudioAlert = configurationService.GetValue(SettingNames.CREDITHANDLER_CANCELATIONAUDIOALERT, true);
            // The reload amounts arrive as a single value and are stored unchanged. Any splitting
            // or validation of the list is not done in this method.
            CreditHandlerCCReloadAmounts = configurationService.GetValue(SettingNames.CREDITHANDLER_CREDITHANDLERCCRELOADAMOUNTS);
            CreditHandlerClient = configurationService.GetValue(SettingNames.CREDITHANDLER_CLIENT, creditHandlerClientTypes.none);
            CreditHandlerMaxLifetime = configurationService.GetValue(SettingNames.CREDITHANDLER_MAXLIFETIME, 30);
            CreditHandlerMaxNumberOfAttempts = configurationService.GetValue(SettingNames.CREDITHANDLER_MAXNUMBEROFATTEMPTS, 3000);
            CreditHandlerOfflineCreditCardSales = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, false);
            CreditHandlerOfflineSales = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINESALES, false);
            // 0.00M makes the fallback a decimal rather than a double, so it matches a decimal
            // property without a cast. The same applies to the cart maximum, the tiered fee and
            // the transaction fee.
            CreditHandlerOfflineSalesDefaultBalance = configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINESALESDEFAULTBALANCE, 0.00M);
            CreditHandlerRetryIntervalSeconds = configurationService.GetValue(SettingNames.CREDITHANDLER_RETRYINTERVALSECONDS, 300);
            // This group and the ones that follow load connection settings for one credit handler
            // each. They include URIs, user names, passwords, tokens and IDs. They are read one
            // after another with no fallback, and nothing here checks that a group is complete.
            CreditHandlerHeartlandDeveloperId = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_DEVELOPERID);
            CreditHandlerHeartlandDeviceId = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_DEVICEID);
            CreditHandlerHeartlandEncryptionVersionType = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_ENCRYPTIONVERSIONTYPE);
            CreditHandlerHeartlandLicenseId = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_LICENSEID);
            CreditHandlerHeartlandPassword = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_PASSWORD);
            CreditHandlerHeartlandSiteId = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_SITEID);
            CreditHandlerHeartlandUri = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_URI);
            CreditHandlerHeartlandUsername = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_USERNAME);
            CreditHandlerHeartlandVersionNbr = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_VERSIONNBR);
            // Two endpoint sets for the same handler, card swipe and ecommerce, are loaded side by
            // side. Each has its own URI, user name, password, serial number and token, and they
            // are kept separate so they can differ.
            CreditHandlerELBENEXStoredValueName = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_STOREDVALUENAME);
            CreditHandlerELBENEXCardswipeUri = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_URI);
            CreditHandlerElbenexCardswipeUsername = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME);
            CreditHandlerElbenexCardswipePassword = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD);
            CreditHandlerElbenexCardswipeSerialNumber = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_SERIALNUMBER);
            CreditHandlerElbenexCardswipeToken = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_TOKEN);
            CreditHandlerELBENEXEcommerceUri = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_URI);
            CreditHandlerElbenexEcommerceUsername = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_USERNAME);
            CreditHandlerElbenexEcommercePassword = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_PASSWORD);
            CreditHandlerElbenexEcommerceSerialNumber = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_SERIALNUMBER);
            CreditHandlerElbenexEcommerceToken = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_TOKEN);
            CreditHandlerHeartlandUsConnectToken = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTTOKEN);
            CreditHandlerHeartlandUsConnectUri = configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI);
            DefaultLanguage = configurationService.GetValue(SettingNames.MULTILANGUAGE_DEFAULT, defaultLanguages.English);
            // 100000 is the literal passed with the comparison-threshold key. Its meaning comes
            // from whatever consumes DP4500ComparisonThreshold, not from this method.
            DP4500ComparisonThreshold = configurationService.GetValue(SettingNames.DEVICES_DP4500COMPARISONTHRESHOLD, 100000);
            FingerprintScanner = configurationService.GetValue(SettingNames.DEVICES_FINGERPRINTSCANNER, fingerprintScannerTypes.none);
            // Retry interval, attempt count and piggyback attempt count are read as three
            // independent ints. Nothing here relates one to another.
            LynkRetryInterval = configurationService.GetValue(SettingNames.CREDITHANDLER_LYNK_RETRYINTERVAL, 90);
            LynkMaxNumberAttempts = configurationService.GetValue(SettingNames.CREDITHANDLER_LYNK_MAXNUMBERATTEMPTS, 3);
            LynkMaxNumberPiggybackAttempts = configurationService.GetValue(SettingNames.CREDITHANDLER_LYNK_MAXNUMBERPIGGYBACKATTEMPTS, 3);
            MagneticStripeReader = configurationService.GetValue(SettingNames.DEVICES_MAGNETICSTRIPEREADER, magneticStripeReaderTypes.none);
            MiddlewareApiKey = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREAPIKEY);
            // The middleware sync values are plain ints read one by one (120, 150, 30, 120, 120,
            // 1800, 3600, 3600). How they are interpreted is left to the code that uses these
            // properties.
            MiddlewareSendCollections = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDCOLLECTIONS, 120);
            MiddlewareSendHeartbeat = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDHEARTBEAT, 150);
            MiddlewareSendMessages = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDMESSAGES, 30);
            MiddlewareSendReloads = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDRELOADS, 120);
            MiddlewareSendSales = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDSALES, 120);
            MiddlewareUpdateLocation = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATELOCATION, 1800);
            MiddlewareUpdateProducts = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPRODUCTS, 3600);
            MiddlewareUpdateAdvertisements = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEADVERTISEMENTS, 3600);
            MiddlewareUri = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREURI);
            MultiLanguageEnabled = configurationService.GetValue(SettingNames.MULTILANGUAGEENABLED, false);
            Name = configurationService.GetValue(SettingNames.NAME);
            NayaxTerminal = configurationService.GetValue(SettingNames.DEVICES_NAYAXTERMINAL, nayaxTerminalTypes.none);
            NayaxTerminalPort = configurationService.GetValue(SettingNames.DEVICES_NAYAXTERMINALPORT);
            // SelectedScannerPosition takes a bool here, so the scanner position is held as a
            // two-way choice.
            SelectedScannerPosition = configurationService.GetValue(SettingNames.SCANNER_POSITION, true);
            ScreenSaverTimeout = configurationService.GetValue(SettingNames.SCREENSAVERTIMEOUT, 120);
            DisplayReceiptOptional = configurationService.GetValue(SettingNames.DISPLAYRECEIPTOPTIONAL, true);
            DisplayReceiptTimeout = configurationService.GetValue(SettingNames.DISPLAYRECEIPTTIMEOUT, 5);
            PrinterType = configurationService.GetValue(SettingNames.DEVICES_PRINTER, printerTypes.none);
            SensorBoard = configurationService.GetValue(SettingNames.DEVICES_SENSORBOARD, sensorBoardTypes.none);
            SensorBoardPort = configurationService.GetValue(SettingNames.DEVICES_SENSORBOARDPORT);
            SessionTimeout = configurationService.GetValue(SettingNames.SESSIONTIMEOUT, 180);
            // Zero is the literal for both cart limits. This method attaches no meaning to zero.
            // Any rule such as treating 0 as "no limit" would have to live in the code that checks
            // cart totals.
            ShoppingCartMaxAmount = configurationService.GetValue(SettingNames.SHOPPINGCART_MAXAMOUNT, 0.00M);
            ShoppingCartMaxQuantity = configurationService.GetValue(SettingNames.SHOPPINGCART_MAXQUANTITY, 0);
            SuccessAudioAlert = configurationService.GetValue(SettingNames.CREDITHANDLER_SUCCESSAUDIOALERT, false);
            TemperatureLogInterval = configurationService.GetValue(SettingNames.TEMPERATURELOGINTERVAL, 15);
            CastlesTerminal = configurationService.GetValue(SettingNames.DEVICES_CASTLESTERMINAL, castlesTerminalTypes.none);
            UPT1000Port = configurationService.GetValue(SettingNames.DEVICES_UPT1000PORT);
            UdpMessagePortEntry = configurationService.GetValue(SettingNames.UDPMESSAGE_PORT);
            UdpMessageSubnetAddress = configurationService.GetValue(SettingNames.UDPMESSAGE_SUBNETADDRESS);
            // Five temperature monitors, numbered 1 to 5, each load the same four values: areas
            // with no fallback, then max, offset and shutdown, each with 0. A sixth monitor would
            // need four more lines in this pattern, with matching SettingNames keys.
            TemperatureMonitor1_Areas = configurationService.GetValue(SettingNames.TEMPMONITOR_1_AREAS);
            TemperatureMonitor1_Max = configurationService.GetValue(SettingNames.TEMPMONITOR_1_MAX, 0);
            TemperatureMonitor1_Offset = configurationService.GetValue(SettingNames.TEMPMONITOR_1_OFFSET, 0);
            TemperatureMonitor1_Shutdown = configurationService.GetValue(SettingNames.TEMPMONITOR_1_SHUTDOWN, 0);
            TemperatureMonitor2_Areas = configurationService.GetValue(SettingNames.TEMPMONITOR_2_AREAS);
            TemperatureMonitor2_Max = configurationService.GetValue(SettingNames.TEMPMONITOR_2_MAX, 0);
            TemperatureMonitor2_Offset = configurationService.GetValue(SettingNames.TEMPMONITOR_2_OFFSET, 0);
            TemperatureMonitor2_Shutdown = configurationService.GetValue(SettingNames.TEMPMONITOR_2_SHUTDOWN, 0);
            TemperatureMonitor3_Areas = configurationService.GetValue(SettingNames.TEMPMONITOR_3_AREAS);
            TemperatureMonitor3_Max = configurationService.GetValue(SettingNames.TEMPMONITOR_3_MAX, 0);
            TemperatureMonitor3_Offset = configurationService.GetValue(SettingNames.TEMPMONITOR_3_OFFSET, 0);
            TemperatureMonitor3_Shutdown = configurationService.GetValue(SettingNames.TEMPMONITOR_3_SHUTDOWN, 0);
            TemperatureMonitor4_Areas = configurationService.GetValue(SettingNames.TEMPMONITOR_4_AREAS);
            TemperatureMonitor4_Max = configurationService.GetValue(SettingNames.TEMPMONITOR_4_MAX, 0);
            TemperatureMonitor4_Offset = configurationService.GetValue(SettingNames.TEMPMONITOR_4_OFFSET, 0);
            TemperatureMonitor4_Shutdown = configurationService.GetValue(SettingNames.TEMPMONITOR_4_SHUTDOWN, 0);
            TemperatureMonitor5_Areas = configurationService.GetValue(SettingNames.TEMPMONITOR_5_AREAS);
            TemperatureMonitor5_Max = configurationService.GetValue(SettingNames.TEMPMONITOR_5_MAX, 0);
            TemperatureMonitor5_Offset = configurationService.GetValue(SettingNames.TEMPMONITOR_5_OFFSET, 0);
            TemperatureMonitor5_Shutdown = configurationService.GetValue(SettingNames.TEMPMONITOR_5_SHUTDOWN, 0);
            // The tiered pricing type and its fee are read as an unrelated pair. A nonzero fee is
            // loaded even when the type is none.
            TieredPricingType = configurationService.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGTYPE, tieredPricingTypes.none);
            TieredPricingFee = configurationService.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGFEE, 0.00M);
            // The token entry comes from a STOREDVALUECARD key, while the URL, prefix and case
            // flag come from CREDITHANDLER_CASHCARD keys. All four still fill the cash-card fields
            // on this screen.
            VeCashCardApiTokenEntry = configurationService.GetValue(SettingNames.STOREDVALUECARD_WEBTOKEN);
            VeCashCardURLEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_URI);
            VeCashCardPrefixEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_PREFIX);
            CaseSensitive = configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_CASESENSITIVE, false);

            // The hotel-system connection fields are read as a block. They include API key, hotel
            // and client IDs, client secret, URL, credentials, cashier ID and transaction code.
            // Each is bound to an entry property that the admin can edit.
            OperaApiEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_APIKEY);
            OperaHotelIDEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_HOTELID);
            OperaClientIDEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_CLIENTID);
            OperaClientSecretEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_CLIENTSECRET);
            OperaURLEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_URL);
            OperaUserNameEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_USERNAME);
            OperaPasswordEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_PASSWORD);
            OperaCashierIDEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_CASHIERID);
            OperaTransactionCodeEntry = configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_TRANSACTIONCODE);
            // SwipeSessionTimer is called with true on every load, including each Reset, in the
            // middle of the reads. TransactionFee is assigned only after it returns, so any code
            // it triggers that reads TransactionFee sees the previous value.
            SwipeSessionTimer(true);

            TransactionFee = configurationService.GetValue(SettingNames.TRANSACTIONFEE, 0.00M);
        }

        /// <summary>
        /// Runs when the selected tab changes and passes focus to the new selection.
        /// </summary>
        private void TabSelectionChanged()
        {
            // The null-conditional call makes this a no-op when no item is selected. Focus's
            // return value is ignored, so a refused focus request goes unnoticed.
            TabControlSelectedItem?.Focus();
        }

        /// <summary>
        /// Hides the advanced panel and shows the normal one, then recomputes the category
        /// selection for the panel now visible.
        /// </summary>
        private void AdvancedViewButtonClicked()
        {
            // Collapsed, unlike Hidden, also frees the panel's layout space, so the visible panel
            // can take its place. The two assignments are always opposite, so exactly one panel is
            // shown after this handler runs.
            AdvancedViewVisible = Visibility.Collapsed;
            NormalViewVisible = Visibility.Visible;
            // SelectionCategory runs after both visibilities are set, so it sees the final panel
            // state.
            SelectionCategory();
        }

        /// <summary>
        /// Mirror image of AdvancedViewButtonClicked: it shows the advanced panel and collapses the
        /// normal one. It then makes the same SelectionCategory call.
        /// </summary>
        private void NormalButtonClicked()
        {
            AdvancedViewVisible = Visibility.Visible;
            NormalViewVisible = Visibility.Collapsed;
            SelectionCategory();
        }

        #endregion Methods

        #region Public Methods

        /// <summary>
        /// Public entry that reloads every setting from the configuration service. Assigning the
        /// properties overwrites any edits made on the screen since the last load.
        /// </summary>
        public void Reset()
        {
            // Because Reset only delegates, it has the same effects as the load itself, including
            // the SwipeSessionTimer(true) call part-way through.
            LoadSettings();
        }

        #endregion Public Methods
    }
}
