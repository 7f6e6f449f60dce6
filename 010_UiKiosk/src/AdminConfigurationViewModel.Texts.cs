/*
 * Exposes a long list of string properties on the view model for WPF data binding. Every property
 * has the same shape: the getter returns a private field, and the setter overwrites that field and
 * then calls ObservableObject.OnPropertyChanged with the property's name as a string literal, so
 * bindings on that name read the new value. No property validates, parses or compares what it is
 * given, and none reads or updates another, so they can be set in any order. Many come in pairs of
 * a ...Text string and a ...InfoText string that share a prefix.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AdminConfigurationViewModel : ObservableObject
    {

        /// <summary>
        /// The field is assigned before the event is raised. A handler that reads
        /// CHOfflineSalesInfoText during PropertyChanged therefore already gets the new string.
        /// Reversing the two statements would hand every listener the stale value.
        /// </summary>
        public string CHOfflineSalesInfoText
        {
            get => _chOfflineSalesInfoText;
            set
            {
                _chOfflineSalesInfoText = value;
                // No equality test guards this call. Setting the property to "Ready" twice in a
                // row raises PropertyChanged twice, and each bound target re-reads the same
                // "Ready" both times.
                OnPropertyChanged("CHOfflineSalesInfoText");
            }
        }

        /// <summary>
        /// Null and the empty string are both accepted and stored as given. Nothing here
        /// substitutes a default, so a binding shows whatever the caller last assigned, including
        /// nothing.
        /// </summary>
        public string CHOfflineSalesDefaultText
        {
            get => _chOfflineSalesDefaultText;
            set
            {
                _chOfflineSalesDefaultText = value;
                // The event name is a string literal rather than nameof. If the property is
                // renamed and this literal is not, PropertyChanged reports a name no binding
                // listens to, and the bound text stops updating without any error.
                OnPropertyChanged("CHOfflineSalesDefaultText");
            }
        }

        public string CHOfflineSalesDefaultInfoText
        {
            get => _chOfflineSalesDefaultInfoText;
            set
            {
                _chOfflineSalesDefaultInfoText = value;
                OnPropertyChanged("CHOfflineSalesDefaultInfoText");
            }
        }

        /// <summary>
        /// Only PropertyChanged is raised. ObservableObject's PropertyChanging event is never fired
        /// by these setters, so a subscriber to the changing event learns of no update to this or
        /// any other property below.
        /// </summary>
        public string CHMaxLifetimeText
        {
            get => _chMaxLifetimeText;
            set
            {
                _chMaxLifetimeText = value;
                // PropertyChanged is invoked synchronously, so every handler runs before the
                // setter returns. If a handler throws, the exception leaves the setter after the
                // field already holds the new value, and the property keeps it.
                OnPropertyChanged("CHMaxLifetimeText");
            }
        }

        /// <summary>
        /// Label and info strings are stored in separate fields, so assigning CHMaxLifetimeText
        /// leaves CHMaxLifetimeInfoText unchanged. Code that refreshes the texts has to set each
        /// one it wants updated.
        /// </summary>
        public string CHMaxLifetimeInfoText
        {
            get => _chMaxLifetimeInfoText;
            set
            {
                _chMaxLifetimeInfoText = value;
                OnPropertyChanged("CHMaxLifetimeInfoText");
            }
        }

        /// <summary>
        /// This begins the FP-prefixed run of strings. They share nothing but the prefix, and
        /// setting one raises a notification naming only itself, so bindings on the other FP
        /// properties are not refreshed.
        /// </summary>
        public string FPConfigText
        {
            get => _fpConfigText;
            set
            {
                _fpConfigText = value;
                OnPropertyChanged("FPConfigText");
            }
        }

        /// <summary>
        /// The value is stored exactly as passed, with no trimming or formatting. Assigning "
        /// Scanner " keeps both spaces, and a bound control receives them unchanged.
        /// </summary>
        public string FPScannerText
        {
            get => _fpScannerText;
            set
            {
                _fpScannerText = value;
                OnPropertyChanged("FPScannerText");
            }
        }

        public string FPScannerInfoText
        {
            get => _fpScannerInfoText;
            set
            {
                _fpScannerInfoText = value;
                OnPropertyChanged("FPScannerInfoText");
            }
        }

        /// <summary>
        /// Reading the getter has no side effects and raises nothing. Bindings can query it as
        /// often as they like without causing further notifications or loops.
        /// </summary>
        public string FPScannerComparisonText
        {
            get => _fpScannerComparisonText;
            set
            {
                _fpScannerComparisonText = value;
                OnPropertyChanged("FPScannerComparisonText");
            }
        }

        public string FPScannerComparisonInfoText
        {
            get => _fpScannerComparisonInfoText;
            set
            {
                _fpScannerComparisonInfoText = value;
                OnPropertyChanged("FPScannerComparisonInfoText");
            }
        }

        /// <summary>
        /// There is no locking. If two threads set this property at the same time, the last
        /// assignment to reach the field wins, and each call still raises its own PropertyChanged
        /// on the thread that made it.
        /// </summary>
        public string FPScannerTimeoutText
        {
            get => _fpScannerTimeoutText;
            set
            {
                _fpScannerTimeoutText = value;
                OnPropertyChanged("FPScannerTimeoutText");
            }
        }

        public string FPScannerTimeoutInfoText
        {
            get => _fpScannerTimeoutInfoText;
            set
            {
                _fpScannerTimeoutInfoText = value;
                OnPropertyChanged("FPScannerTimeoutInfoText");
            }
        }

        /// <summary>
        /// The setter is public, like every one here, so any code holding the view model can
        /// replace this text. Nothing in the class restricts who writes it or when.
        /// </summary>
        public string CastlesUPT1000PortText
        {
            get => _castlesUPT1000PortText;
            set
            {
                _castlesUPT1000PortText = value;
                OnPropertyChanged("CastlesUPT1000PortText");
            }
        }

        public string CastlesUPT1000PortInfoText
        {
            get => _castlesUPT1000PortInfoText;
            set
            {
                _castlesUPT1000PortInfoText = value;
                OnPropertyChanged("CastlesUPT1000PortInfoText");
            }
        }

        /// <summary>
        /// The text is a plain string, not a port number. Nothing here parses it, so a value such
        /// as "COM3" or "abc" is stored and announced in exactly the same way.
        /// </summary>
        public string BillValidatorPortText
        {
            get => _billValidatorPortText;
            set
            {
                _billValidatorPortText = value;
                OnPropertyChanged("BillValidatorPortText");
            }
        }

        public string BillValidatorPortInfoText
        {
            get => _billValidatorPortInfoText;
            set
            {
                _billValidatorPortInfoText = value;
                OnPropertyChanged("BillValidatorPortInfoText");
            }
        }

        /// <summary>
        /// The property holds a string and performs no numeric check. "100" and "one hundred" are
        /// both stored unchanged, and no maximum is enforced by this setter.
        /// </summary>
        public string ShoppingCartMaxAmountText
        {
            get => _shoppingCartMaxAmountText;
            set
            {
                _shoppingCartMaxAmountText = value;
                OnPropertyChanged("ShoppingCartMaxAmountText");
            }
        }

        public string ShoppingCartMaxAmountInfoText
        {
            get => _shoppingCartMaxAmountInfoText;
            set
            {
                _shoppingCartMaxAmountInfoText = value;
                OnPropertyChanged("ShoppingCartMaxAmountInfoText");
            }
        }

        /// <summary>
        /// Each notification names one property. A view that binds both ShoppingCartMaxQuantityText
        /// and its info companion refreshes them on separate events, one per assignment.
        /// </summary>
        public string ShoppingCartMaxQuantityText
        {
            get => _shoppingCartMaxQuantityText;
            set
            {
                _shoppingCartMaxQuantityText = value;
                OnPropertyChanged("ShoppingCartMaxQuantityText");
            }
        }

        public string ShoppingCartMaxQuantityInfoText
        {
            get => _shoppingCartMaxQuantityInfoText;
            set
            {
                _shoppingCartMaxQuantityInfoText = value;
                OnPropertyChanged("ShoppingCartMaxQuantityInfoText");
            }
        }

        /// <summary>
        /// Setting this property affects only its own field. No other property is derived from it,
        /// so no second notification is raised for anything else.
        /// </summary>
        public string MiddlewareSendReloadsText
        {
            get => _middlewareSendReloadsText;
            set
            {
                _middlewareSendReloadsText = value;
                OnPropertyChanged("MiddlewareSendReloadsText");
            }
        }

        public string MiddlewareSendReloadsInfoText
        {
            get => _middlewareSendReloadsInfoText;
            set
            {
                _middlewareSendReloadsInfoText = value;
                OnPropertyChanged("MiddlewareSendReloadsInfoText");
            }
        }


        /// <summary>
        /// HardwareText and MiddlewareText have the same shape as every other string here. Nothing
        /// links them to the properties that follow them in the class, so setting a heading-like
        /// text refreshes no other binding.
        /// </summary>
        public string HardwareText
        {
            get => _hardwareText;
            set
            {
                _hardwareText = value;
                OnPropertyChanged("HardwareText");
            }
        }

        public string MiddlewareText
        {
            get => _middlewareText;
            set
            {
                _middlewareText = value;
                OnPropertyChanged("MiddlewareText");
            }
        }

        /// <summary>
        /// The value is just a string, with no Uri parsing or validation. A malformed address is
        /// accepted and passed to bindings as is.
        /// </summary>
        public string MWURIText
        {
            get => _mwURIText;
            set
            {
                _mwURIText = value;
                OnPropertyChanged("MWURIText");
            }
        }

        public string MWURIInfoText
        {
            get => _mwURIInfoText;
            set
            {
                _mwURIInfoText = value;
                OnPropertyChanged("MWURIInfoText");
            }
        }


        /// <summary>
        /// The binding path is the property name MWEquipApiKeyText. The name of the field behind it
        /// matters only inside this class, and the event always carries the property name.
        /// </summary>
        public string MWEquipApiKeyText
        {
            get => _mwEquipApiKey;
            set
            {
                _mwEquipApiKey = value;
                OnPropertyChanged("MWEquipApiKeyText");
            }
        }
        public string MWEquipApiKeyInfoText
        {
            get => _mwUsernameInfoText;
            set
            {
                _mwUsernameInfoText = value;
                OnPropertyChanged("MWEquipApiKeyInfoText");
            }
        }

        /// <summary>
        /// Each MW-prefixed pair is independent. Setting MWUpdateProductsText fires an event naming
        /// only that property, leaving MWUpdateProductsInfoText and its binding as they were.
        /// </summary>
        public string MWUpdateProductsText
        {
            get => _mwUpdateProductsText;
            set
            {
                _mwUpdateProductsText = value;
                OnPropertyChanged("MWUpdateProductsText");
            }
        }

        public string MWUpdateProductsInfoText
        {
            get => _mwUpdateProductsInfoText;
            set
            {
                _mwUpdateProductsInfoText = value;
                OnPropertyChanged("MWUpdateProductsInfoText");
            }
        }

        public string MWUpdateAdsText
        {
            get => _mwUpdateAdsText;
            set
            {
                _mwUpdateAdsText = value;
                OnPropertyChanged("MWUpdateAdsText");
            }
        }

        public string MWUpdatePromosInfoText
        {
            get => _mwUpdatePromosInfoText;
            set
            {
                _mwUpdatePromosInfoText = value;
                OnPropertyChanged("MWUpdatePromosInfoText");
            }
        }

        /// <summary>
        /// Writing _mwSendSalesText directly from inside the class would bypass this event.
        /// Bindings would then keep showing the old text until something raises PropertyChanged for
        /// "MWSendSalesText".
        /// </summary>
        public string MWSendSalesText
        {
            get => _mwSendSalesText;
            set
            {
                _mwSendSalesText = value;
                OnPropertyChanged("MWSendSalesText");
            }
        }

        public string MWSendSalesInfoText
        {
            get => _mwSendSalesInfoText;
            set
            {
                _mwSendSalesInfoText = value;
                OnPropertyChanged("MWSendSalesInfoText");
            }
        }

        /// <summary>
        /// The event argument carries the name only, not the old or new value. A listener that
        /// needs the previous text must have saved it beforehand, because the field is already
        /// overwritten when the event arrives.
        /// </summary>
        public string MWSendHeartbeatText
        {
            get => _mwSendHeartbeatText;
            set
            {
                _mwSendHeartbeatText = value;
                OnPropertyChanged("MWSendHeartbeatText");
            }
        }

        public string MWSendHeartbeatInfoText
        {
            get => _mwSendHeartbeatInfoText;
            set
            {
                _mwSendHeartbeatInfoText = value;
                OnPropertyChanged("MWSendHeartbeatInfoText");
            }
        }

        /// <summary>
        /// Refreshing texts raises one event per property set. For example, assigning all twenty
        /// MW-prefixed strings from MWURIText to MWUpdateConfigInfoText raises twenty separate
        /// PropertyChanged calls.
        /// </summary>
        public string MWUpdateLocationText
        {
            get => _mwUpdateLocationText;
            set
            {
                _mwUpdateLocationText = value;
                OnPropertyChanged("MWUpdateLocationText");
            }
        }
        public string MWUpdateLocationInfoText
        {
            get => _mwUpdateLocationInfoText;
            set
            {
                _mwUpdateLocationInfoText = value;
                OnPropertyChanged("MWUpdateLocationInfoText");
            }
        }

        public string MWSendCollectionsText
        {
            get => _mwSendCollectionsText;
            set
            {
                _mwSendCollectionsText = value;
                OnPropertyChanged("MWSendCollectionsText");
            }
        }

        public string MWSendCollectionsInfoText
        {
            get => _mwSendCollectionsInfoText;
            set
            {
                _mwSendCollectionsInfoText = value;
                OnPropertyChanged("MWSendCollectionsInfoText");
            }
        }

        public string MWSendMessagesText
        {
            get => _mwSendMessagesText;
            set
            {
                _mwSendMessagesText = value;
                OnPropertyChanged("MWSendMessagesText");
            }
        }

        public string MWSendMessagesInfoText
        {
            get => _mwSendMessagesInfoText;
            set
            {
                _mwSendMessagesInfoText = value;
                OnPropertyChanged("MWSendMessagesInfoText");
            }
        }

        /// <summary>
        /// The event name must match the property name exactly, including case. WPF matches
        /// bindings by this string, so a literal such as "MWUpdateConfigtext" would refresh
        /// nothing.
        /// </summary>
        public string MWUpdateConfigText
        {
            get => _mwUpdateConfigText;
            set
            {
                _mwUpdateConfigText = value;
                OnPropertyChanged("MWUpdateConfigText");
            }
        }

        public string MWUpdateConfigInfoText
        {
            get => _mwUpdateConfigInfoText;
            set
            {
                _mwUpdateConfigInfoText = value;
                OnPropertyChanged("MWUpdateConfigInfoText");
            }
        }

        /// <summary>
        /// The retry strings that follow keep MaxRetriesText and MaxPiggybackRetriesText in
        /// separate fields. Neither is computed from the other, and no number is parsed from
        /// either.
        /// </summary>
        public string LynkText
        {
            get => lynkText;
            set
            {
                lynkText = value;
                OnPropertyChanged("LynkText");
            }
        }

        public string MaxRetriesText
        {
            get => maxRetriesText;
            set
            {
                maxRetriesText = value;
                OnPropertyChanged("MaxRetriesText");
            }
        }

        public string MaxPiggybackRetriesText
        {
            get => maxPiggybackRetriesText;
            set
            {
                maxPiggybackRetriesText = value;
                OnPropertyChanged("MaxPiggybackRetriesText");
            }
        }

        public string MaxRetriesInfoText
        {
            get => maxRetriesInfoText;
            set
            {
                maxRetriesInfoText = value;
                OnPropertyChanged("MaxRetriesInfoText");
            }
        }

        public string MaxPiggybackRetriesInfoText
        {
            get => maxPiggybackRetriesInfoText;
            set
            {
                maxPiggybackRetriesInfoText = value;
                OnPropertyChanged("MaxPiggybackRetriesInfoText");
            }
        }

        public string LynkRetryIntervalInfoText
        {
            get => lynkRetryIntervalInfoText;
            set
            {
                lynkRetryIntervalInfoText = value;
                OnPropertyChanged("LynkRetryIntervalInfoText");
            }
        }

        /// <summary>
        /// This opens a longer group of site, user, device, license, password, version and token
        /// strings. Each is a separate property, and none of them checks or transforms what it is
        /// given.
        /// </summary>
        public string HeartlandText
        {
            get => _heartlandText;
            set
            {
                _heartlandText = value;
                OnPropertyChanged("HeartlandText");
            }
        }

        public string APIText
        {
            get => _apiText;
            set
            {
                _apiText = value;
                OnPropertyChanged("APIText");
            }
        }

        public string HeartlandAPIInfoText
        {
            get => _heartlandAPIInfoText;
            set
            {
                _heartlandAPIInfoText = value;
                OnPropertyChanged("HeartlandAPIInfoText");
            }
        }

        public string HeartlandSiteIdText
        {
            get => _heartlandSiteIdText;
            set
            {
                _heartlandSiteIdText = value;
                OnPropertyChanged("HeartlandSiteIdText");
            }
        }

        public string HeartlandSiteIdInfoText
        {
            get => _heartlandSiteIdInfoText;
            set
            {
                _heartlandSiteIdInfoText = value;
                OnPropertyChanged("HeartlandSiteIdInfoText");
            }
        }

        public string HeartlandUsernameText
        {
            get => _heartlandUsernameText;
            set
            {
                _heartlandUsernameText = value;
                OnPropertyChanged("HeartlandUsernameText");
            }
        }
        public string HeartlandUsernameInfoText
        {
            get => _heartlandUsernameInfoText;
            set
            {
                _heartlandUsernameInfoText = value;
                OnPropertyChanged("HeartlandUsernameInfoText");
            }
        }

        public string HeartlandDevIDText
        {
            get => _heartlandDevIDText;
            set
            {
                _heartlandDevIDText = value;
                OnPropertyChanged("HeartlandDevIDText");
            }
        }

        public string HeartlandDevIDInfoText
        {
            get => _heartlandDevIDInfoText;
            set
            {
                _heartlandDevIDInfoText = value;
                OnPropertyChanged("HeartlandDevIDInfoText");
            }
        }

        /// <summary>
        /// The property holds text and nothing more. Setting it changes no encryption behaviour
        /// within this class, only the string that bindings read.
        /// </summary>
        public string HeartlandEncryptionTypeText
        {
            get => _heartlandEncryptionTypeText;
            set
            {
                _heartlandEncryptionTypeText = value;
                OnPropertyChanged("HeartlandEncryptionTypeText");
            }
        }

        public string HeartlandLicenseIdText
        {
            get => _heartlandLicenseIdText;
            set
            {
                _heartlandLicenseIdText = value;
                OnPropertyChanged("HeartlandLicenseIdText");
            }
        }

        public string HeartlandLicenseIdInfoText
        {
            get => _heartlandLicenseIdInfoText;
            set
            {
                _heartlandLicenseIdInfoText = value;
                OnPropertyChanged("HeartlandLicenseIdInfoText");
            }
        }

        /// <summary>
        /// This device-id pair is separate from the similarly named DevID pair above: different
        /// fields and different event names. Each binding must therefore name the exact property it
        /// means.
        /// </summary>
        public string HeartlandDeviceIdText
        {
            get => _heartlandDeviceIdText;
            set
            {
                _heartlandDeviceIdText = value;
                OnPropertyChanged("HeartlandDeviceIdText");
            }
        }

        public string HeartlandDeviceIdInfoText
        {
            get => _heartlandDeviceIdInfoText;
            set
            {
                _heartlandDeviceIdInfoText = value;
                OnPropertyChanged("HeartlandDeviceIdInfoText");
            }
        }

        /// <summary>
        /// The Text and InfoText members of this pair are distinct properties with distinct literal
        /// names. An event for one leaves targets bound to the other untouched.
        /// </summary>
        public string HeartlandPasswordText
        {
            get => _heartlandPasswordText;
            set
            {
                _heartlandPasswordText = value;
                OnPropertyChanged("HeartlandPasswordText");
            }
        }

        public string HeartlandPasswordInfoText
        {
            get => _heartlandPasswordInfoText;
            set
            {
                _heartlandPasswordInfoText = value;
                OnPropertyChanged("HeartlandPasswordInfoText");
            }
        }

        public string HeartlandVersionNumberText
        {
            get => _heartlandVersionNumberText;
            set
            {
                _heartlandVersionNumberText = value;
                OnPropertyChanged("HeartlandVersionNumberText");
            }
        }

        public string HeartlandVersionNumberInfoText
        {
            get => _heartlandVersionNumberInfoText;
            set
            {
                _heartlandVersionNumberInfoText = value;
                OnPropertyChanged("HeartlandVersionNumberInfoText");
            }
        }



        /// <summary>
        /// An empty string is a real value here. Assigning "" stores it and raises the event, so
        /// the bound control clears instead of keeping the earlier text.
        /// </summary>
        public string HeartlandUSConnectTokenText
        {
            get => _heartlandUSConnectTokenText;
            set
            {
                _heartlandUSConnectTokenText = value;
                OnPropertyChanged("HeartlandUSConnectTokenText");
            }
        }

        public string HeartlandUSConnectTokenInfoText
        {
            get => _heartlandUSConnectTokenInfoText;
            set
            {
                _heartlandUSConnectTokenInfoText = value;
                OnPropertyChanged("HeartlandUSConnectTokenInfoText");
            }
        }

        /// <summary>
        /// Port and subnet strings are stored as text only. No integer range or address check
        /// happens here, so "70000" or "x.y" is accepted and announced.
        /// </summary>
        public string UdpMessagePortText
        {
            get => _udpMessagePortText;
            set
            {
                _udpMessagePortText = value;
                OnPropertyChanged("UdpMessagePortText");
            }
        }

        public string UdpMessagePortInfoText
        {
            get => _udpMessagePortInfoText;
            set
            {
                _udpMessagePortInfoText = value;
                OnPropertyChanged("UdpMessagePortInfoText");
            }
        }

        /// <summary>
        /// The info property is declared before its label here, unlike most pairs. Declaration
        /// order has no effect on binding or notification.
        /// </summary>
        public string UdpMessageSubnetAddressInfoText
        {
            get => _udpMessageSubnetAddressInfoText;
            set
            {
                _udpMessageSubnetAddressInfoText = value;
                OnPropertyChanged("UdpMessageSubnetAddressInfoText");
            }
        }

        public string UdpMessageSubnetAddressText
        {
            get => _udpMessageSubnetAddressText;
            set
            {
                _udpMessageSubnetAddressText = value;
                OnPropertyChanged("UdpMessageSubnetAddressText");
            }
        }

        /// <summary>
        /// This begins a group of name, card, password, username, serial-number and e-commerce
        /// strings. Each is a standalone property following the same store-then-notify pattern.
        /// </summary>
        public string ELBENEXText
        {
            get => _elbenexText;
            set
            {
                _elbenexText = value;
                OnPropertyChanged("ELBENEXText");
            }
        }

        public string ELBENEXStoredValueNameText
        {
            get => _elbenexStoredValueNameText;
            set
            {
                _elbenexStoredValueNameText = value;
                OnPropertyChanged("ELBENEXStoredValueNameText");
            }
        }

        public string ELBENEXStoredValueNameInfoText
        {
            get => _elbenexStoredValueNameInfoText;
            set
            {
                _elbenexStoredValueNameInfoText = value;
                OnPropertyChanged("ELBENEXStoredValueNameInfoText");
            }
        }

        public string ELBENEXCardswipeProxText
        {
            get => _elbenexCardswipeProxText;
            set
            {
                _elbenexCardswipeProxText = value;
                OnPropertyChanged("ELBENEXCardswipeProxText");
            }
        }

        public string USATAPIInfoText
        {
            get => _elbenexAPIInfoText;
            set
            {
                _elbenexAPIInfoText = value;
                OnPropertyChanged("USATAPIInfoText");
            }
        }

        public string ELBENEXPasswordText
        {
            get => _elbenexPasswordText;
            set
            {
                _elbenexPasswordText = value;
                OnPropertyChanged("ELBENEXPasswordText");
            }
        }

        public string ELBENEXPasswordInfoText
        {
            get => _elbenexPasswordInfoText;
            set
            {
                _elbenexPasswordInfoText = value;
                OnPropertyChanged("ELBENEXPasswordInfoText");
            }
        }

        public string ELBENEXUsernameText
        {
            get => _elbenexUsernameText;
            set
            {
                _elbenexUsernameText = value;
                OnPropertyChanged("ELBENEXUsernameText");
            }
        }
        public string ELBENEXUsernameInfoText
        {
            get => _elbenexUsernameInfoText;
            set
            {
                _elbenexUsernameInfoText = value;
                OnPropertyChanged("ELBENEXUsernameInfoText");
            }
        }

        public string ELBENEXSerialNumberText
        {
            get => _elbenexSerialNumberText;
            set
            {
                _elbenexSerialNumberText = value;
                OnPropertyChanged("ELBENEXSerialNumberText");
            }
        }

        public string ELBENEXSerialNumberInfoText
        {
            get => _elbenexSerialNumberInfoText;
            set
            {
                _elbenexSerialNumberInfoText = value;
                OnPropertyChanged("ELBENEXSerialNumberInfoText");
            }
        }

        /// <summary>
        /// The e-commerce info strings have fields of their own, separate from the similarly named
        /// username, password and serial-number strings above. Updating one set leaves the other
        /// and its bindings unchanged.
        /// </summary>
        public string ELBENEXEcommerceText
        {
            get => _elbenexEcommerceText;
            set
            {
                _elbenexEcommerceText = value;
                OnPropertyChanged("ELBENEXEcommerceText");
            }
        }

        public string ELBENEXEcommercePasswordInfoText
        {
            get => _elbenexEcommercePasswordInfoText;
            set
            {
                _elbenexEcommercePasswordInfoText = value;
                OnPropertyChanged("ELBENEXEcommercePasswordInfoText");
            }
        }

        public string ELBENEXEcommerceUsernameInfoText
        {
            get => _elbenexEcommerceUsernameInfoText;
            set
            {
                _elbenexEcommerceUsernameInfoText = value;
                OnPropertyChanged("ELBENEXEcommerceUsernameInfoText");
            }
        }

        public string ELBENEXEcommerceSerialNumberInfoText
        {
            get => _elbenexEcommerceSerialNumberInfoText;
            set
            {
                _elbenexEcommerceSerialNumberInfoText = value;
                OnPropertyChanged("ELBENEXEcommerceSerialNumberInfoText");
            }
        }
        
        /// <summary>
        /// The literal keeps this property's exact casing ("Api"), which differs from the info
        /// property below ("API"). A binding must use the matching case for each, or it receives no
        /// updates.
        /// </summary>
        public string UsConnectApiText
        {
            get => usConnectApiText;
            set
            {
                usConnectApiText = value;
                OnPropertyChanged("UsConnectApiText");
            }
        }

        public string UsConnectAPIInfoText
        {
            get => usConnectAPIInfoText;
            set
            {
                usConnectAPIInfoText = value;
                OnPropertyChanged("UsConnectAPIInfoText");
            }
        }

        /// <summary>
        /// The temperature and log-interval strings carry no numbers. The interval text is not
        /// parsed, so changing it alters no logging timing from here.
        /// </summary>
        public string TemperaturesText
        {
            get => _temperaturesText;
            set
            {
                _temperaturesText = value;
                OnPropertyChanged("TemperaturesText");
            }
        }

        public string TemperatureLogIntervalText
        {
            get => _temperatureLogIntervalText;
            set
            {
                _temperatureLogIntervalText = value;
                OnPropertyChanged("TemperatureLogIntervalText");
            }
        }

        public string TemperatureLogIntervalInfoText
        {
            get => _temperatureLogIntervalInfoText;
            set
            {
                _temperatureLogIntervalInfoText = value;
                OnPropertyChanged("TemperatureLogIntervalInfoText");
            }
        }


        /// <summary>
        /// Five numbered properties stand in place of a list. Temp3ConfigText, for example,
        /// notifies only bindings on "Temp3ConfigText". A sixth slot would need a new field and
        /// property rather than a larger index.
        /// </summary>
        public string Temp1ConfigText
        {
            get => _temp1ConfigText;
            set
            {
                _temp1ConfigText = value;
                OnPropertyChanged("Temp1ConfigText");
            }
        }

        public string Temp2ConfigText
        {
            get => _temp2ConfigText;
            set
            {
                _temp2ConfigText = value;
                OnPropertyChanged("Temp2ConfigText");
            }
        }

        public string Temp3ConfigText
        {
            get => _temp3ConfigText;
            set
            {
                _temp3ConfigText = value;
                OnPropertyChanged("Temp3ConfigText");
            }
        }

        public string Temp4ConfigText
        {
            get => _temp4ConfigText;
            set
            {
                _temp4ConfigText = value;
                OnPropertyChanged("Temp4ConfigText");
            }
        }

        public string Temp5ConfigText
        {
            get => _temp5ConfigText;
            set
            {
                _temp5ConfigText = value;
                OnPropertyChanged("Temp5ConfigText");
            }
        }

        /// <summary>
        /// The areas, max, offset and shutdown strings follow the same pattern. None clamps or
        /// converts a value, so an offset text such as "-5" is stored as those two characters.
        /// </summary>
        public string AreasText
        {
            get => _areasText;
            set
            {
                _areasText = value;
                OnPropertyChanged("AreasText");
            }
        }

        public string AreasInfoText
        {
            get => _areasInfoText;
            set
            {
                _areasInfoText = value;
                OnPropertyChanged("AreasInfoText");
            }
        }

        public string MaxText
        {
            get => _maxText;
            set
            {
                _maxText = value;
                OnPropertyChanged("MaxText");
            }
        }

        public string MaxInfoText
        {
            get => _maxInfoText;
            set
            {
                _maxInfoText = value;
                OnPropertyChanged("MaxInfoText");
            }
        }

        public string OffsetText
        {
            get => _offsetText;
            set
            {
                _offsetText = value;
                OnPropertyChanged("OffsetText");
            }
        }

        public string OffsetInfoText
        {
            get => _offsetInfoText;
            set
            {
                _offsetInfoText = value;
                OnPropertyChanged("OffsetInfoText");
            }
        }

        public string ShutdownText
        {
            get => _shutdownText;
            set
            {
                _shutdownText = value;
                OnPropertyChanged("ShutdownText");
            }
        }

        public string ShutdownInfoText
        {
            get => _shutdownInfoText;
            set
            {
                _shutdownInfoText = value;
                OnPropertyChanged("ShutdownInfoText");
            }
        }

        /// <summary>
        /// XAML bindings must use the two receipt spellings exactly as written in these literals.
        /// PropertyChanged matches names character for character.
        /// </summary>
        public string DisplayRecieptsText
        {
            get => _displayRecieptsText;
            set
            {
                _displayRecieptsText = value;
                OnPropertyChanged("DisplayRecieptsText");
            }
        }

        public string DisplayReceiptsInfoText
        {
            get => _displayReceiptsInfoText;
            set
            {
                _displayReceiptsInfoText = value;
                OnPropertyChanged("DisplayReceiptsInfoText");
            }
        }

        /// <summary>
        /// Amounts live in a single string. No list or number parsing happens here, so "5,10,20" is
        /// kept as one seven-character value.
        /// </summary>
        public string CHCCReloadAmountsText
        {
            get => _CHCCReloadAmountsText;
            set
            {
                _CHCCReloadAmountsText = value;
                OnPropertyChanged("CHCCReloadAmountsText");
            }
        }

        public string CHCCReloadAmountsInfoText
        {
            get => _CHCCReloadAmountsInfoText;
            set
            {
                _CHCCReloadAmountsInfoText = value;
                OnPropertyChanged("CHCCReloadAmountsInfoText");
            }
        }

        /// <summary>
        /// The offline card-sales strings and the offline sales strings at the top of the class are
        /// unrelated fields. Setting one raises nothing for the other.
        /// </summary>
        public string CHOfflineCCSalesText
        {
            get => _CHOfflineCCSalesText;
            set
            {
                _CHOfflineCCSalesText = value;
                OnPropertyChanged("CHOfflineCCSalesText");
            }
        }

        public string CHOfflineCCSalesInfoText
        {
            get => _CHOfflineCCSalesInfoText;
            set
            {
                _CHOfflineCCSalesInfoText = value;
                OnPropertyChanged("CHOfflineCCSalesInfoText");
            }
        }

        /// <summary>
        /// This alert text triggers no sound from here. The setter only stores the string and
        /// raises PropertyChanged.
        /// </summary>
        public string SuccessAudioAlertText
        {
            get => _successAudioAlertText;
            set
            {
                _successAudioAlertText = value;
                OnPropertyChanged("SuccessAudioAlertText");
            }
        }

        public string SuccessAudioAlertInfoText
        {
            get => _successAudioAlertInfoText;
            set
            {
                _successAudioAlertInfoText = value;
                OnPropertyChanged("SuccessAudioAlertInfoText");
            }
        }

        /// <summary>
        /// This is a string, not a flag. "true" and "false" are just text to the setter and switch
        /// nothing on or off in this class.
        /// </summary>
        public string MultiLanguageEnabledText
        {
            get => multiLanguageEnabledText;
            set
            {
                multiLanguageEnabledText = value;
                OnPropertyChanged("MultiLanguageEnabledText");
            }
        }

        public string MultiLanguageEnabledInfoText
        {
            get => multiLanguageEnabledInfoText;
            set
            {
                multiLanguageEnabledInfoText = value;
                OnPropertyChanged("MultiLanguageEnabledInfoText");
            }
        }

        public string CameraEnabledText
        {
            get => cameraEnabledText;
            set
            {
                cameraEnabledText = value;
                OnPropertyChanged("CameraEnabledText");
            }
        }

        public string CameraEnabledInfoText
        {
            get => cameraEnabledInfoText;
            set
            {
                cameraEnabledInfoText = value;
                OnPropertyChanged("CameraEnabledInfoText");
            }
        }

        /// <summary>
        /// Height and width are held as text, so "480" and "640" are not compared or multiplied
        /// here. No aspect or size check links CameraHeightText to CameraWidthText.
        /// </summary>
        public string CameraHeightText
        {
            get => _cameraHeightText;
            set
            {
                _cameraHeightText = value;
                OnPropertyChanged("CameraHeightText");
            }
        }

        public string CameraHeightInfoText
        {
            get => _cameraHeightInfoText;
            set
            {
                _cameraHeightInfoText = value;
                OnPropertyChanged("CameraHeightInfoText");
            }
        }

        public string CameraWidthText
        {
            get => _cameraWidthText;
            set
            {
                _cameraWidthText = value;
                OnPropertyChanged("CameraWidthText");
            }
        }

        public string CameraWidthInfoText
        {
            get => _cameraWidthInfoText;
            set
            {
                _cameraWidthInfoText = value;
                OnPropertyChanged("CameraWidthInfoText");
            }
        }

        /// <summary>
        /// The path text is neither checked for existence nor normalized. Backslashes and relative
        /// segments are stored exactly as given.
        /// </summary>
        public string CameraSnapshotPathText
        {
            get => _cameraSnapshotPathText;
            set
            {
                _cameraSnapshotPathText = value;
                OnPropertyChanged("CameraSnapshotPathText");
            }
        }

        public string CameraSnapshotPathInfoText
        {
            get => _cameraSnapshotPathInfoText;
            set
            {
                _cameraSnapshotPathInfoText = value;
                OnPropertyChanged("CameraSnapshotPathInfoText");
            }
        }

        /// <summary>
        /// BackToTopText, PrinterText, AdvancedText and NormalText are standalone strings with no
        /// Info companion. Each notifies only under its own name.
        /// </summary>
        public string BackToTopText
        {
            get => _backToTopText;
            set
            {
                _backToTopText = value;
                OnPropertyChanged("BackToTopText");
            }
        }
        public string PrinterText
        {
            get => printerText;
            set
            {
                printerText = value;
                OnPropertyChanged("PrinterText");
            }
        }

        public string AdvancedText
        {
            get => advancedText;
            set
            {
                advancedText = value;
                OnPropertyChanged("AdvancedText");
            }
        }

        public string NormalText
        {
            get => normalText;
            set
            {
                normalText = value;
                OnPropertyChanged("NormalText");
            }
        }

        /// <summary>
        /// This begins a group in which Text properties sit beside Entry properties. The Entry
        /// members are stored and notified exactly like the Text ones, so the suffix changes
        /// nothing about how they behave.
        /// </summary>
        public string VeCashCardHeaderText
        {
            get => veCashCardHeaderText;
            set
            {
                veCashCardHeaderText = value;
                OnPropertyChanged("VeCashCardHeaderText");
            }
        }

        public string VeCashCardApiTokenText
        {
            get => veCashCardApiTokenText;
            set
            {
                veCashCardApiTokenText = value;
                OnPropertyChanged("VeCashCardApiTokenText");
            }
        }

        /// <summary>
        /// If a TextBox binds here two-way, each source update the binding pushes calls this
        /// setter. The setter stores the text and raises PropertyChanged under the same name.
        /// </summary>
        public string VeCashCardApiTokenEntry
        {
            get => veCashCardApiTokenEntry;
            set
            {
                veCashCardApiTokenEntry = value;
                OnPropertyChanged("VeCashCardApiTokenEntry");
            }
        }

        public string URLText
        {
            get => uRLText;
            set
            {
                uRLText = value;
                OnPropertyChanged("URLText");
            }
        }
        /// <summary>
        /// The URL entry is accepted without any Uri check. An address missing its scheme is stored
        /// and announced unchanged.
        /// </summary>
        public string VeCashCardURLEntry
        {
            get => veCashCardURLEntry;
            set
            {
                veCashCardURLEntry = value;
                OnPropertyChanged("VeCashCardURLEntry");
            }
        }

        public string VeCashCardPrefixText
        {
            get => veCashCardPrefixText;
            set
            {
                veCashCardPrefixText = value;
                OnPropertyChanged("VeCashCardPrefixText");
            }
        }

        public string VeCashCardPrefixEntry
        {
            get => veCashCardPrefixEntry;
            set
            {
                veCashCardPrefixEntry = value;
                OnPropertyChanged("VeCashCardPrefixEntry");
            }
        }

        /// <summary>
        /// The case-sensitivity string is text as well. Nothing here compares prefixes or applies
        /// any casing rule, so changing it alters no matching behaviour inside this class.
        /// </summary>
        public string VeCashCardPrefixCaseSensitiveText
        {
            get => veCashCardPrefixCaseSensitiveText;
            set
            {
                veCashCardPrefixCaseSensitiveText = value;
                OnPropertyChanged("VeCashCardPrefixCaseSensitiveText");
            }
        }

        public string VeCashCardApiTokenInfoText
        {
            get => veCashCardApiTokenInfoText;
            set
            {
                veCashCardApiTokenInfoText = value;
                OnPropertyChanged("VeCashCardApiTokenInfoText");
            }
        }

        public string VeCashCardURLInfoText
        {
            get => veCashCardURLInfoText;
            set
            {
                veCashCardURLInfoText = value;
                OnPropertyChanged("VeCashCardURLInfoText");
            }
        }

        public string VeCashCardPrefixInfoText
        {
            get => veCashCardPrefixInfoText;
            set
            {
                veCashCardPrefixInfoText = value;
                OnPropertyChanged("VeCashCardPrefixInfoText");
            }
        }

        public string VeCashCardPrefixCaseSensitiveInfoText
        {
            get => veCashCardPrefixCaseSensitiveInfoText;
            set
            {
                veCashCardPrefixCaseSensitiveInfoText = value;
                OnPropertyChanged("VeCashCardPrefixCaseSensitiveInfoText");
            }
        }

        /// <summary>
        /// This holds message text, not a status flag. Setting it to an empty string still raises
        /// PropertyChanged, and any decision about showing the warning rests with whoever reads it.
        /// </summary>
        public string WarningPortUnplugged
        {
            get => warningPortUnplugged;
            set
            {
                warningPortUnplugged = value;
                OnPropertyChanged("WarningPortUnplugged");
            }
        }

        /// <summary>
        /// The last four info strings follow the same pattern. Each raises exactly one
        /// PropertyChanged per assignment, naming only itself, whether or not the new text equals
        /// the old.
        /// </summary>
        public string OperaTransactionCodeInfoText
        {
            get => operaTransactionCodeInfoText;
            set
            {
                operaTransactionCodeInfoText = value;
                OnPropertyChanged("OperaTransactionCodeInfoText");
            }
        }

        public string OperaCashierIDInfoText
        {
            get => operaCashierIDInfoText;
            set
            {
                operaCashierIDInfoText = value;
                OnPropertyChanged("OperaCashierIDInfoText");
            }
        }

        public string OperaPasswordInfoText
        {
            get => operaPasswordInfoText;
            set
            {
                operaPasswordInfoText = value;
                OnPropertyChanged("OperaPasswordInfoText");
            }
        }

        public string OperaUserNameInfoText
        {
            get => operaUserNameInfoText;
            set
            {
                operaUserNameInfoText = value;
                OnPropertyChanged("OperaUserNameInfoText");
            }
        }
    }
}
