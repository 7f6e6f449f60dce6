/*
 * Handles leaving the configuration screen and shows or hides optional fields. Compare reads a
 * long list of settings from the configuration service and checks each against the matching view
 * model property. The two menu methods use that result in one of two ways: they send an
 * AdministrativeMenuMessage straight to the target menu, or they store the target on the
 * AdminChangesNotSavedViewModel taken from the service provider and send a DialogWindowMessage to
 * raise the unsaved-changes dialog. UpdateVisibility, SelectionChangedForPin, SelectionCategory
 * and UpdateMSR set Visibility properties from the current selections. SelectionCategory calls
 * SelectionChangedForPin, and UpdateMSR can also reset the magnetic stripe reader selection.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using Service.Configuration.Enums;

namespace Ui.Kiosk;
/// <summary>
/// Interaction logic for a view model to support the administration configuration menu.
/// </summary>
public partial class AdminConfigurationViewModel : ObservableObject
{
    /// <summary>
    /// Function to compare current UI values to saved configurations to determine if unsaved changes exist.
    /// </summary>
    /// <returns>Bool representing if no changes have been made.</returns> 
    private bool Compare()
    {
        // Each line pairs a property with its setting key, so a property left out of this list
        // never counts as an unsaved change. Because the conditions are joined with ||, reading
        // stops at the first pair that differs. For example, if Theme matches the stored value but
        // RestrictedOption does not, the method returns false and reads no further settings. A
        // second argument, where given, goes to GetValue along with the key, and its type (bool,
        // int, decimal, enum) matches the property it is compared with.
        if
        (
            Theme != configurationService.GetValue(SettingNames.THEME, themeTypes.Purple)
            || RestrictedOption != configurationService.GetValue(SettingNames.AGERESTRICTION_PIN_OVERRIDE, true)
            || AgeRestrictionPin != configurationService.GetValue(SettingNames.AGERESTRICTION_PIN, 1234)
            || BarcodeTimeoutEntry != configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER_TIMEBETWEENSCANS)
            || BarcodeScanner != configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNER, barcodeScannerTypes.None)
            || BarcodeScannerPlaySound != configurationService.GetValue(SettingNames.DEVICES_BARCODESCANNERPLAYSOUND, true)
            || BillValidatorPort != configurationService.GetValue(SettingNames.DEVICES_BILLVALIDATORPORT)
            || BillValidatorReader != configurationService.GetValue(SettingNames.DEVICES_BILLVALIDATORREADER, billValidatorTypes.None)
            || Category != configurationService.GetValue(SettingNames.AGERESTRICTION_CATEGORY)
            || CameraEnabled != configurationService.GetValue(SettingNames.CAMERAENABLED, true)
            || CameraHeight != configurationService.GetValue(SettingNames.DEVICES_CAMERAHEIGHT, 360)
            || CameraWidth != configurationService.GetValue(SettingNames.DEVICES_CAMERAWIDTH, 640)
            || CameraSnapshotPath != configurationService.GetValue(SettingNames.CAMERASNAPSHOTPATH)
            || CancelationAudioAlert != configurationService.GetValue(SettingNames.CREDITHANDLER_CANCELATIONAUDIOALERT, true)
            || CreditHandlerCCReloadAmounts != configurationService.GetValue(SettingNames.CREDITHANDLER_CREDITHANDLERCCRELOADAMOUNTS)
            || CreditHandlerClient != configurationService.GetValue(SettingNames.CREDITHANDLER_CLIENT, creditHandlerClientTypes.None)
            || CreditHandlerMaxLifetime != configurationService.GetValue(SettingNames.CREDITHANDLER_MAXLIFETIME, 30)
            || CreditHandlerMaxNumberOfAttempts != configurationService.GetValue(SettingNames.CREDITHANDLER_MAXNUMBEROFATTEMPTS, 3000)
            || CreditHandlerOfflineCreditCardSales != configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINECREDITCARDSALES, false)
            || CreditHandlerOfflineSales != configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINESALES, false)
            || CreditHandlerOfflineSalesDefaultBalance != configurationService.GetValue(SettingNames.CREDITHANDLER_OFFLINESALESDEFAULTBALANCE, 0m)
            || CreditHandlerRetryIntervalSeconds != configurationService.GetValue(SettingNames.CREDITHANDLER_RETRYINTERVALSECONDS, 300)
            || CreditHandlerHeartlandDeveloperId != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_DEVELOPERID)
            || CreditHandlerHeartlandDeviceId != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_DEVICEID)
            || CreditHandlerHeartlandEncryptionVersionType != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_ENCRYPTIONVERSIONTYPE)
            || CreditHandlerHeartlandLicenseId != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_LICENSEID)
            || CreditHandlerHeartlandPassword != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_PASSWORD)
            || CreditHandlerHeartlandSiteId != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_SITEID)
            || CreditHandlerHeartlandUri != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_URI)
            || CreditHandlerHeartlandUsername != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_USERNAME)
            || CreditHandlerHeartlandVersionNbr != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_VERSIONNBR)
            || CreditHandlerELBENEXStoredValueName != configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_STOREDVALUENAME)
            || CreditHandlerELBENEXCardswipeUri != configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_URI)
            || CreditHandlerElbenexCardswipeUsername != configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_USERNAME)
            || CreditHandlerElbenexCardswipePassword != configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_PASSWORD)
            || CreditHandlerElbenexCardswipeSerialNumber != configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDSWIPE_PROXIMITY_SERIALNUMBER)
            || CreditHandlerELBENEXEcommerceUri != configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_URI)
            || CreditHandlerElbenexEcommerceUsername != configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_USERNAME)
            || CreditHandlerElbenexEcommercePassword != configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_PASSWORD)
            || CreditHandlerElbenexEcommerceSerialNumber != configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_ECOMMERCE_SERIALNUMBER)
            || CreditHandlerHeartlandUsConnectToken != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTTOKEN)
            || CreditHandlerHeartlandUsConnectUri != configurationService.GetValue(SettingNames.CREDITHANDLER_HEARTLAND_USCONNECTURI)
            || DefaultLanguage != configurationService.GetValue(SettingNames.MULTILANGUAGE_DEFAULT, defaultLanguages.Default)
            || DP4500ComparisonThreshold != configurationService.GetValue(SettingNames.DEVICES_DP4500COMPARISONTHRESHOLD, 100000)
            || FingerprintScanner != configurationService.GetValue(SettingNames.DEVICES_FINGERPRINTSCANNER, fingerprintScannerTypes.None)
            || LynkRetryInterval != configurationService.GetValue(SettingNames.CREDITHANDLER_LYNK_RETRYINTERVAL, 90)
            || LynkMaxNumberAttempts != configurationService.GetValue(SettingNames.CREDITHANDLER_LYNK_MAXNUMBERATTEMPTS, 3)
            || LynkMaxNumberPiggybackAttempts != configurationService.GetValue(SettingNames.CREDITHANDLER_LYNK_MAXNUMBERPIGGYBACKATTEMPTS, 3)
            || MagneticStripeReader != configurationService.GetValue(SettingNames.DEVICES_MAGNETICSTRIPEREADER, magneticStripeReaderTypes.None)
            || MiddlewareApiKey != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREAPIKEY)
            || MiddlewareSendCollections != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDCOLLECTIONS, 120)
            || MiddlewareSendHeartbeat != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDHEARTBEAT, 150)
            || MiddlewareSendMessages != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDMESSAGES, 30)
            || MiddlewareSendReloads != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDRELOADS, 120)
            || MiddlewareSendSales != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDSALES, 120)
            || MiddlewareUpdateLocation != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATELOCATION, 1800)
            || MiddlewareUpdateProducts != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPRODUCTS, 3600)
            || MiddlewareUpdateAdvertisements != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEADVERTISEMENTS, 3600)
            || MiddlewareUri != configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREURI)
            || MultiLanguageEnabled != configurationService.GetValue(SettingNames.MULTILANGUAGEENABLED, false)
            || Name != configurationService.GetValue(SettingNames.NAME)
            || NayaxTerminal != configurationService.GetValue(SettingNames.DEVICES_NAYAXTERMINAL, nayaxTerminalTypes.None)
            || NayaxTerminalPort != configurationService.GetValue(SettingNames.DEVICES_NAYAXTERMINALPORT)
            || ScreenSaverTimeout != configurationService.GetValue(SettingNames.SCREENSAVERTIMEOUT, 120)
            || DisplayReceiptOptional != configurationService.GetValue(SettingNames.DISPLAYRECEIPTOPTIONAL, true)
            || DisplayReceiptTimeout != configurationService.GetValue(SettingNames.DISPLAYRECEIPTTIMEOUT, 5)
            || SensorBoard != configurationService.GetValue(SettingNames.DEVICES_SENSORBOARD, sensorBoardTypes.None)
            || SensorBoardPort != configurationService.GetValue(SettingNames.DEVICES_SENSORBOARDPORT)
            || SessionTimeout != configurationService.GetValue(SettingNames.SESSIONTIMEOUT, 180)
            || SelectedScannerPosition != configurationService.GetValue(SettingNames.SCANNER_POSITION, true)
            || ShoppingCartMaxAmount != configurationService.GetValue(SettingNames.SHOPPINGCART_MAXAMOUNT, 0m)
            || ShoppingCartMaxQuantity != configurationService.GetValue(SettingNames.SHOPPINGCART_MAXQUANTITY, 0)
            || SuccessAudioAlert != configurationService.GetValue(SettingNames.CREDITHANDLER_SUCCESSAUDIOALERT, false)
            || TemperatureLogInterval != configurationService.GetValue(SettingNames.TEMPERATURELOGINTERVAL, 15)
            || CastlesTerminal != configurationService.GetValue(SettingNames.DEVICES_CASTLESTERMINAL, castlesTerminalTypes.None)
            || UPT1000Port != configurationService.GetValue(SettingNames.DEVICES_UPT1000PORT)
            || UdpMessagePortEntry != configurationService.GetValue(SettingNames.UDPMESSAGE_PORT)
            || UdpMessageSubnetAddress != configurationService.GetValue(SettingNames.UDPMESSAGE_SUBNETADDRESS)
            || TemperatureMonitor1_Areas != configurationService.GetValue(SettingNames.TEMPMONITOR_1_AREAS)
            || TemperatureMonitor1_Max != configurationService.GetValue(SettingNames.TEMPMONITOR_1_MAX, 0 )
            || TemperatureMonitor1_Offset != configurationService.GetValue(SettingNames.TEMPMONITOR_1_OFFSET, 0)
            || TemperatureMonitor1_Shutdown != configurationService.GetValue(SettingNames.TEMPMONITOR_1_SHUTDOWN, 0)
            || TemperatureMonitor2_Areas != configurationService.GetValue(SettingNames.TEMPMONITOR_2_AREAS)
            || TemperatureMonitor2_Max != configurationService.GetValue(SettingNames.TEMPMONITOR_2_MAX, 0)
            || TemperatureMonitor2_Offset != configurationService.GetValue(SettingNames.TEMPMONITOR_2_OFFSET, 0)
            || TemperatureMonitor2_Shutdown != configurationService.GetValue(SettingNames.TEMPMONITOR_2_SHUTDOWN, 0)
            || TemperatureMonitor3_Areas != configurationService.GetValue(SettingNames.TEMPMONITOR_3_AREAS)
            || TemperatureMonitor3_Max != configurationService.GetValue(SettingNames.TEMPMONITOR_3_MAX, 0)
            || TemperatureMonitor3_Offset != configurationService.GetValue(SettingNames.TEMPMONITOR_3_OFFSET, 0)
            || TemperatureMonitor3_Shutdown != configurationService.GetValue(SettingNames.TEMPMONITOR_3_SHUTDOWN, 0)
            || TemperatureMonitor4_Areas != configurationService.GetValue(SettingNames.TEMPMONITOR_4_AREAS)
            || TemperatureMonitor4_Max != configurationService.GetValue(SettingNames.TEMPMONITOR_4_MAX, 0)
            || TemperatureMonitor4_Offset != configurationService.GetValue(SettingNames.TEMPMONITOR_4_OFFSET, 0)
            || TemperatureMonitor4_Shutdown != configurationService.GetValue(SettingNames.TEMPMONITOR_4_SHUTDOWN, 0)
            || TemperatureMonitor5_Areas != configurationService.GetValue(SettingNames.TEMPMONITOR_5_AREAS)
            || TemperatureMonitor5_Max != configurationService.GetValue(SettingNames.TEMPMONITOR_5_MAX, 0)
            || TemperatureMonitor5_Offset != configurationService.GetValue(SettingNames.TEMPMONITOR_5_OFFSET, 0)
            || TemperatureMonitor5_Shutdown != configurationService.GetValue(SettingNames.TEMPMONITOR_5_SHUTDOWN, 0)
            || TieredPricingType != configurationService.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGTYPE, tieredPricingTypes.None)
            || TieredPricingFee != configurationService.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGFEE, 0m)
            || VeCashCardApiTokenEntry != configurationService.GetValue(SettingNames.STOREDVALUECARD_WEBTOKEN)
            || VeCashCardURLEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_URI)
            || VeCashCardPrefixEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_PREFIX)
            || CaseSensitive != configurationService.GetValue(SettingNames.CREDITHANDLER_CASHCARD_CASESENSITIVE, false)
            || OperaApiEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_APIKEY)
            || OperaHotelIDEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_HOTELID)
            || OperaClientIDEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_CLIENTID)
            || OperaClientSecretEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_CLIENTSECRET)
            || OperaURLEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_URL)
            || OperaUserNameEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_USERNAME)
            || OperaPasswordEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_PASSWORD)
            || OperaCashierIDEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_CASHIERID)
            || OperaTransactionCodeEntry != configurationService.GetValue(SettingNames.CREDITHANDLER_OHIP_TRANSACTIONCODE)
            || TransactionFee != configurationService.GetValue(SettingNames.TRANSACTIONFEE, 0m)
         )
        {
            // Any single difference returns false, which the callers read as "unsaved changes
            // exist, ask first".
            return false;
        }
        // Reached only when every listed pair compared equal.
        return true;
    }
    /// <summary>
    /// Method to navigate to the administration main menu, asking first what to do with unsaved changes if any exist.
    /// </summary>
    private void OpenMainMenu()
    {
        // Compare reads the stored settings again on every navigation, so the check reflects what
        // is saved at this moment, not when the screen opened.
        if (Compare())
        {
            // The default WeakReferenceMessenger delivers this to whatever recipient is registered
            // for AdministrativeMenuMessage. The control type names the menu to show, and the
            // "ShowMenu" string is the notification tag carried with it.
            WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage
            {
                UserControlType = (typeof(AdminMainMenuControl)),
                Notification = "ShowMenu"
            });
        }
        else
        {
            // The dialog's view model comes from the application's service provider. The dialog
            // can only see the NextMenu value set here if the provider returns the same instance
            // the dialog uses.
            AdminChangesNotSavedViewModel changedData =  App.Current.Services.GetService<AdminChangesNotSavedViewModel>();
            // NextMenu is set before the dialog message goes out, so the target menu is already
            // recorded when the dialog opens.
            changedData.NextMenu = (typeof(AdminMainMenuControl));
            // Here the message names the dialog control to display, not the destination menu. The
            // destination travels separately through NextMenu.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = (typeof(AdminChangesNotSavedControl)),
                Notification = "DisplayOptionInfo"
            });
        }
    }
    /// <summary>
    /// Method to navigate to the device tests menu, asking first what to do with unsaved changes if any exist.
    /// </summary>
    private void OpenDeviceTestsMenu()
    {

        // Same flow as OpenMainMenu, but the destination is the device tests control in both
        // branches.
        if (Compare())
        {
            WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage
            {
                UserControlType = (typeof(AdminDeviceTestsControl)),
                Notification = "ShowMenu"
            });
        }
        else
        {
            // Same service-provider lookup as in OpenMainMenu. Only the stored NextMenu type
            // differs.
            AdminChangesNotSavedViewModel changedData = App.Current.Services.GetService<AdminChangesNotSavedViewModel>();
            // Records the device tests control as the place to go once the dialog is dealt with.
            changedData.NextMenu = (typeof(AdminDeviceTestsControl));
            // Raises the same unsaved-changes dialog used by OpenMainMenu.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = (typeof(AdminChangesNotSavedControl)),
                Notification = "DisplayOptionInfo"
            });
        }       
    }

    /// <summary>
    /// Function to set the visibility of all optional fields depending on the values of other fields.
    /// </summary>
    public void UpdateVisibility()
    {
        // Hidden keeps the field's layout space while Collapsed removes it. With no scanner
        // chosen, the barcode, Nayax and UPT1000 fields therefore leave a gap, while the collapsed
        // sections close up.
        BarcodeScannerNoneVisibility = (BarcodeScanner == barcodeScannerTypes.None) ? Visibility.Hidden : Visibility.Visible;
        BillValidatorPortVisibility = (BillValidatorReader == billValidatorTypes.None) ? Visibility.Collapsed : Visibility.Visible;
        // Only the DigitalPersona_4500 choice shows the comparison threshold field. Every other
        // fingerprint scanner type, including None, collapses it.
        FingerprintScannerDP4050Visibility = (FingerprintScanner == fingerprintScannerTypes.DigitalPersona_4500) ? Visibility.Visible : Visibility.Collapsed;
        // These per-client values are only a first pass. The blocks after the monitor check can
        // overwrite HeartlandVisibility, ELBENEXVisibility and GlobalConnectVisibility, so they must
        // stay below these lines.
        HeartlandVisibility = (CreditHandlerClient == creditHandlerClientTypes.HeartlandHPS) ? Visibility.Visible : Visibility.Collapsed;
        // Each of these client sections is visible for exactly one CreditHandlerClient value and
        // collapsed for all others.
        VeCashCardVisibility = (CreditHandlerClient == creditHandlerClientTypes.VeCashCardAPI) ? Visibility.Visible : Visibility.Collapsed;
        OperaVisibility = (CreditHandlerClient == creditHandlerClientTypes.OperaOHIP) ? Visibility.Visible : Visibility.Collapsed;
        LynkVisibility = (CreditHandlerClient == creditHandlerClientTypes.Lynk_OpenEdgeHPS) ? Visibility.Visible : Visibility.Collapsed;
        // Both the sensor board port and the temperature section depend on SensorBoard alone. They
        // appear together as soon as any board other than None is chosen.
        SensorBoardPortVisibility = (SensorBoard == sensorBoardTypes.None) ? Visibility.Collapsed : Visibility.Visible;
        NayaxTerminalPortVisibility = (NayaxTerminal == nayaxTerminalTypes.None) ? Visibility.Hidden : Visibility.Visible;
        UPT1000Visibility = (CastlesTerminal == castlesTerminalTypes.None) ? Visibility.Hidden : Visibility.Visible;
        TemperatureVisibility = (SensorBoard == sensorBoardTypes.None) ? Visibility.Collapsed : Visibility.Visible;
        // First pass for ELBENEX. The Both branch further down can also set it to Visible.
        ELBENEXVisibility = (CreditHandlerClient == creditHandlerClientTypes.ELBENEX) ? Visibility.Visible : Visibility.Collapsed;
        // This depends on FingerprintScanner, not on the credit handler client. Any scanner other
        // than None shows it.
        ELBENEXEcommerceVisibility = (FingerprintScanner == fingerprintScannerTypes.None) ? Visibility.Collapsed : Visibility.Visible;

        // Only Shows monitor size difference if touch screen is correct display size
        if (SystemParameters.WorkArea.Height == 1240 && SystemParameters.WorkArea.Width == 1024 || (SystemParameters.WorkArea.Height == 1280 && SystemParameters.WorkArea.Width == 1024))
        {
            // SystemParameters.WorkArea is the primary screen's area minus the taskbar, compared
            // exactly. For example, 1024 wide by 1280 high shows the view, while 1024 by 768
            // collapses it.
            MonitorDifferenceViewVisible = Visibility.Visible;
        }
        else
        {
            MonitorDifferenceViewVisible = Visibility.Collapsed;
        }
        // This check reads ELBENEXVisibility and VeCashCardVisibility as set above, so it must run
        // after them. Together with HeartlandHPS and Both, these client types show the Heartland
        // section. It stays collapsed for any other client type, such as GlobalConnect or
        // VeMobilityAPI.
        if (ELBENEXVisibility == Visibility.Visible || VeCashCardVisibility == Visibility.Visible || CreditHandlerClient == creditHandlerClientTypes.OperaOHIP || CreditHandlerClient == creditHandlerClientTypes.Lynk_OpenEdgeHPS || CreditHandlerClient == creditHandlerClientTypes.None || CreditHandlerClient == creditHandlerClientTypes.IPP320)
        {
            // This overrides the first pass. For ELBENEX, the first pass sets ELBENEXVisibility to
            // Visible, so this check then shows Heartland too. None and IPP320 also show it, while
            // GlobalConnect and VeMobilityAPI keep the first-pass value, Collapsed.
            HeartlandVisibility = Visibility.Visible;
        }

        // This runs after the Heartland override, so its values win. With Both, the Heartland and
        // ELBENEX sections are shown together, while GlobalConnect is shown only for ELBENEX or
        // HeartlandHPS alone.
        if (CreditHandlerClient == creditHandlerClientTypes.Both)
        {
            // With Both, the Heartland and ELBENEX sections appear together, whatever the earlier
            // lines set.
            HeartlandVisibility = Visibility.Visible;
            ELBENEXVisibility = Visibility.Visible;
            // Both never shows GlobalConnect, even though each of its two parts does so on its
            // own.
            GlobalConnectVisibility = Visibility.Collapsed;
        }
        else if (CreditHandlerClient == creditHandlerClientTypes.VeCashCardAPI)
        {
            // VeCashCardAPI keeps GlobalConnect collapsed, like the final else. This branch gives
            // the same result as falling through.
            GlobalConnectVisibility = Visibility.Collapsed;
        }
        else if (CreditHandlerClient == creditHandlerClientTypes.ELBENEX || CreditHandlerClient == creditHandlerClientTypes.HeartlandHPS)
        {
            // GlobalConnect fields appear only for ELBENEX or HeartlandHPS chosen alone.
            GlobalConnectVisibility = Visibility.Visible;
        }
        else
        {
            // Every remaining type collapses it, including the GlobalConnect client type itself
            // and None.
            GlobalConnectVisibility = Visibility.Collapsed;
        }

    }

    /// <summary>
    /// Function to determine if the restriction pin option is required to enter an administrative menu.
    /// </summary>
    private void SelectionChangedForPin()
    {
        // All three conditions must hold. For example, RestrictedOption true collapses the PIN
        // field even when a category is chosen in the advanced view. A null or empty Category
        // passes the "None" test here, so the empty-category guard relies on SelectionCategory.
        if (RestrictedOption == false && AdvancedViewVisible == Visibility.Visible && Category != "None")
        {
            PinViewVisible = Visibility.Visible;
        }
        else
        {
            PinViewVisible = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Shows the restricted-category section only when Category holds a real value and the advanced
    /// view is visible. It then leaves the PIN decision to SelectionChangedForPin. Otherwise both
    /// sections collapse, so the PIN field can never show without a category.
    /// </summary>
    private void SelectionCategory()
    {
        if(Category != "None" && !string.IsNullOrEmpty(Category) && AdvancedViewVisible == Visibility.Visible)
        {
            RestrictedCategoryViewVisible = Visibility.Visible;
            // Called after the category section is set, so the PIN field is decided from the same
            // current Category, RestrictedOption and advanced-view values.
            SelectionChangedForPin();
        }
        else
        {
            RestrictedCategoryViewVisible = Visibility.Collapsed;
            // The PIN field is collapsed directly here. This keeps it from staying visible after
            // the category is cleared or the advanced view closes.
            PinViewVisible = Visibility.Collapsed;
        }

    }

    /// <summary>
    /// Hides the magnetic stripe reader choice for credit handler clients that do not use it, and
    /// shows it for all other clients.
    /// </summary>
    private void UpdateMSR()
    {
        // The list is built again on every call. It holds the three client types for which the
        // reader choice is removed.
        List<creditHandlerClientTypes> hiddenMsrHandlerTypes = new List<creditHandlerClientTypes>
        {
            creditHandlerClientTypes.Lynk_OpenEdgeHPS,
            creditHandlerClientTypes.GlobalConnect,
            creditHandlerClientTypes.VeMobilityAPI
        };

        if (hiddenMsrHandlerTypes.Contains(CreditHandlerClient))
        {
            // The selection is reset, not just hidden. If a reader was saved before, Compare will
            // then report an unsaved change until the new None value is saved.
            MagneticStripeReader = magneticStripeReaderTypes.None;
            MagneticStripeReaderVisibility = Visibility.Hidden;
            // Returning here keeps the Visible assignment below from undoing the Hidden state.
            return;
        }

        // Any other client type, including None, shows the reader choice. The current selection is
        // left as it is.
        MagneticStripeReaderVisibility = Visibility.Visible;
    }
}
