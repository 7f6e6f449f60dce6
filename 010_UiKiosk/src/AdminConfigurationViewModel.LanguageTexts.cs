/*
 * Loads the text for a configuration view model's labels, section headings and help texts from a
 * language service. The class derives from CommunityToolkit's ObservableObject. Its single method
 * calls languageService.GetValue once per literal key and stores each result in a property of this
 * partial class. Most settings get a pair of strings: a short label and a longer help text,
 * usually keyed with an INFO_ prefix. No assignment reads another, so the calls can be reordered
 * or regrouped. Only the key string decides which text appears, so a property can be renamed
 * without touching its key.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Ui.Kiosk
{
    public partial class AdminConfigurationViewModel : ObservableObject
    {
        #region Language

        /// <summary>
        /// Stores whatever the language service returns at the moment of the call. If the service
        /// later returns different text for a key, these properties keep the earlier strings until
        /// this method runs again. What GetValue yields for a key absent from the language data is
        /// decided by the service, not here.
        /// </summary>
        private void LoadLanguages()
        {
            // The key is the only link to the language data. Each literal must match an entry
            // there character for character, or the property receives whatever the service gives
            // for an unknown key.
            AdminMenuText = languageService.GetValue("ADMINISTRATIVE_MENU");
            // Age restriction follows the plainest pattern, where the help key is the label key
            // with INFO_ in front. For example, AGE_RESTRICTION_PIN becomes
            // INFO_AGE_RESTRICTION_PIN.
            AgeRestrictionText = languageService.GetValue("AGE_RESTRICTION");
            AgeRestrictionInfoText = languageService.GetValue("INFO_AGE_RESTRICTION");
            AgeRestrictionPinText = languageService.GetValue("AGE_RESTRICTION_PIN");
            AgeRestrictionPinInfoText = languageService.GetValue("INFO_AGE_RESTRICTION_PIN");
            // These two keys name a view mode, not a setting, so neither has an INFO_ counterpart.
            AdvancedText = languageService.GetValue("ADVANCED_VIEW");
            APIText = languageService.GetValue("API");
            // The temperature help keys carry a TEMPERATURE qualifier that their label keys lack.
            // Here AREAS pairs with INFO_TEMPERATURE_AREAS, and MAX, OFFSET and SHUTDOWN pair the
            // same way further down.
            AreasInfoText = languageService.GetValue("INFO_TEMPERATURE_AREAS");
            AreasText = languageService.GetValue("AREAS");
            BackToTopText = languageService.GetValue("BACK_TO_TOP");
            // The barcode keys show why a help key can't be built by prefixing INFO_ to a label
            // key. The label BARCODE_SCANNER pairs with INFO_BARCODESCANNER, and BARCODE_TIMEOUT
            // pairs with INFO_BARCODESCANNER_TIMEOUT.
            BarcodeInfoText = languageService.GetValue("INFO_BARCODESCANNER");
            BarcodeTimeoutInfoText = languageService.GetValue("INFO_BARCODESCANNER_TIMEOUT");
            BarcodeScannerText = languageService.GetValue("BARCODE_SCANNER");
            BarcodeTimeoutText = languageService.GetValue("BARCODE_TIMEOUT");
            BarcodeSoundInfoText = languageService.GetValue("INFO_BARCODESCANNER_PLAYSOUND");
            BarcodeSoundText = languageService.GetValue("BARCODE_SCANNER_PLAY_SOUND");
            // The label key keeps the underscore in BILL_VALIDATOR, while the help keys join it as
            // BILLVALIDATOR.
            BillValidatorText = languageService.GetValue("BILL_VALIDATOR");
            BillValInfoText = languageService.GetValue("INFO_BILLVALIDATOR");
            BillValidatorPortText = languageService.GetValue("BILL_VALIDATOR_PORT");
            BillValidatorPortInfoText = languageService.GetValue("INFO_BILLVALIDATOR_PORT");
            // The multi-language and camera keys follow the INFO_ plus label pattern exactly. For
            // example, CAMERA_WIDTH pairs with INFO_CAMERA_WIDTH.
            MultiLanguageEnabledInfoText = languageService.GetValue("INFO_MULTILANGUAGE_ENABLED");
            MultiLanguageEnabledText = languageService.GetValue("MULTILANGUAGE_ENABLED");
            CameraEnabledInfoText = languageService.GetValue("INFO_CAMERA_ENABLED");
            CameraEnabledText = languageService.GetValue("CAMERA_ENABLED");
            CameraHeightInfoText = languageService.GetValue("INFO_CAMERA_HEIGHT");
            CameraHeightText = languageService.GetValue("CAMERA_HEIGHT");
            CameraSnapshotPathInfoText = languageService.GetValue("INFO_CAMERA_SNAPSHOT_PATH");
            CameraSnapshotPathText = languageService.GetValue("CAMERA_SNAPSHOT_PATH");
            CameraWidthInfoText = languageService.GetValue("INFO_CAMERA_WIDTH");
            CameraWidthText = languageService.GetValue("CAMERA_WIDTH");
            // The terminal port keys also follow the INFO_ plus label pattern.
            CastlesUPT1000PortInfoText = languageService.GetValue("INFO_CASTLES_UPT1000_PORT");
            CastlesUPT1000PortText = languageService.GetValue("CASTLES_UPT1000_PORT");
            // The credit handler keys mix two styles. CC_RELOAD_AMOUNTS and OFFLINE_CC_SALES keep
            // their underscores in the help key. MAX_NUMBER_OF_ATTEMPTS turns into
            // MAXNUMBEROFATTEMPTS, and RETRY_INTERVAL_SECONDS turns into RETRYINTERVALSECONDS.
            CHCCReloadAmountsInfoText = languageService.GetValue("INFO_CREDITHANDLER_CC_RELOAD_AMOUNTS");
            CHCCReloadAmountsText = languageService.GetValue("CREDITHANDLER_CC_RELOAD_AMOUNTS");
            CHMaxAttemptsInfoText = languageService.GetValue("INFO_CREDITHANDLER_MAXNUMBEROFATTEMPTS");
            CHMaxAttemptsText = languageService.GetValue("CREDITHANDLER_MAX_NUMBER_OF_ATTEMPTS");
            CHMaxLifetimeInfoText = languageService.GetValue("INFO_CREDITHANDLER_MAXLIFETIME");
            CHMaxLifetimeText = languageService.GetValue("CREDITHANDLER_MAX_LIFETIME");
            CHOfflineCCSalesInfoText = languageService.GetValue("INFO_CREDITHANDLER_OFFLINE_CC_SALES");
            CHOfflineCCSalesText = languageService.GetValue("CREDITHANDLER_OFFLINE_CC_SALES");
            CHOfflineSalesDefaultInfoText = languageService.GetValue("INFO_CREDITHANDLER_OFFLINESALESDEFAULTBALANCE");
            CHOfflineSalesDefaultText = languageService.GetValue("CREDITHANDLER_OFFLINE_SALES_DEFAULT_BALANCE");
            CHOfflineSalesInfoText = languageService.GetValue("INFO_CREDITHANDLER_OFFLINESALES");
            CHOfflineSalesText = languageService.GetValue("CREDITHANDLER_OFFLINE_SALES");
            CHRetryIntervalInfoText = languageService.GetValue("INFO_CREDITHANDLER_RETRYINTERVALSECONDS");
            CHRetryIntervalText = languageService.GetValue("CREDITHANDLER_RETRY_INTERVAL_SECONDS");
            // Headings such as this one have a label only, with no help text.
            ConfigText = languageService.GetValue("CONFIGURATION");
            CreditHandlerClientInfoText = languageService.GetValue("INFO_CREDITHANDLER_CLIENT");
            CreditHandlerClientText = languageService.GetValue("CREDITHANDLER_CLIENT");
            CreditHandlerText = languageService.GetValue("CREDITHANDLER");
            // DEVICE_TESTS is a single heading key with no help counterpart.
            DeviceTestText = languageService.GetValue("DEVICE_TESTS");
            DisplayReceiptsInfoText = languageService.GetValue("INFO_DISPLAY_RECEIPT");
            DisplayRecieptsText = languageService.GetValue("DISPLAY_RECEIPT");
            DoorSwitchInfoText = languageService.GetValue("INFO_DOORSWITCH");
            DoorSwitchText = languageService.GetValue("DOORSWITCH");
            // FINGERPRINT_SCANNER_CONFIGURATION is a heading only. The scanner's own help keys
            // join FINGERPRINTSCANNER and the setting name into one word, unlike their label keys.
            FPConfigText = languageService.GetValue("FINGERPRINT_SCANNER_CONFIGURATION");
            FPScannerComparisonInfoText = languageService.GetValue("INFO_FINGERPRINTSCANNER_COMPARISONTHRESHOLD");
            FPScannerComparisonText = languageService.GetValue("FINGERPRINT_SCANNER_COMPARISON_THRESHOLD");
            FPScannerInfoText = languageService.GetValue("INFO_FINGERPRINTSCANNER");
            FPScannerText = languageService.GetValue("FINGERPRINT_SCANNER");
            FPScannerTimeoutInfoText = languageService.GetValue("INFO_FINGERPRINTSCANNER_TIMEOUTMILLISECONDS");
            FPScannerTimeoutText = languageService.GetValue("FINGERPRINT_SCANNER_TIMEOUT_MILLISECONDS");
            // HARDWARE is a heading only, with no help text.
            HardwareText = languageService.GetValue("HARDWARE");
            // The Heartland label and help keys follow the INFO_ plus label pattern. For example,
            // HEARTLAND_SITE_ID pairs with INFO_HEARTLAND_SITE_ID.
            HeartlandAPIInfoText = languageService.GetValue("INFO_HEARTLAND_API");
            HeartlandDeviceIdInfoText = languageService.GetValue("INFO_HEARTLAND_DEVICE_ID");
            HeartlandDeviceIdText = languageService.GetValue("HEARTLAND_DEVICE_ID");
            HeartlandDevIDInfoText = languageService.GetValue("INFO_HEARTLAND_DEVELOPER_ID");
            HeartlandDevIDText = languageService.GetValue("HEARTLAND_DEVELOPER_ID");
            HeartlandEncryptionTypeText = languageService.GetValue("HEARTLAND_ENCRYPTION_TYPE");
            HeartlandLicenseIdInfoText = languageService.GetValue("INFO_HEARTLAND_LICENSE_ID");
            HeartlandLicenseIdText = languageService.GetValue("HEARTLAND_LICENSE_ID");
            HeartlandPasswordInfoText = languageService.GetValue("INFO_HEARTLAND_PASSWORD");
            HeartlandPasswordText = languageService.GetValue("HEARTLAND_PASSWORD");
            HeartlandSiteIdInfoText = languageService.GetValue("INFO_HEARTLAND_SITE_ID");
            HeartlandSiteIdText = languageService.GetValue("HEARTLAND_SITE_ID");
            HeartlandText = languageService.GetValue("HEARTLAND");
            HeartlandUSConnectTokenInfoText = languageService.GetValue("INFO_HEARTLAND_US_CONNECT_TOKEN");
            HeartlandUSConnectTokenText = languageService.GetValue("HEARTLAND_US_CONNECT_TOKEN");
            HeartlandUsernameInfoText = languageService.GetValue("INFO_HEARTLAND_USERNAME");
            HeartlandUsernameText = languageService.GetValue("HEARTLAND_USERNAME");
            HeartlandVersionNumberInfoText = languageService.GetValue("INFO_HEARTLAND_VERSION_NUMBER");
            HeartlandVersionNumberText = languageService.GetValue("HEARTLAND_VERSION_NUMBER");
            // INFO_NAME and NAME form the label and help pair for the name field, even though the
            // two assignments sit apart in this list.
            InfoNameText = languageService.GetValue("INFO_NAME");
            // KIOSK and LYNK are heading keys.
            KioskText = languageService.GetValue("KIOSK");
            LynkText = languageService.GetValue("LYNK");
            // The retry labels use generic keys with no LYNK in them, while their help keys are
            // qualified as INFO_LYNK_MAXRETRIES and INFO_LYNK_MAXPIGGYBACKRETRIES.
            MaxRetriesText = languageService.GetValue("MAX_RETRIES");
            MaxPiggybackRetriesText = languageService.GetValue("MAX_PIGGYBACK_RETRIES");
            MaxRetriesInfoText = languageService.GetValue("INFO_LYNK_MAXRETRIES");
            MaxPiggybackRetriesInfoText = languageService.GetValue("INFO_LYNK_MAXPIGGYBACKRETRIES");
            LynkRetryIntervalInfoText = languageService.GetValue("INFO_LYNK_RETRYINTERVAL");
            // LOAD_DEFAULTS is a button caption, not a setting, so it has no help key.
            LoadDefaultsText = languageService.GetValue("LOAD_DEFAULTS");
            MaxInfoText = languageService.GetValue("INFO_TEMPERATURE_MAX");
            MaxText = languageService.GetValue("MAX");
            // MIDDLEWARE_SEND_RELOADS keeps its underscores in the help key, unlike the MW entries
            // that follow.
            MiddlewareSendReloadsInfoText = languageService.GetValue("INFO_MIDDLEWARE_SEND_RELOADS");
            MiddlewareSendReloadsText = languageService.GetValue("MIDDLEWARE_SEND_RELOADS");
            MiddlewareText = languageService.GetValue("MIDDLEWARE");
            // The magnetic stripe reader label and help keys differ in more than the INFO_ prefix.
            // Each must be kept exactly as written.
            MSRInfoText = languageService.GetValue("INFO_MAGNETICSTRIPETREADER");
            MSRText = languageService.GetValue("MAGNETIC_STRIPE_READER");
            // In the MW help keys the action is joined into one word. For example,
            // MIDDLEWARE_SEND_COLLECTIONS pairs with INFO_MIDDLEWARE_SENDCOLLECTIONS.
            MWSendCollectionsInfoText = languageService.GetValue("INFO_MIDDLEWARE_SENDCOLLECTIONS");
            MWSendCollectionsText = languageService.GetValue("MIDDLEWARE_SEND_COLLECTIONS");
            MWSendHeartbeatInfoText = languageService.GetValue("INFO_MIDDLEWARE_SENDHEARTBEAT");
            MWSendHeartbeatText = languageService.GetValue("MIDDLEWARE_SEND_HEARTBEAT");
            MWSendMessagesInfoText = languageService.GetValue("INFO_MIDDLEWARE_SENDMESSAGES");
            MWSendMessagesText = languageService.GetValue("MIDDLEWARE_SEND_MESSAGES");
            MWSendSalesInfoText = languageService.GetValue("INFO_MIDDLEWARE_SENDSALES");
            MWSendSalesText = languageService.GetValue("MIDDLEWARE_SEND_SALES");
            MWUpdateConfigInfoText = languageService.GetValue("INFO_MIDDLEWARE_UPDATECONFIG");
            MWUpdateConfigText = languageService.GetValue("MIDDLEWARE_UPDATE_CONFIG");
            MWUpdateLocationInfoText = languageService.GetValue("INFO_MIDDLEWARE_UPDATELOCATION");
            MWUpdateLocationText = languageService.GetValue("MIDDLEWARE_UPDATE_LOCATION");
            MWUpdateProductsInfoText = languageService.GetValue("INFO_MIDDLEWARE_UPDATEPRODUCTS");
            MWUpdateProductsText = languageService.GetValue("MIDDLEWARE_UPDATE_PRODUCTS");
            MWUpdatePromosInfoText = languageService.GetValue("INFO_MIDDLEWAREUPDATEPROMOS");
            MWUpdateAdsText = languageService.GetValue("MIDDLEWARE_UPDATE_PROMOS");
            // MIDDLEWARE_URI follows the INFO_ plus label pattern, and EQUIPAPIKEY is written as
            // one word in both keys.
            MWURIInfoText = languageService.GetValue("INFO_MIDDLEWARE_URI");
            MWURIText = languageService.GetValue("MIDDLEWARE_URI");
            MWEquipApiKeyInfoText = languageService.GetValue("INFO_MIDDLEWARE_EQUIPAPIKEY");
            MWEquipApiKeyText = languageService.GetValue("MIDDLEWARE_EQUIPAPIKEY");
            NameText = languageService.GetValue("NAME");
            // The Nayax keys follow the INFO_ plus label pattern.
            NayaxPortInfoText = languageService.GetValue("INFO_NAYAX_TERMINAL_PORT");
            NayaxPortText = languageService.GetValue("NAYAX_TERMINAL_PORT");
            // NORMAL_VIEW is the counterpart of ADVANCED_VIEW loaded earlier. It is a mode caption
            // with no help text.
            NormalText = languageService.GetValue("NORMAL_VIEW");
            OffsetInfoText = languageService.GetValue("INFO_TEMPERATURE_OFFSET");
            OffsetText = languageService.GetValue("OFFSET");
            OperaApiInfoText = languageService.GetValue("");
            OperaHotelIDInfoText = languageService.GetValue("");
            OperaClientIDInfoText = languageService.GetValue("");
            OperaClientSecretInfoText = languageService.GetValue("");
            OperaURLInfoText = languageService.GetValue("");
            OperaUserNameInfoText = languageService.GetValue("");
            OperaPasswordInfoText = languageService.GetValue("");
            OperaCashierIDInfoText = languageService.GetValue("");
            OperaTransactionCodeInfoText = languageService.GetValue("");
            // RELOAD is a single caption key.
            ReloadText = languageService.GetValue("RELOAD");
            // The property names say RestrictedCategory, but the keys start with
            // AGE_RESTRICTION_CATEGORY. Search by the key when tracing this text.
            RestrictedCategoryText = languageService.GetValue("AGE_RESTRICTION_CATEGORY");
            RestrictedCategoryInfoText = languageService.GetValue("INFO_AGE_RESTRICTION_CATEGORY");
            PrinterText = languageService.GetValue("PRINTER");
            // SAVE and PRINTER are single captions with no help keys.
            SaveText = languageService.GetValue("SAVE");
            // The scanner position keys follow the INFO_ plus label pattern.
            ScannerPositionText = languageService.GetValue("SCANNER_POSITION");
            ScannerPositionInfoText = languageService.GetValue("INFO_SCANNER_POSITION");
            // The label keys split SENSOR_BOARD, while the help keys join it as SENSORBOARD.
            SensorBoardInfoText = languageService.GetValue("INFO_SENSORBOARD");
            SensorBoardText = languageService.GetValue("SENSOR_BOARD");
            SensorBoardPortText = languageService.GetValue("SENSOR_BOARD_PORT");
            SensorBoardPortInfoText = languageService.GetValue("INFO_SENSORBOARD_PORT");
            // The session timeout and shopping cart limit keys follow the INFO_ plus label
            // pattern.
            SessionTimeoutInfoText = languageService.GetValue("INFO_SESSION_TIMEOUT");
            SessionTimeoutText = languageService.GetValue("SESSION_TIMEOUT");
            ShoppingCartMaxAmountInfoText = languageService.GetValue("INFO_SHOPPINGCART_MAX_AMOUNT");
            ShoppingCartMaxAmountText = languageService.GetValue("SHOPPINGCART_MAX_AMOUNT");
            ShoppingCartMaxQuantityInfoText = languageService.GetValue("INFO_SHOPPINGCART_MAX_QUANTITY");
            ShoppingCartMaxQuantityText = languageService.GetValue("SHOPPINGCART_MAX_QUANTITY");
            ShutdownInfoText = languageService.GetValue("INFO_TEMPERATURE_SHUTDOWN");
            ShutdownText = languageService.GetValue("SHUTDOWN");
            // The label key SCREEN_SAVER_TIMEOUT splits the word, while its help key
            // INFO_SCREENSAVER_TIMEOUT joins it.
            SSTimeoutInfoText = languageService.GetValue("INFO_SCREENSAVER_TIMEOUT");
            SSTimeoutText = languageService.GetValue("SCREEN_SAVER_TIMEOUT");
            // These help keys keep the CREDITHANDLER_ qualifier from their label key, prefixed by
            // INFO_.
            SuccessAudioAlertInfoText = languageService.GetValue("INFO_CREDITHANDLER_SUCCESS_AUDIO_ALERT");
            SuccessAudioAlertText = languageService.GetValue("CREDITHANDLER_SUCCESS_AUDIO_ALERT");
            // There are five heading keys that differ only in the digit, from 1 to 5, and none has
            // a help key.
            Temp1ConfigText = languageService.GetValue("TEMP_1_CONFIGURATION");
            Temp2ConfigText = languageService.GetValue("TEMP_2_CONFIGURATION");
            Temp3ConfigText = languageService.GetValue("TEMP_3_CONFIGURATION");
            Temp4ConfigText = languageService.GetValue("TEMP_4_CONFIGURATION");
            Temp5ConfigText = languageService.GetValue("TEMP_5_CONFIGURATION");
            // The temperature log interval keys follow the INFO_ plus label pattern. TEMPERATURES
            // is a heading only.
            TemperatureLogIntervalInfoText = languageService.GetValue("INFO_TEMPERATURE_LOG_INTERVAL");
            TemperatureLogIntervalText = languageService.GetValue("TEMPERATURE_LOG_INTERVAL");
            TemperaturesText = languageService.GetValue("TEMPERATURES");
            // The theme keys follow the INFO_ plus label pattern.
            ThemeInfoText = languageService.GetValue("INFO_THEME");
            ThemeText = languageService.GetValue("THEME");
            // TIERED_PRICING_CONFIG is a heading. The fee and type help keys join the words into
            // TIEREDPRICINGFEE and TIEREDPRICINGTYPE.
            TieredPricingConfigText = languageService.GetValue("TIERED_PRICING_CONFIG");
            TieredPricingFeeInfoText = languageService.GetValue("INFO_TIEREDPRICINGFEE");
            TieredPricingFeeText = languageService.GetValue("TIERED_PRICING_FEE");
            TieredPricingTypeInfoText = languageService.GetValue("INFO_TIEREDPRICINGTYPE");
            TieredPricingTypeText = languageService.GetValue("TIERED_PRICING_TYPE");
            // The transaction alert and fee keys follow the INFO_ plus label pattern.
            TransactionCanceledAlertInfoText = languageService.GetValue("INFO_TRANSACTION_CANCELED_AUDIO_ALERT");
            TransactionCanceledAlertText = languageService.GetValue("TRANSACTION_CANCELED_AUDIO_ALERT");
            TransactionFeeText = languageService.GetValue("TRANSACTION_FEE");
            TransactionFeeInfoText = languageService.GetValue("INFO_TRANSACTION_FEE");
            // The UDP label keys split UDP_MESSAGE, while their help keys join it as UDPMESSAGE.
            // SUBNETADDRESS is one word in both.
            UdpMessageSubnetAddressText = languageService.GetValue("UDP_MESSAGE_SUBNETADDRESS");
            UdpMessagePortText = languageService.GetValue("UDP_MESSAGE_PORT");
            UdpMessagePortInfoText = languageService.GetValue("INFO_UDPMESSAGE_PORT");
            UdpMessageSubnetAddressInfoText = languageService.GetValue("INFO_UDPMESSAGE_SUBNETADDRESS");
            // The property name and its key do not share a prefix. This help text is read from
            // INFO_ELBENEX_API.
            USATAPIInfoText = languageService.GetValue("INFO_ELBENEX_API");
            ELBENEXCardswipeProxText = languageService.GetValue("ELBENEX_CARDSWIPE_PROXIMITY");
            ELBENEXEcommercePasswordInfoText = languageService.GetValue("INFO_ELBENEX_ECOMMERCE_PASSWORD");
            ELBENEXEcommerceSerialNumberInfoText = languageService.GetValue("INFO_ELBENEX_ECOMMERCE_SERIAL_NUMBER");
            ELBENEXEcommerceText = languageService.GetValue("ELBENEX_ECOMMERCE");
            ELBENEXEcommerceUsernameInfoText = languageService.GetValue("INFO_ELBENEX_ECOMMERCE_USERNAME");
            // The ELBENEX password, serial number and username help keys include CARDSWIPE_PROXIMITY,
            // which their label keys lack. Both spellings must stay as they are to match the
            // language data.
            ELBENEXPasswordInfoText = languageService.GetValue("INFO_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD");
            ELBENEXPasswordText = languageService.GetValue("ELBENEX_PASSWORD");
            ELBENEXSerialNumberInfoText = languageService.GetValue("INFO_ELBENEX_CARDSWIPE_PROXIMITY_SERIAL_NUMBER");
            ELBENEXSerialNumberText = languageService.GetValue("ELBENEX_SERIAL_NUMBER");
            // The stored value help key joins STOREDVALUENAME into one word, while the label key
            // splits it.
            ELBENEXStoredValueNameInfoText = languageService.GetValue("INFO_ELBENEX_STOREDVALUENAME");
            ELBENEXStoredValueNameText = languageService.GetValue("ELBENEX_STORED_VALUE_NAME");
            ELBENEXText = languageService.GetValue("ELBENEX");
            ELBENEXUsernameInfoText = languageService.GetValue("INFO_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME");
            ELBENEXUsernameText = languageService.GetValue("ELBENEX_USERNAME");
            // USCONNECT_API pairs with INFO_USCONNECTAPI, which drops the underscore before API.
            UsConnectApiText = languageService.GetValue("USCONNECT_API");
            UsConnectAPIInfoText = languageService.GetValue("INFO_USCONNECTAPI");
            // The VeCashCard help keys use an _INFO suffix instead of the INFO_ prefix. For
            // example, VECASHCARD_PREFIX pairs with VECASHCARD_PREFIX_INFO.
            VeCashCardHeaderText = languageService.GetValue("VECASHCARD");
            VeCashCardApiTokenText = languageService.GetValue("VECASHCARD_API_TOKEN");
            VeCashCardApiTokenInfoText = languageService.GetValue("VECASHCARD_API_TOKEN_INFO");
            VeCashCardPrefixCaseSensitiveText = languageService.GetValue("VECASHCARD_CASE_SENSITIVE");
            VeCashCardPrefixCaseSensitiveInfoText = languageService.GetValue("VECASHCARD_CASE_SENSITIVE_INFO");
            VeCashCardPrefixText = languageService.GetValue("VECASHCARD_PREFIX");
            VeCashCardPrefixInfoText = languageService.GetValue("VECASHCARD_PREFIX_INFO");
            // The label uses the generic URL key, while its help text is keyed
            // VECASHCARD_URL_INFO.
            URLText = languageService.GetValue("URL");
            VeCashCardURLInfoText = languageService.GetValue("VECASHCARD_URL_INFO");
        }

        #endregion Language
    }
}
