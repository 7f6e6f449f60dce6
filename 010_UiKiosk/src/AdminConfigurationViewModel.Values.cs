/*
 * Holds the kiosk admin configuration settings as bindable properties on
 * AdminConfigurationViewModel, each reading and writing its own backing field and raising
 * PropertyChanged through ObservableObject's OnPropertyChanged. Most setters compare the new value
 * with the stored one and do nothing when they are equal, while the Opera and sensor board info or
 * text properties notify on every assignment. Device and terminal selectors also call
 * UpdateVisibility after notifying, and CreditHandlerClient calls UpdateMSR before that.
 * TerminalApi, UsConnectApiType and the two Elbenex API selectors have no fields of their own.
 * They derive their value from an endpoint URI property and write back through that property's
 * setter, and the Elbenex ones also write a token, so the URI and token notifications fire as
 * well.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Service.Configuration;
using Service.Configuration.Enums;
using System.Configuration;

namespace Ui.Kiosk
{
	public partial class AdminConfigurationViewModel : ObservableObject
	{
		/// <summary>
		/// Unlike most setters below, this one has no equality check, so assigning the same text
		/// again still raises PropertyChanged. The four Opera info text properties that follow
		/// behave the same way.
		/// </summary>
		public string OperaURLInfoText
		{
			get
			{
				return operaURLInfoText;
			}
			set
			{
				operaURLInfoText = value;
				// The field is written before the notification, so a binding that re-reads
				// OperaURLInfoText in response gets the new text.
				OnPropertyChanged(nameof(OperaURLInfoText));
			}
		}
		public string OperaClientSecretInfoText
		{
			get
			{
				return operaClientSecretInfoText;
			}
			set
			{
				operaClientSecretInfoText = value;
				OnPropertyChanged(nameof(OperaClientSecretInfoText));
			}
		}
		public string OperaClientIDInfoText
		{
			get
			{
				return operaClientIDInfoText;
			}
			set
			{
				operaClientIDInfoText = value;
				OnPropertyChanged(nameof(OperaClientIDInfoText));
			}
		}
		public string OperaHotelIDInfoText
		{
			get
			{
				return operaHotelIDInfoText;
			}
			set
			{
				operaHotelIDInfoText = value;
				OnPropertyChanged(nameof(OperaHotelIDInfoText));
			}
		}
		public string OperaApiInfoText
		{
			get
			{
				return operaApiInfoText;
			}
			set
			{
				operaApiInfoText = value;
				OnPropertyChanged(nameof(OperaApiInfoText));
			}
		}
		/// <summary>
		/// Choosing a different scanner type stores it, notifies and then calls UpdateVisibility.
		/// Reassigning the current type does none of these, because of the inequality guard.
		/// </summary>
		public Service.Configuration.Enums.barcodeScannerTypes BarcodeScanner
		{
			get
			{
				return barcodeScanner;
			}
			set
			{
				if (value != barcodeScanner)
				{
					barcodeScanner = value;
					#region code below deals with making certain fields visible or invisable
					OnPropertyChanged(nameof(BarcodeScanner));

                    // UpdateVisibility runs after barcodeScanner is assigned, so anything it reads
                    // from BarcodeScanner already reflects the new selection.
                    UpdateVisibility();
                    #endregion
                }
			}
		}
		/// <summary>
		/// This is a guarded bool setter: going from false to true raises one notification, and
		/// going from true to true raises none.
		/// </summary>
		public bool BarcodeScannerPlaySound
		{
			get
			{
				return barcodeScannerPlaySound;
			}
			set
			{
				if (value != barcodeScannerPlaySound)
				{
					barcodeScannerPlaySound = value;
					OnPropertyChanged(nameof(BarcodeScannerPlaySound));
				}
			}
		}
		/// <summary>
		/// The position is held as a bool, so only two states can be represented. Only an actual
		/// flip is stored and notified.
		/// </summary>
		public bool SelectedScannerPosition
		{
			get { return selectedScannerPosition; }
			set
			{
				if (value != selectedScannerPosition)
				{
					selectedScannerPosition = value;
					OnPropertyChanged(nameof(SelectedScannerPosition));
				}
			}
		}

		/// <summary>
		/// This works like the other device-type selectors: when the reader type changes, it is
		/// stored, announced, and then UpdateVisibility is called.
		/// </summary>
		public billValidatorTypes BillValidatorReader
		{
			get
			{
				return billValidatorReader;
			}
			set
			{
				if (value != billValidatorReader)
				{
					billValidatorReader = value;
					OnPropertyChanged(nameof(BillValidatorReader));
					// The call comes after the notification, so the new reader type is already
					// visible through BillValidatorReader when UpdateVisibility runs.
					UpdateVisibility();

				}
			}
		}
		/// <summary>
		/// Changing this flag does not call UpdateVisibility, unlike DefaultLanguage below. Only
		/// bindings on MultiLanguageEnabled are told of the change.
		/// </summary>
		public bool MultiLanguageEnabled
		{
			get
			{
				return multiLanguageEnabled;
			}
			set
			{
				if (value != multiLanguageEnabled)
				{
					multiLanguageEnabled = value;
					OnPropertyChanged(nameof(MultiLanguageEnabled));
				}
			}
		}

		/// <summary>
		/// This is a guarded bool setter, and it is independent of the camera size and snapshot
		/// path settings that follow.
		/// </summary>
		public bool CameraEnabled
		{
			get { return cameraEnabled; }
			set
			{
				if (value != cameraEnabled)
				{
					cameraEnabled = value;
					OnPropertyChanged(nameof(CameraEnabled));
				}
			}
		}

		/// <summary>
		/// Any int is accepted, including zero or a negative value. The setter only checks that the
		/// value differs from the stored one.
		/// </summary>
		public int CameraHeight
		{
			get { return cameraHeight; }
			set
			{
				if (value != cameraHeight)
				{
					cameraHeight = value;
					OnPropertyChanged(nameof(CameraHeight));
				}
			}
		}

		/// <summary>
		/// This works the same as CameraHeight, with no range check. Setting 640 when 640 is
		/// already stored raises nothing.
		/// </summary>
		public int CameraWidth
		{
			get { return cameraWidth; }
			set
			{
				if (value != cameraWidth)
				{
					cameraWidth = value;
					OnPropertyChanged(nameof(CameraWidth));
				}
			}
		}

		/// <summary>
		/// String != compares contents ordinally, so an equal string from another source raises no
		/// notification. Assigning null when a path is stored does count as a change.
		/// </summary>
		public string CameraSnapshotPath
		{
			get { return cameraSnapshotPath; }
			set
			{
				if (value != cameraSnapshotPath)
				{
					cameraSnapshotPath = value;
					OnPropertyChanged(nameof(CameraSnapshotPath));
				}
			}
		}


		/// <summary>
		/// A change of terminal type is stored and notified, and then UpdateVisibility runs.
		/// </summary>
		public castlesTerminalTypes CastlesTerminal
		{
			get
			{
				return castlesTerminal;
			}
			set
			{
				if (value != castlesTerminal)
				{
					castlesTerminal = value;
					OnPropertyChanged(nameof(CastlesTerminal));
					UpdateVisibility();
				}
			}
		}

		/// <summary>
		/// This is the language setting that calls UpdateVisibility. MultiLanguageEnabled, by
		/// contrast, notifies only itself.
		/// </summary>
		public defaultLanguages DefaultLanguage
		{
			get { return defaultLanguage; }
			set
			{
				if (value != defaultLanguage)
				{
					defaultLanguage = value;
					OnPropertyChanged(nameof(DefaultLanguage));
					UpdateVisibility();
				}
			}
		}

		/// <summary>
		/// The property is backed by the field saseSensitive, whose name differs from the property
		/// name. A search for the property's own name will not find that field.
		/// </summary>
		public bool CaseSensitive
		{
			get
			{
				return saseSensitive;
			}
			set
			{
				if (value != saseSensitive)
				{
					saseSensitive = value;
					OnPropertyChanged(nameof(CaseSensitive));
				}
			}
		}
		/// <summary>
		/// This is independent of SuccessAudioAlert: each flag has its own field, and neither
		/// setter touches the other.
		/// </summary>
		public bool CancelationAudioAlert
		{
			get
			{
				return cancelationAudioAlert;
			}
			set
			{
				if (value != cancelationAudioAlert)
				{
					cancelationAudioAlert = value;
					OnPropertyChanged(nameof(CancelationAudioAlert));
				}
			}
		}
		/// <summary>
		/// The reload amounts are kept as one string. This setter does no parsing or validation,
		/// and only a changed string is stored and notified.
		/// </summary>
		public string CreditHandlerCCReloadAmounts
		{
			get
			{
				return creditHandlerCCReloadAmounts;
			}
			set
			{
				if (value != creditHandlerCCReloadAmounts)
				{
					creditHandlerCCReloadAmounts = value;
					OnPropertyChanged(nameof(CreditHandlerCCReloadAmounts));
				}
			}
		}
		/// <summary>
		/// This is the only setter here that calls UpdateMSR. It calls UpdateMSR after notifying
		/// and before UpdateVisibility.
		/// </summary>
		public creditHandlerClientTypes CreditHandlerClient
		{
			get
			{
				return creditHandlerClient;
			}
			set
			{
				if (value != creditHandlerClient)
				{
					creditHandlerClient = value;
					OnPropertyChanged(nameof(CreditHandlerClient));
					// UpdateMSR runs first, so whatever state it sets is in place by the time
					// UpdateVisibility runs. Swapping the two calls would change that order.
					UpdateMSR();
					UpdateVisibility();
				}
			}
		}
		/// <summary>
		/// The value is a plain int with no range check. Zero or a negative number is stored as
		/// given if it differs from the current value.
		/// </summary>
		public int CreditHandlerMaxLifetime
		{
			get
			{
				return creditHandlerMaxLifetime;
			}
			set
			{
				if (value != creditHandlerMaxLifetime)
				{
					creditHandlerMaxLifetime = value;
					OnPropertyChanged(nameof(CreditHandlerMaxLifetime));
				}
			}
		}
		/// <summary>
		/// The value is stored and notified only when it changes. Nothing in this class ties it to
		/// CreditHandlerRetryIntervalSeconds.
		/// </summary>
		public int CreditHandlerMaxNumberOfAttempts
		{
			get
			{
				return creditHandlerMaxNumberOfAttempts;
			}
			set
			{
				if (value != creditHandlerMaxNumberOfAttempts)
				{
					creditHandlerMaxNumberOfAttempts = value;
					OnPropertyChanged(nameof(CreditHandlerMaxNumberOfAttempts));
				}
			}
		}
		/// <summary>
		/// This is independent of CreditHandlerOfflineSales, and neither setter changes the other
		/// flag.
		/// </summary>
		public bool CreditHandlerOfflineCreditCardSales
		{
			get
			{
				return creditHandlerOfflineCreditCardSales;
			}
			set
			{
				if (value != creditHandlerOfflineCreditCardSales)
				{
					creditHandlerOfflineCreditCardSales = value;
					OnPropertyChanged(nameof(CreditHandlerOfflineCreditCardSales));
				}
			}
		}
		public bool SuccessAudioAlert
		{
			get
			{
				return successAudioAlert;
			}
			set
			{
				if (value != successAudioAlert)
				{
					successAudioAlert = value;
					OnPropertyChanged(nameof(SuccessAudioAlert));
				}
			}
		}
		/// <summary>
		/// This is a separate flag from CreditHandlerOfflineCreditCardSales, and it is not linked
		/// to CreditHandlerOfflineSalesDefaultBalance here.
		/// </summary>
		public bool CreditHandlerOfflineSales
		{
			get
			{
				return creditHandlerOfflineSales;
			}
			set
			{
				if (value != creditHandlerOfflineSales)
				{
					creditHandlerOfflineSales = value;
					OnPropertyChanged(nameof(CreditHandlerOfflineSales));
				}
			}
		}
		/// <summary>
		/// decimal != compares numeric value, so changing 10.0 to 10.00 counts as equal. The new
		/// scale is then neither stored nor notified.
		/// </summary>
		public decimal CreditHandlerOfflineSalesDefaultBalance
		{
			get
			{
				return creditHandlerOfflineSalesDefaultBalance;
			}
			set
			{
				if (value != creditHandlerOfflineSalesDefaultBalance)
				{
					creditHandlerOfflineSalesDefaultBalance = value;
					OnPropertyChanged(nameof(CreditHandlerOfflineSalesDefaultBalance));
				}
			}
		}
		/// <summary>
		/// The value is a plain guarded int, and seconds is the unit only by name; no conversion
		/// happens here.
		/// </summary>
		public int CreditHandlerRetryIntervalSeconds
		{
			get
			{
				return creditHandlerRetryIntervalSeconds;
			}
			set
			{
				if (value != creditHandlerRetryIntervalSeconds)
				{
					creditHandlerRetryIntervalSeconds = value;
					OnPropertyChanged(nameof(CreditHandlerRetryIntervalSeconds));
				}
			}
		}

		/// <summary>
		/// Any int is accepted as the threshold, with no bounds check. Only a different number
		/// raises a notification.
		/// </summary>
		public int DP4500ComparisonThreshold
		{
			get
			{
				return dp4500ComparisonThreshold;
			}
			set
			{
				if (value != dp4500ComparisonThreshold)
				{
					dp4500ComparisonThreshold = value;
					OnPropertyChanged(nameof(DP4500ComparisonThreshold));
				}
			}
		}
		/// <summary>
		/// A new fingerprint scanner type is stored, notified, and then UpdateVisibility runs, in
		/// the same order as the other device selectors.
		/// </summary>
		public fingerprintScannerTypes FingerprintScanner
		{
			get
			{
				return fingerprintScanner;
			}
			set
			{
				if (value != fingerprintScanner)
				{
					fingerprintScanner = value;
					OnPropertyChanged(nameof(FingerprintScanner));
					UpdateVisibility();
				}
			}
		}
		/// <summary>
		/// The port is kept as free text, and changing it does not call UpdateVisibility, unlike
		/// BillValidatorReader.
		/// </summary>
		public string BillValidatorPort
		{
			get
			{
				return billValidatorPort;
			}
			set
			{
				if (value != billValidatorPort)
				{
					billValidatorPort = value;
					OnPropertyChanged(nameof(BillValidatorPort));
				}
			}
		}
		/// <summary>
		/// This setter has no equality guard, so every assignment notifies. SensorBoardPortInfoText
		/// behaves the same way.
		/// </summary>
		public string SensorBoardPortText
		{
			get { return _sensorBoardPortText; }
			set
			{
				_sensorBoardPortText = value;
				OnPropertyChanged(nameof(SensorBoardPortText));
			}
		}
		/// <summary>
		/// This is backed by _sensorBoardPortInfoText. It is separate from SensorBoardPort, which
		/// holds the port value itself.
		/// </summary>
		public string SensorBoardPortInfoText
		{
			get { return _sensorBoardPortInfoText; }
			set
			{
				_sensorBoardPortInfoText = value;
				OnPropertyChanged(nameof(SensorBoardPortInfoText));
			}
		}
		/// <summary>
		/// The port value is guarded and does not trigger UpdateVisibility. Only the SensorBoard
		/// selector does that.
		/// </summary>
		public string SensorBoardPort
		{
			get
			{
				return sensorBoardPort;
			}
			set
			{
				if (value != sensorBoardPort)
				{
					sensorBoardPort = value;
					OnPropertyChanged(nameof(SensorBoardPort));
				}
			}
		}
		/// <summary>
		/// This property has no field of its own. The getter derives the API type from
		/// CreditHandlerHeartlandUri, and the setter writes that URI.
		/// </summary>
		public heartlandApiTypes TerminalApi
		{
			get
			{
				// Only an exact, case-sensitive match with HEARTLAND_TESTING_URI reads as Testing.
				// The production URI, a null URI or any other address reads as Production.
				if (CreditHandlerHeartlandUri == HEARTLAND_TESTING_URI)
					return heartlandApiTypes.Testing;
				return heartlandApiTypes.Production;
			}
			set
			{
				// Testing and Production go through the CreditHandlerHeartlandUri setter, which
				// notifies only if the URI actually changes. Any other enum value leaves the URI
				// as it is.
				if (value == heartlandApiTypes.Testing)
					CreditHandlerHeartlandUri = HEARTLAND_TESTING_URI;
				else if (value == heartlandApiTypes.Production)
					CreditHandlerHeartlandUri = HEARTLAND_PRODUCTION_URI;
				// This is raised on every assignment, even when the URI did not change. A direct
				// edit of CreditHandlerHeartlandUri raises only CreditHandlerHeartlandUri.
				OnPropertyChanged(nameof(TerminalApi));
			}
		}
		/// <summary>
		/// This is the backing value for TerminalApi. Any string can be stored here, and one that
		/// matches neither Heartland constant reads back through TerminalApi as Production.
		/// </summary>
		public string CreditHandlerHeartlandUri
		{
			get
			{
				return creditHandlerHeartlandUri;
			}
			set
			{
				if (value != creditHandlerHeartlandUri)
				{
					creditHandlerHeartlandUri = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandUri));
				}
			}
		}
		/// <summary>
		/// The Heartland credential properties from here through
		/// CreditHandlerHeartlandUsConnectToken are independent guarded string setters. None of
		/// them calls UpdateVisibility or touches either Heartland URI.
		/// </summary>
		public string CreditHandlerHeartlandSiteId
		{
			get
			{
				return creditHandlerHeartlandSiteId;
			}
			set
			{
				if (value != creditHandlerHeartlandSiteId)
				{
					creditHandlerHeartlandSiteId = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandSiteId));
				}
			}
		}
		public string CreditHandlerHeartlandUsername
		{
			get
			{
				return creditHandlerHeartlandUsername;
			}
			set
			{
				if (value != creditHandlerHeartlandUsername)
				{
					creditHandlerHeartlandUsername = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandUsername));
				}
			}
		}
		public string CreditHandlerHeartlandDeveloperId
		{
			get
			{
				return creditHandlerHeartlandDeveloperId;
			}
			set
			{
				if (value != creditHandlerHeartlandDeveloperId)
				{
					creditHandlerHeartlandDeveloperId = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandDeveloperId));
				}
			}
		}
		/// <summary>
		/// The encryption version is kept as text rather than an enum, and nothing here checks that
		/// it names a known type.
		/// </summary>
		public string CreditHandlerHeartlandEncryptionVersionType
		{
			get
			{
				return creditHandlerHeartlandEncryptionVersionType;
			}
			set
			{
				if (value != creditHandlerHeartlandEncryptionVersionType)
				{
					creditHandlerHeartlandEncryptionVersionType = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandEncryptionVersionType));
				}
			}
		}
		public string CreditHandlerHeartlandLicenseId
		{
			get
			{
				return creditHandlerHeartlandLicenseId;
			}
			set
			{
				if (value != creditHandlerHeartlandLicenseId)
				{
					creditHandlerHeartlandLicenseId = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandLicenseId));
				}
			}
		}
		public string CreditHandlerHeartlandDeviceId
		{
			get
			{
				return creditHandlerHeartlandDeviceId;
			}
			set
			{
				if (value != creditHandlerHeartlandDeviceId)
				{
					creditHandlerHeartlandDeviceId = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandDeviceId));
				}
			}
		}
		/// <summary>
		/// Re-entering the same password raises no notification, and the getter returns the stored
		/// string unchanged.
		/// </summary>
		public string CreditHandlerHeartlandPassword
		{
			get
			{
				return creditHandlerHeartlandPassword;
			}
			set
			{
				if (value != creditHandlerHeartlandPassword)
				{
					creditHandlerHeartlandPassword = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandPassword));
				}
			}
		}
		public string CreditHandlerHeartlandVersionNbr
		{
			get
			{
				return creditHandlerHeartlandVersionNbr;
			}
			set
			{
				if (value != creditHandlerHeartlandVersionNbr)
				{
					creditHandlerHeartlandVersionNbr = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandVersionNbr));
				}
			}
		}
		/// <summary>
		/// UsConnectApiType does not write this token, so changing the USConnect endpoint leaves it
		/// as it was.
		/// </summary>
		public string CreditHandlerHeartlandUsConnectToken
		{
			get
			{
				return creditHandlerHeartlandUsConnectToken;
			}
			set
			{
				if (value != creditHandlerHeartlandUsConnectToken)
				{
					creditHandlerHeartlandUsConnectToken = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandUsConnectToken));
				}
			}
		}
		/// <summary>
		/// Like MagneticStripeReader, a printer change only stores and notifies; it does not call
		/// UpdateVisibility.
		/// </summary>
		public printerTypes PrinterType
		{
			get
			{
				return printerType;
			}
			set
			{
				if (value != printerType)
				{
					printerType = value;
					OnPropertyChanged(nameof(PrinterType));
				}
			}
		}
		/// <summary>
		/// This property has no field of its own. It maps CreditHandlerHeartlandUsConnectUri to one
		/// of four API types and back.
		/// </summary>
		public usConnectApiTypes UsConnectApiType
		{
			get
			{
				// Production is the fallback: a null or unrecognised URI matches no case and keeps
				// this initial value. For example, an address equal to USCONNECT_CA_TESTING_URI
				// gives CA_Testing, while an unlisted address gives Production.
				var apiType = usConnectApiTypes.Production;
				// The case labels must be compile-time constant strings, and matching is exact and
				// case-sensitive.
				switch (CreditHandlerHeartlandUsConnectUri)
				{
					case USCONNECT_CA_PRODUCTION_URI:
						apiType = usConnectApiTypes.CA_Production;
						break;
					case USCONNECT_CA_TESTING_URI:
						apiType = usConnectApiTypes.CA_Testing;
						break;
					case USCONNECT_PRODUCTION_URI:
						apiType = usConnectApiTypes.Production;
						break;
					case USCONNECT_TESTING_URI:
						apiType = usConnectApiTypes.Testing;
						break;
				}
				return apiType;
			}
			set
			{
				// Each of the four enum values maps to one URI constant. A value outside these
				// cases writes nothing, but the notification below still fires.
				switch (value)
				{
					case usConnectApiTypes.CA_Production:
						CreditHandlerHeartlandUsConnectUri = USCONNECT_CA_PRODUCTION_URI;
						break;
					case usConnectApiTypes.CA_Testing:
						CreditHandlerHeartlandUsConnectUri = USCONNECT_CA_TESTING_URI;
						break;
					case usConnectApiTypes.Production:
						CreditHandlerHeartlandUsConnectUri = USCONNECT_PRODUCTION_URI;
						break;
					case usConnectApiTypes.Testing:
						CreditHandlerHeartlandUsConnectUri = USCONNECT_TESTING_URI;
						break;
				}
				// This is raised on every assignment. CreditHandlerHeartlandUsConnectUri raises
				// its own notification only when the URI changes.
				OnPropertyChanged(nameof(UsConnectApiType));
			}
		}
		/// <summary>
		/// This is the backing value for UsConnectApiType. A manual edit to an address outside the
		/// four constants reads back as Production.
		/// </summary>
		public string CreditHandlerHeartlandUsConnectUri
		{
			get
			{
				return creditHandlerHeartlandUsConnectUri;
			}
			set
			{
				if (value != creditHandlerHeartlandUsConnectUri)
				{
					creditHandlerHeartlandUsConnectUri = value;
					OnPropertyChanged(nameof(CreditHandlerHeartlandUsConnectUri));
				}
			}
		}
		/// <summary>
		/// Neither Elbenex API selector writes this name, so it changes only through this setter.
		/// </summary>
		public string CreditHandlerELBENEXStoredValueName
		{
			get
			{
				return creditHandlerELBENEXStoredValueName;
			}
			set
			{
				if (value != creditHandlerELBENEXStoredValueName)
				{
					creditHandlerELBENEXStoredValueName = value;
					OnPropertyChanged(nameof(CreditHandlerELBENEXStoredValueName));
				}
			}
		}

		/// <summary>
		/// ElbenexCardswipeApiType writes this URI. A manual edit to an address other than the two
		/// Elbenex constants reads back there as Production.
		/// </summary>
		public string CreditHandlerELBENEXCardswipeUri
		{
			get
			{
				return creditHandlerELBENEXCardswipeUri;
			}
			set
			{
				if (value != creditHandlerELBENEXCardswipeUri)
				{
					creditHandlerELBENEXCardswipeUri = value;
					OnPropertyChanged(nameof(CreditHandlerELBENEXCardswipeUri));
				}
			}
		}

		/// <summary>
		/// The cardswipe and ecommerce selectors share ELBENEX_PRODUCTION_URI, ELBENEX_SANDBOX_URI and
		/// ELBENEX_SANDBOX_TOKEN. Each one writes only its own address and token.
		/// </summary>
		public elbenexApiTypes ElbenexCardswipeApiType
		{
			get
			{
				var apiType = elbenexApiTypes.Production;
				// A null or unrecognised address falls through the switch and keeps Production.
				// The Production case gives the same result as that default.
				switch (CreditHandlerELBENEXCardswipeUri)
				{
					case ELBENEX_PRODUCTION_URI:
						apiType = elbenexApiTypes.Production;
						break;
					case ELBENEX_SANDBOX_URI:
						apiType = elbenexApiTypes.Sandbox;
						break;
				}
				return apiType;
			}
			set
			{
				// The URI is written before the token. Each inner setter notifies separately, and
				// only when its own value differs.
				switch (value)
				{
					case elbenexApiTypes.Production:
						CreditHandlerELBENEXCardswipeUri = ELBENEX_PRODUCTION_URI;
						// Selecting Production clears the token to an empty string, so a token
						// entered by hand is discarded whenever Production is chosen.
						CreditHandlerElbenexCardswipeToken = string.Empty;
						break;
					case elbenexApiTypes.Sandbox:
						CreditHandlerELBENEXCardswipeUri = ELBENEX_SANDBOX_URI;
						// Selecting Sandbox overwrites whatever token was there with
						// ELBENEX_SANDBOX_TOKEN.
						CreditHandlerElbenexCardswipeToken = ELBENEX_SANDBOX_TOKEN;
						break;
				}
				// This is always raised, even when neither the URI nor the token changed.
				OnPropertyChanged(nameof(ElbenexCardswipeApiType));
			}
		}

		/// <summary>
		/// ElbenexCardswipeApiType does not touch the cardswipe username, password or serial
		/// number; it writes only the URI and the token.
		/// </summary>
		public string CreditHandlerElbenexCardswipeUsername
		{
			get
			{
				return creditHandlerElbenexCardswipeUsername;
			}
			set
			{
				if (value != creditHandlerElbenexCardswipeUsername)
				{
					creditHandlerElbenexCardswipeUsername = value;
					OnPropertyChanged(nameof(CreditHandlerElbenexCardswipeUsername));
				}
			}
		}
		public string CreditHandlerElbenexCardswipePassword
		{
			get
			{
				return creditHandlerElbenexCardswipePassword;
			}
			set
			{
				if (value != creditHandlerElbenexCardswipePassword)
				{
					creditHandlerElbenexCardswipePassword = value;
					OnPropertyChanged(nameof(CreditHandlerElbenexCardswipePassword));
				}
			}
		}
		public string CreditHandlerElbenexCardswipeSerialNumber
		{
			get
			{
				return creditHandlerElbenexCardswipeSerialNumber;
			}
			set
			{
				if (value != creditHandlerElbenexCardswipeSerialNumber)
				{
					creditHandlerElbenexCardswipeSerialNumber = value;
					OnPropertyChanged(nameof(CreditHandlerElbenexCardswipeSerialNumber));
				}
			}
		}
		/// <summary>
		/// ElbenexCardswipeApiType also writes this token: empty for Production, and
		/// ELBENEX_SANDBOX_TOKEN for Sandbox. A manual edit here lasts until the selector is set
		/// again.
		/// </summary>
		public string CreditHandlerElbenexCardswipeToken
		{
			get
			{
				return creditHandlerElbenexCardswipeToken;
			}
			set
			{
				if (value != creditHandlerElbenexCardswipeToken)
				{
					creditHandlerElbenexCardswipeToken = value;
					OnPropertyChanged(nameof(CreditHandlerElbenexCardswipeToken));
				}
			}
		}
		/// <summary>
		/// This is stored separately from CreditHandlerELBENEXCardswipeUri, so the ecommerce and
		/// cardswipe channels can point at different Elbenex environments.
		/// </summary>
		public string CreditHandlerELBENEXEcommerceUri
		{
			get
			{
				return creditHandlerELBENEXEcommerceUri;
			}
			set
			{
				if (value != creditHandlerELBENEXEcommerceUri)
				{
					creditHandlerELBENEXEcommerceUri = value;
					OnPropertyChanged(nameof(CreditHandlerELBENEXEcommerceUri));
				}
			}
		}

		public elbenexApiTypes ElbenexEcommerceApiType
		{
			get
			{
				// Any address other than the sandbox constant reads as Production. This mirrors
				// ElbenexCardswipeApiType but reads CreditHandlerELBENEXEcommerceUri.
				var apiType = elbenexApiTypes.Production;
				switch (CreditHandlerELBENEXEcommerceUri)
				{
					case ELBENEX_PRODUCTION_URI:
						apiType = elbenexApiTypes.Production;
						break;
					case ELBENEX_SANDBOX_URI:
						apiType = elbenexApiTypes.Sandbox;
						break;
				}
				return apiType;
			}
			set
			{
				// The order matches the cardswipe selector: the URI first, then the token.
				// Production clears CreditHandlerElbenexEcommerceToken, and Sandbox loads
				// ELBENEX_SANDBOX_TOKEN into it.
				switch (value)
				{
					case elbenexApiTypes.Production:
						CreditHandlerELBENEXEcommerceUri = ELBENEX_PRODUCTION_URI;
						CreditHandlerElbenexEcommerceToken = string.Empty;
						break;
					case elbenexApiTypes.Sandbox:
						CreditHandlerELBENEXEcommerceUri = ELBENEX_SANDBOX_URI;
						CreditHandlerElbenexEcommerceToken = ELBENEX_SANDBOX_TOKEN;
						break;
				}
				// This is raised on every assignment, whether or not the URI or token actually
				// changed.
				OnPropertyChanged(nameof(ElbenexEcommerceApiType));
			}
		}

		/// <summary>
		/// ElbenexEcommerceApiType does not write the ecommerce password, username or serial
		/// number; they change only through their own setters.
		/// </summary>
		public string CreditHandlerElbenexEcommercePassword
		{
			get
			{
				return creditHandlerElbenexEcommercePassword;
			}
			set
			{
				if (value != creditHandlerElbenexEcommercePassword)
				{
					creditHandlerElbenexEcommercePassword = value;
					OnPropertyChanged(nameof(CreditHandlerElbenexEcommercePassword));
				}
			}
		}
		public string CreditHandlerElbenexEcommerceUsername
		{
			get
			{
				return creditHandlerElbenexEcommerceUsername;
			}
			set
			{
				if (value != creditHandlerElbenexEcommerceUsername)
				{
					creditHandlerElbenexEcommerceUsername = value;
					OnPropertyChanged(nameof(CreditHandlerElbenexEcommerceUsername));
				}
			}
		}
		public string CreditHandlerElbenexEcommerceSerialNumber
		{
			get
			{
				return creditHandlerElbenexEcommerceSerialNumber;
			}
			set
			{
				if (value != creditHandlerElbenexEcommerceSerialNumber)
				{
					creditHandlerElbenexEcommerceSerialNumber = value;
					OnPropertyChanged(nameof(CreditHandlerElbenexEcommerceSerialNumber));
				}
			}
		}
		/// <summary>
		/// ElbenexEcommerceApiType overwrites this token whenever it is assigned, which replaces
		/// any value typed here.
		/// </summary>
		public string CreditHandlerElbenexEcommerceToken
		{
			get
			{
				return creditHandlerElbenexEcommerceToken;
			}
			set
			{
				if (value != creditHandlerElbenexEcommerceToken)
				{
					creditHandlerElbenexEcommerceToken = value;
					OnPropertyChanged(nameof(CreditHandlerElbenexEcommerceToken));
				}
			}
		}
		/// <summary>
		/// The three Lynk settings are plain guarded ints with no range checks, so zero or negative
		/// values are stored as given.
		/// </summary>
		public int LynkRetryInterval
		{
			get
			{
				return lynkRetryInterval;
			}
			set
			{
				if (value != lynkRetryInterval)
				{
					lynkRetryInterval = value;
					OnPropertyChanged(nameof(LynkRetryInterval));
				}
			}
		}
		public int LynkMaxNumberAttempts
		{
			get
			{
				return lynkMaxNumberAttempts;
			}
			set
			{
				if (value != lynkMaxNumberAttempts)
				{
					lynkMaxNumberAttempts = value;
					OnPropertyChanged(nameof(LynkMaxNumberAttempts));
				}
			}
		}
		public int LynkMaxNumberPiggybackAttempts
		{
			get
			{
				return lynkMaxNumberPiggybackAttempts;
			}
			set
			{
				if (value != lynkMaxNumberPiggybackAttempts)
				{
					lynkMaxNumberPiggybackAttempts = value;
					OnPropertyChanged(nameof(LynkMaxNumberPiggybackAttempts));
				}
			}
		}

		/// <summary>
		/// Setting the reader type directly only stores and notifies; it does not call
		/// UpdateVisibility.
		/// </summary>
		public magneticStripeReaderTypes MagneticStripeReader
		{
			get
			{
				return magneticStripeReader;
			}
			set
			{
				if (value != magneticStripeReader)
				{
					magneticStripeReader = value;
					OnPropertyChanged(nameof(MagneticStripeReader));
				}
			}
		}

		/// <summary>
		/// The key is stored as given, and only a changed string raises a notification.
		/// </summary>
		public string MiddlewareApiKey
		{
			get
			{
				return middlewareApiKey;
			}
			set
			{
				if (value != middlewareApiKey)
				{
					middlewareApiKey = value;
					OnPropertyChanged(nameof(MiddlewareApiKey));
				}
			}
		}
		/// <summary>
		/// The Middleware int settings from here through MiddlewareUpdateConfiguration share one
		/// pattern: they store and notify only when the number changes, with no range or unit check
		/// in this class.
		/// </summary>
		public int MiddlewareSendCollections
		{
			get
			{
				return middlewareSendCollections;
			}
			set
			{
				if (value != middlewareSendCollections)
				{
					middlewareSendCollections = value;
					OnPropertyChanged(nameof(MiddlewareSendCollections));
				}

			}
		}
		public int MiddlewareSendHeartbeat
		{
			get
			{
				return middlewareSendHeartbeat;
			}
			set
			{
				if (value != middlewareSendHeartbeat)
				{
					middlewareSendHeartbeat = value;
					OnPropertyChanged(nameof(MiddlewareSendHeartbeat));
				}

			}
		}
		public int MiddlewareSendMessages
		{
			get
			{
				return middlewareSendMessages;
			}
			set
			{
				if (value != middlewareSendMessages)
				{
					middlewareSendMessages = value;
					OnPropertyChanged(nameof(MiddlewareSendMessages));
				}

			}
		}

		public int MiddlewareSendReloads
		{
			get
			{
				return middlewareSendReloads;
			}
			set
			{
				if (value != middlewareSendReloads)
				{
					middlewareSendReloads = value;
					OnPropertyChanged(nameof(MiddlewareSendReloads));
				}

			}
		}

		public int MiddlewareSendSales
		{
			get
			{
				return middlewareSendSales;
			}
			set
			{
				if (value != middlewareSendSales)
				{
					middlewareSendSales = value;
					OnPropertyChanged(nameof(MiddlewareSendSales));
				}

			}
		}
		public int MiddlewareUpdateLocation
		{
			get
			{
				return middlewareUpdateLocation;
			}
			set
			{
				if (value != middlewareUpdateLocation)
				{
					middlewareUpdateLocation = value;
					OnPropertyChanged(nameof(MiddlewareUpdateLocation));
				}

			}
		}
		public int MiddlewareUpdateProducts
		{
			get
			{
				return middlewareUpdateProducts;
			}
			set
			{
				if (value != middlewareUpdateProducts)
				{
					middlewareUpdateProducts = value;
					OnPropertyChanged(nameof(MiddlewareUpdateProducts));
				}
			}
		}

		public int MiddlewareUpdateAdvertisements
		{
			get
			{
				return middlewareUpdateAdvertisements;
			}
			set
			{
				if (value != middlewareUpdateAdvertisements)
				{
					middlewareUpdateAdvertisements = value;
					OnPropertyChanged(nameof(MiddlewareUpdateAdvertisements));
				}
			}
		}

		public int MiddlewareUpdateConfiguration
		{
			get
			{
				return middlewareUpdateConfiguration;
			}
			set
			{
				if (value != middlewareUpdateConfiguration)
				{
					middlewareUpdateConfiguration = value;
					OnPropertyChanged(nameof(MiddlewareUpdateConfiguration));
				}
			}
		}

		/// <summary>
		/// No URI format check is made here; any string, including null, is accepted if it differs
		/// from the stored one.
		/// </summary>
		public string MiddlewareUri
		{
			get
			{
				return middlewareUri;
			}
			set
			{
				if (value != middlewareUri)
				{
					middlewareUri = value;
					OnPropertyChanged(nameof(MiddlewareUri));
				}
			}
		}

		/// <summary>
		/// This is a guarded string setter, and the same ordinal string comparison applies as for
		/// the other text settings.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (value != name)
				{
					name = value;
					OnPropertyChanged(nameof(Name));
				}
			}
		}
		/// <summary>
		/// A terminal type change is stored, notified and followed by UpdateVisibility.
		/// NayaxTerminalPort does not trigger that call.
		/// </summary>
		public nayaxTerminalTypes NayaxTerminal
		{
			get
			{
				return nayaxTerminal;
			}
			set
			{
				if (value != nayaxTerminal)
				{
					nayaxTerminal = value;
					OnPropertyChanged(nameof(NayaxTerminal));
					UpdateVisibility();
				}
			}
		}
		/// <summary>
		/// The port is kept as text, and this class does not parse or validate it.
		/// </summary>
		public string NayaxTerminalPort
		{
			get
			{
				return nayaxTerminalPort;
			}
			set
			{
				if (value != nayaxTerminalPort)
				{
					nayaxTerminalPort = value;
					OnPropertyChanged(nameof(NayaxTerminalPort));
				}
			}
		}
		/// <summary>
		/// The value is a plain int with no minimum enforced here, and only a different value is
		/// stored.
		/// </summary>
		public int ScreenSaverTimeout
		{
			get
			{
				return screenSaverTimeout;
			}
			set
			{
				if (value != screenSaverTimeout)
				{
					screenSaverTimeout = value;
					OnPropertyChanged(nameof(ScreenSaverTimeout));
				}
			}
		}
		/// <summary>
		/// This flag and DisplayReceiptTimeout are independent, so turning the receipt off does not
		/// reset or change the timeout.
		/// </summary>
		public bool DisplayReceiptOptional
		{
			get { return displayReceiptOptional; }
			set
			{
				if (value != displayReceiptOptional)
				{
					displayReceiptOptional = value;
					OnPropertyChanged(nameof(DisplayReceiptOptional));
				}
			}
		}
		/// <summary>
		/// The timeout is a guarded int. Setting the same number twice raises one notification at
		/// most.
		/// </summary>
		public int DisplayReceiptTimeout
		{
			get { return displayReceiptTimeout; }
			set
			{
				if (value != displayReceiptTimeout)
				{
					displayReceiptTimeout = value;
					OnPropertyChanged(nameof(DisplayReceiptTimeout));
				}
			}
		}
		/// <summary>
		/// A new sensor board type is stored, notified, and then UpdateVisibility runs.
		/// SensorBoardPort and its text properties do not make that call.
		/// </summary>
		public sensorBoardTypes SensorBoard
		{
			get
			{
				return sensorBoard;
			}
			set
			{
				if (value != sensorBoard)
				{
					sensorBoard = value;
					OnPropertyChanged(nameof(SensorBoard));
					UpdateVisibility();
				}
			}
		}
		/// <summary>
		/// This is a guarded int with no range check, and it is separate from ScreenSaverTimeout.
		/// </summary>
		public int SessionTimeout
		{
			get
			{
				return sessionTimeout;
			}
			set
			{
				if (value != sessionTimeout)
				{
					sessionTimeout = value;
					OnPropertyChanged(nameof(SessionTimeout));
				}
			}
		}
		/// <summary>
		/// decimal comparison ignores scale, so changing 50 to 50.00 is treated as no change and
		/// raises nothing.
		/// </summary>
		public decimal ShoppingCartMaxAmount
		{
			get
			{
				return shoppingCartMaxAmount;
			}
			set
			{
				if (value != shoppingCartMaxAmount)
				{
					shoppingCartMaxAmount = value;
					OnPropertyChanged(nameof(ShoppingCartMaxAmount));
				}
			}
		}

		/// <summary>
		/// This is a guarded int, and nothing here checks it against ShoppingCartMaxAmount.
		/// </summary>
		public int ShoppingCartMaxQuantity
		{
			get
			{
				return shoppingCartMaxQuantity;
			}
			set
			{
				if (value != shoppingCartMaxQuantity)
				{
					shoppingCartMaxQuantity = value;
					OnPropertyChanged(nameof(ShoppingCartMaxQuantity));
				}
			}
		}
		/// <summary>
		/// Any int is accepted as the log interval, and only a changed value notifies.
		/// </summary>
		public int TemperatureLogInterval
		{
			get
			{
				return temperatureLogInterval;
			}
			set
			{
				if (value != temperatureLogInterval)
				{
					temperatureLogInterval = value;
					OnPropertyChanged(nameof(TemperatureLogInterval));
				}
			}
		}

		/// <summary>
		/// The port is kept as text, so any entry is stored as is. No conversion to a number
		/// happens in this setter.
		/// </summary>
		public string UdpMessagePortEntry
		{
			get
			{
				return udpMessagePortEntry;
			}
			set
			{
				if (value != udpMessagePortEntry)
				{
					udpMessagePortEntry = value;
					OnPropertyChanged(nameof(UdpMessagePortEntry));
				}
			}
		}
		/// <summary>
		/// The subnet address is held as a string, and no address format check is made here.
		/// </summary>
		public string UdpMessageSubnetAddress
		{
			get
			{
				return udpMessageSubnetAddress;
			}
			set
			{
				if (value != udpMessageSubnetAddress)
				{
					udpMessageSubnetAddress = value;
					OnPropertyChanged(nameof(UdpMessageSubnetAddress));
				}
			}
		}

		/// <summary>
		/// Monitor 1 and monitor 2 each have Areas, Max, Offset and Shutdown settings, each with
		/// its own field. No setter here copies a value between the two monitors or checks one
		/// setting against another, for example Max against Shutdown.
		/// </summary>
		public string TemperatureMonitor1_Areas
		{
			get
			{
				return temperatureMonitor1_Areas;
			}
			set
			{
				if (value != temperatureMonitor1_Areas)
				{
					temperatureMonitor1_Areas = value;
					OnPropertyChanged(nameof(TemperatureMonitor1_Areas));
				}
			}
		}
		/// <summary>
		/// Max is a decimal while Offset and Shutdown are ints, so only Max keeps fractional
		/// values. Changing 40.0 to 40.00 counts as equal.
		/// </summary>
		public decimal TemperatureMonitor1_Max
		{
			get
			{
				return temperatureMonitor1_Max;
			}
			set
			{
				if (value != temperatureMonitor1_Max)
				{
					temperatureMonitor1_Max = value;
					OnPropertyChanged(nameof(TemperatureMonitor1_Max));
				}
			}
		}
		public int TemperatureMonitor1_Offset
		{
			get
			{
				return temperatureMonitor1_Offset;
			}
			set
			{
				if (value != temperatureMonitor1_Offset)
				{
					temperatureMonitor1_Offset = value;
					OnPropertyChanged(nameof(TemperatureMonitor1_Offset));
				}
			}
		}
		public int TemperatureMonitor1_Shutdown
		{
			get
			{
				return temperatureMonitor1_Shutdown;
			}
			set
			{
				if (value != temperatureMonitor1_Shutdown)
				{
					temperatureMonitor1_Shutdown = value;
					OnPropertyChanged(nameof(TemperatureMonitor1_Shutdown));
				}
			}
		}
		/// <summary>
		/// This mirrors TemperatureMonitor1_Areas but writes the monitor 2 field. A change here
		/// leaves monitor 1 as it is.
		/// </summary>
		public string TemperatureMonitor2_Areas
		{
			get
			{
				return temperatureMonitor2_Areas;
			}
			set
			{
				if (value != temperatureMonitor2_Areas)
				{
					temperatureMonitor2_Areas = value;
					OnPropertyChanged(nameof(TemperatureMonitor2_Areas));
				}
			}
		}
		public decimal TemperatureMonitor2_Max
		{
			get
			{
				return temperatureMonitor2_Max;
			}
			set
			{
				if (value != temperatureMonitor2_Max)
				{
					temperatureMonitor2_Max = value;
					OnPropertyChanged(nameof(TemperatureMonitor2_Max));
				}
			}
		}
		public int TemperatureMonitor2_Offset
		{
			get
			{
				return temperatureMonitor2_Offset;
			}
			set
			{
				if (value != temperatureMonitor2_Offset)
				{
					temperatureMonitor2_Offset = value;
					OnPropertyChanged(nameof(TemperatureMonitor2_Offset));
				}
			}
		}
		/// <summary>
		/// This is a guarded int like TemperatureMonitor1_Shutdown, and it is stored independently
		/// of TemperatureMonitor2_Max.
		/// </summary>
		public int TemperatureMonitor2_Shutdown
		{
			get
			{
				return temperatureMonitor2_Shutdown;
			}
			set
			{
				if (value != temperatureMonitor2_Shutdown)
				{
					temperatureMonitor2_Shutdown = value;
					OnPropertyChanged(nameof(TemperatureMonitor2_Shutdown));
				}
			}
		}
	}
}
