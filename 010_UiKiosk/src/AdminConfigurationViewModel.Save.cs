/*
 * Writes the admin screen's edited settings back to the configuration service and persists them,
 * with helpers for the session-timeout clamp, the card-reader serial refresh, reloading, and info
 * pop-ups. Save first shows a "saving" dialog, checks the restriction PIN, copies each bound
 * property into its SettingNames key, applies the session-timeout clamp, and then calls SaveToDB
 * once. SwipeSessionTimer reads the configuration that Save has just written, so it must run after
 * the SetValue calls and before the save. Every user-facing result is reported through ShowInfo,
 * which fills a shared view model and then opens a dialog over the messenger.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using System.Windows;

namespace Ui.Kiosk
{
    public partial class AdminConfigurationViewModel : ObservableObject
    {
        /// <summary>
        /// Gathers every bound property into configuration and persists it in one SaveToDB call;
        /// nothing reaches storage if the PIN check fails.
        /// </summary>
        public void Save()
        {
            // The whole body runs synchronously on the UI dispatcher, so the dialog messages, the
            // visibility properties and the SetValue sequence all happen on the UI thread in the
            // order written.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The message must be set on the shared RestartingServicesViewModel before the
                // dialog is requested, so the control shows the localized "saving" text when it
                // opens.
                App.Current.Services.GetService<RestartingServicesViewModel>().RestartingMessage = languageService.GetValue("CONFIGURATION_SAVING");
                // The "saving" dialog is opened before validation, so it is already showing even
                // when the PIN check below ends the method early; its timeout is given as 20000 in
                // the same units as ShowInfo's 5000.
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = typeof(RestartingServicesControl),
                    DialogTimeout = new DialogTimeoutMessage { Name = "ServicesRestarting", Timeout = 20000 },
                    Notification = "AdminServicesRestarting"
                });

                // The PIN length is only checked while the PIN entry area is visible; when it is
                // hidden, any AgeRestrictionPin value is saved without a check.
                if (PinViewVisible == Visibility.Visible)
                {
                    // The check is on the length of the value's string form, e.g. 123 gives "123",
                    // length 3, so it is rejected, while 1234 passes; a longer value also passes,
                    // since only a lower bound is checked.
                    if (AgeRestrictionPin.ToString().Length < 4)
                    {
                        ShowInfo("Please Enter 4 Digits For Restriction Pin");
                        // Returning here skips every SetValue and the SaveToDB call, so no edited
                        // setting is written and the previously stored configuration stays as it
                        // was.
                        return;
                    }
                }

                // Each SetValue pairs a SettingNames key with the matching bound property; adding
                // a field to the screen needs a line here, or the edit is lost on save.
                configurationService.SetValue(SettingNames.THEME, Theme);

                // The override option, PIN and category are written together, even when the PIN
                // area is hidden.
                configurationService.SetValue(SettingNames.AGERESTRICTION_PIN_OVERRIDE, RestrictedOption);
                configurationService.SetValue(SettingNames.AGERESTRICTION_PIN, AgeRestrictionPin);
                configurationService.SetValue(SettingNames.AGERESTRICTION_CATEGORY, Category);
                configurationService.SetValue(SettingNames.DEVICES_BARCODESCANNER, BarcodeScanner);
                configurationService.SetValue(SettingNames.DEVICES_BARCODESCANNER_TIMEBETWEENSCANS, BarcodeTimeoutEntry);
                configurationService.SetValue(SettingNames.DEVICES_BARCODESCANNERPLAYSOUND, BarcodeScannerPlaySound);
                // Device port and reader choices are stored as entered; no range or format check
                // happens at this point.
                configurationService.SetValue(SettingNames.DEVICES_BILLVALIDATORPORT, BillValidatorPort);
                configurationService.SetValue(SettingNames.DEVICES_BILLVALIDATORREADER, BillValidatorReader);
                configurationService.SetValue(SettingNames.CAMERAENABLED, CameraEnabled);
                configurationService.SetValue(SettingNames.DEVICES_CAMERAHEIGHT, CameraHeight);
                configurationService.SetValue(SettingNames.DEVICES_CAMERAWIDTH, CameraWidth);
                configurationService.SetValue(SettingNames.CAMERASNAPSHOTPATH, CameraSnapshotPath);
                configurationService.SetValue(SettingNames.CREDITHANDLER_CANCELATIONAUDIOALERT, CancelationAudioAlert);
                // The credit-handler block covers the client choice, retry and lifetime limits,
                // offline-sale options, and then the connection details and credentials of each
                // payment back end.
                configurationService.SetValue(SettingNames.CREDITHANDLER_CREDITHANDLERCCRELOADAMOUNTS, CreditHandlerCCReloadAmounts);
                configurationService.SetValue(SettingNames.CREDITHANDLER_CLIENT, CreditHandlerClient);
                configurationService.SetValue(SettingNames.CREDITHANDLER_MAXLIFETIME, CreditHandlerMaxLifetime);
                configurationService.SetValue(SettingNames.CREDITHANDLER_MAXNUMBEROFATTEMPTS, CreditHandlerMaxNumberOfAttempts);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, CreditHandlerOfflineCreditCardSales);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OFFLINESALES, CreditHandlerOfflineSales);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OFFLINESALESDEFAULTBALANCE, CreditHandlerOfflineSalesDefaultBalance);
                configurationService.SetValue(SettingNames.CREDITHANDLER_RETRYINTERVALSECONDS, CreditHandlerRetryIntervalSeconds);
                // The default language is written among the credit-handler keys, but its position
                // has no effect, since everything is persisted together by the single SaveToDB
                // below.
                configurationService.SetValue(SettingNames.MULTILANGUAGE_DEFAULT, DefaultLanguage);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_DEVELOPERID, CreditHandlerHeartlandDeveloperId);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_DEVICEID, CreditHandlerHeartlandDeviceId);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_ENCRYPTIONVERSIONTYPE, CreditHandlerHeartlandEncryptionVersionType);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_LICENSEID, CreditHandlerHeartlandLicenseId);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_PASSWORD, CreditHandlerHeartlandPassword);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_SITEID, CreditHandlerHeartlandSiteId);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_USERNAME, CreditHandlerHeartlandUsername);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_VERSIONNBR, CreditHandlerHeartlandVersionNbr);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_URI, CreditHandlerHeartlandUri);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_STOREDVALUENAME, CreditHandlerELBENEXStoredValueName);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_URI, CreditHandlerELBENEXCardswipeUri);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME, CreditHandlerElbenexCardswipeUsername);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD, CreditHandlerElbenexCardswipePassword);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_SERIALNUMBER, CreditHandlerElbenexCardswipeSerialNumber);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_TOKEN, CreditHandlerElbenexCardswipeToken);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_URI, CreditHandlerELBENEXEcommerceUri);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_USERNAME, CreditHandlerElbenexEcommerceUsername);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_PASSWORD, CreditHandlerElbenexEcommercePassword);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_SERIALNUMBER, CreditHandlerElbenexEcommerceSerialNumber);
                configurationService.SetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_TOKEN, CreditHandlerElbenexEcommerceToken);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTTOKEN, CreditHandlerHeartlandUsConnectToken);
                configurationService.SetValue(SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI, CreditHandlerHeartlandUsConnectUri);
                configurationService.SetValue(SettingNames.DEVICES_DP4500COMPARISONTHRESHOLD, DP4500ComparisonThreshold);
                configurationService.SetValue(SettingNames.DEVICES_FINGERPRINTSCANNER, FingerprintScanner);
                configurationService.SetValue(SettingNames.CREDITHANDLER_LYNK_RETRYINTERVAL, LynkRetryInterval);
                configurationService.SetValue(SettingNames.CREDITHANDLER_LYNK_MAXNUMBERATTEMPTS, LynkMaxNumberAttempts);
                configurationService.SetValue(SettingNames.CREDITHANDLER_LYNK_MAXNUMBERPIGGYBACKATTEMPTS, LynkMaxNumberPiggybackAttempts);
                configurationService.SetValue(SettingNames.DEVICES_MAGNETICSTRIPEREADER, MagneticStripeReader);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWAREAPIKEY, MiddlewareApiKey);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDCOLLECTIONS, MiddlewareSendCollections);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDHEARTBEAT, MiddlewareSendHeartbeat);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDMESSAGES, MiddlewareSendMessages);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDRELOADS, MiddlewareSendReloads);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDSALES, MiddlewareSendSales);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATELOCATION, MiddlewareUpdateLocation);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPRODUCTS, MiddlewareUpdateProducts);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEADVERTISEMENTS, MiddlewareUpdateAdvertisements);
                configurationService.SetValue(SettingNames.MIDDLEWARE_MIDDLEWAREURI, MiddlewareUri);
                configurationService.SetValue(SettingNames.MULTILANGUAGEENABLED, MultiLanguageEnabled);
                configurationService.SetValue(SettingNames.NAME, Name);
                configurationService.SetValue(SettingNames.DEVICES_NAYAXTERMINAL, NayaxTerminal);
                configurationService.SetValue(SettingNames.DEVICES_NAYAXTERMINALPORT, NayaxTerminalPort);
                configurationService.SetValue(SettingNames.DEVICES_PRINTER, PrinterType);
                configurationService.SetValue(SettingNames.SCREENSAVERTIMEOUT, ScreenSaverTimeout);
                configurationService.SetValue(SettingNames.DISPLAYRECEIPTOPTIONAL, DisplayReceiptOptional);
                configurationService.SetValue(SettingNames.DISPLAYRECEIPTTIMEOUT, DisplayReceiptTimeout);
                configurationService.SetValue(SettingNames.DEVICES_SENSORBOARD, SensorBoard);
                configurationService.SetValue(SettingNames.DEVICES_SENSORBOARDPORT, SensorBoardPort);
                // SessionTimeout is written here and may be overwritten with 120 by
                // SwipeSessionTimer further down.
                configurationService.SetValue(SettingNames.SESSIONTIMEOUT, SessionTimeout);
                configurationService.SetValue(SettingNames.SCANNER_POSITION, SelectedScannerPosition);
                configurationService.SetValue(SettingNames.SHOPPINGCART_MAXAMOUNT, ShoppingCartMaxAmount);
                configurationService.SetValue(SettingNames.SHOPPINGCART_MAXQUANTITY, ShoppingCartMaxQuantity);
                configurationService.SetValue(SettingNames.CREDITHANDLER_SUCCESSAUDIOALERT, SuccessAudioAlert);
                configurationService.SetValue(SettingNames.TEMPERATURELOGINTERVAL, TemperatureLogInterval);
                configurationService.SetValue(SettingNames.DEVICES_CASTLESTERMINAL, CastlesTerminal);
                configurationService.SetValue(SettingNames.DEVICES_UPT1000PORT, UPT1000Port);
                configurationService.SetValue(SettingNames.UDPMESSAGE_PORT, UdpMessagePortEntry);
                configurationService.SetValue(SettingNames.UDPMESSAGE_SUBNETADDRESS, UdpMessageSubnetAddress);
                // Five temperature monitors each get four keys (areas, max, offset, shutdown),
                // numbered 1 through 5; a sixth monitor would need four more lines in the same
                // pattern.
                configurationService.SetValue(SettingNames.TEMPMONITOR_1_AREAS, TemperatureMonitor1_Areas);
                configurationService.SetValue(SettingNames.TEMPMONITOR_1_MAX, TemperatureMonitor1_Max);
                configurationService.SetValue(SettingNames.TEMPMONITOR_1_OFFSET, TemperatureMonitor1_Offset);
                configurationService.SetValue(SettingNames.TEMPMONITOR_1_SHUTDOWN, TemperatureMonitor1_Shutdown);
                configurationService.SetValue(SettingNames.TEMPMONITOR_2_AREAS, TemperatureMonitor2_Areas);
                configurationService.SetValue(SettingNames.TEMPMONITOR_2_MAX, TemperatureMonitor2_Max);
                configurationService.SetValue(SettingNames.TEMPMONITOR_2_OFFSET, TemperatureMonitor2_Offset);
                configurationService.SetValue(SettingNames.TEMPMONITOR_2_SHUTDOWN, TemperatureMonitor2_Shutdown);
                configurationService.SetValue(SettingNames.TEMPMONITOR_3_AREAS, TemperatureMonitor3_Areas);
                configurationService.SetValue(SettingNames.TEMPMONITOR_3_MAX, TemperatureMonitor3_Max);
                configurationService.SetValue(SettingNames.TEMPMONITOR_3_OFFSET, TemperatureMonitor3_Offset);
                configurationService.SetValue(SettingNames.TEMPMONITOR_3_SHUTDOWN, TemperatureMonitor3_Shutdown);
                configurationService.SetValue(SettingNames.TEMPMONITOR_4_AREAS, TemperatureMonitor4_Areas);
                configurationService.SetValue(SettingNames.TEMPMONITOR_4_MAX, TemperatureMonitor4_Max);
                configurationService.SetValue(SettingNames.TEMPMONITOR_4_OFFSET, TemperatureMonitor4_Offset);
                configurationService.SetValue(SettingNames.TEMPMONITOR_4_SHUTDOWN, TemperatureMonitor4_Shutdown);
                configurationService.SetValue(SettingNames.TEMPMONITOR_5_AREAS, TemperatureMonitor5_Areas);
                configurationService.SetValue(SettingNames.TEMPMONITOR_5_MAX, TemperatureMonitor5_Max);
                configurationService.SetValue(SettingNames.TEMPMONITOR_5_OFFSET, TemperatureMonitor5_Offset);
                configurationService.SetValue(SettingNames.TEMPMONITOR_5_SHUTDOWN, TemperatureMonitor5_Shutdown);
                configurationService.SetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGTYPE, TieredPricingType);
                configurationService.SetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGFEE, TieredPricingFee);
                configurationService.SetValue(SettingNames.TRANSACTIONFEE, TransactionFee);
                // The stored-value card and hotel-integration entries are the last keys written
                // before the timeout clamp and the save.
                configurationService.SetValue(SettingNames.STOREDVALUECARD_WEBTOKEN, VeCashCardApiTokenEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_CASHCARD_URI, VeCashCardURLEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_CASHCARD_PREFIX, VeCashCardPrefixEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_CASHCARD_CASESENSITIVE, CaseSensitive);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OHIP_APIKEY, OperaApiEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OHIP_HOTELID, OperaHotelIDEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OHIP_CLIENTID, OperaClientIDEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OHIP_CLIENTSECRET, OperaClientSecretEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OHIP_URL, OperaURLEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OHIP_USERNAME, OperaUserNameEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OHIP_PASSWORD, OperaPasswordEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OHIP_CASHIERID, OperaCashierIDEntry);
                configurationService.SetValue(SettingNames.CREDITHANDLER_OHIP_TRANSACTIONCODE, OperaTransactionCodeEntry);
                SwipeSessionTimer(false);
                // The single persistence point for the whole screen; it is reached only when the
                // PIN check passed.
                configurationService.SaveToDB(true);

                // The success notice is shown from inside the dispatcher callback, after the save
                // call returns.
                ShowInfo(languageService.GetValue("CONFIGURATION_SAVE_SUCCESS"));

            });
        }

        /// <summary>
        /// Enforces a minimum session timeout of 120 for the Swipe credit-handler client and shows
        /// or hides the related error; IsSaved decides whether the change is persisted at once or
        /// left for the caller's save.
        /// </summary>
        private void SwipeSessionTimer(bool IsSaved)
        {
            // Reads the configured timeout rather than the SessionTimeout property, falling back
            // to 180 when no value is found; 180 is not below 120, so a missing value never
            // triggers the clamp.
            var hasTimeout = configurationService.GetValue(SettingNames.SESSIONTIMEOUT, 180);
            // Both conditions must hold: 90 with a Swipe client is clamped, 90 with any other
            // client is left alone, and exactly 120 is not below 120, so it is not clamped.
            if (hasTimeout < 120 && creditHandlerService.Client is Service.CreditHandler.Swipe)
            {
                SessionErrorVisibility = Visibility.Visible;
                SwipeSessionText = "Timeout > 120 for Swipe";
                // Updates the bound property as well as the configuration, so the screen shows 120
                // and a later Save writes 120 again instead of the rejected value.
                SessionTimeout = 120;
                configurationService.SetValue(SettingNames.SESSIONTIMEOUT, 120);
                // Only persists on its own when asked; Save passes false and relies on its
                // following SaveToDB.
                if (IsSaved)
                    configurationService.SaveToDB(true);
            }
            else
            {
                // Any case that does not need a clamp hides the error, clearing a message left
                // visible by an earlier clamp.
                SessionErrorVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reads the manufacturer serial number from the magnetic stripe reader, shows it in the
        /// card-swipe serial field, and stores it under that key at once, without waiting for Save.
        /// </summary>
        private void RefreshMSRSerialNumber()
        {
            var msr = deviceService.GetDevice<IMagneticStripeReader>();
            // The device is queried twice, once here for the bound property and again for the
            // value passed to SaveToDB.
            CreditHandlerElbenexCardswipeSerialNumber = msr.GetMfgSerialNumber();
            // Persists just this one key through the keyed SaveToDB overload; the two flags are
            // passed as true and false.
            configurationService.SaveToDB(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_SERIALNUMBER, msr.GetMfgSerialNumber(), true, false);
        }

        /// <summary>
        /// Discards the screen's edits by calling Reset and then tells the user the reload
        /// finished.
        /// </summary>
        private void ReloadConfigurations()
        {
            Reset();

            // The completion notice is shown only after Reset returns, so it appears once the
            // screen's values have been reset.
            ShowInfo(languageService.GetValue("RELOAD_COMPLETED"));
        }

        /// <summary>
        /// Shared by all the paths above to show a localized or literal message in the info dialog,
        /// which closes after a timeout of 5000.
        /// </summary>
        private void ShowInfo(string message)
        {
            //info
            App.Current.Services.GetService<AdminConfigInfoViewModel>().InfoMessage = message;

            //display displayinfo
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
            {
                UserControlType = typeof(AdminConfigInfoControl),
                DialogTimeout = new DialogTimeoutMessage { Timeout = 5000 },
                Notification = "AdminConfigShowInfo"
            });
        }
    }
}
