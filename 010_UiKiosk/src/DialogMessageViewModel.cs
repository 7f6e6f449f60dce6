/*
 * Backs a generic message dialog. Callers resolve the instance from the service container and set
 * DialogMessage, and optionally ReturnType and DialogTimeout, before sending the message that
 * shows the dialog. On load it fills every text property from DialogMessage, or from its own
 * language key when no message was given, and it registers for DialogTimeoutMessage. A timeout
 * sends a "ReturnToAdminMenu" window message aimed at ReturnType. Unloading clears the caller-set
 * values and unregisters, so they must be set again for each showing.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Language;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class DialogMessageViewModel : ObservableObject
    {
        #region Properties
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand ExitButton { get; private set; }

        /// <summary>
        /// This is the control the timeout returns to; DialogueTimedOut sends it as
        /// UserControlType. ViewUnloaded sets it back to null.
        /// </summary>
        public Type ReturnType { get; set; }
        /// <summary>
        /// This value is not used by this class itself. It is forwarded unchanged in the return
        /// message built by DialogueTimedOut.
        /// </summary>
        public DialogTimeoutMessage DialogTimeout { get; set; }

        private string dialogMessage;
        public string DialogMessage
        {
            get => dialogMessage;
            set
            {
                dialogMessage = value;
                OnPropertyChanged(nameof(DialogMessage));
            }
        }

        private string _invalidBarcodeText;
        public string InvalidBarcodeText
        {
            get => _invalidBarcodeText;
            set
            {
                _invalidBarcodeText = value;
                OnPropertyChanged(nameof(InvalidBarcodeText));
            }
        }

        private string _fingerprintScanInvalidText;
        public string FingerprintScanInvalidText
        {
            get => _fingerprintScanInvalidText;
            set
            {
                _fingerprintScanInvalidText = value;
                OnPropertyChanged(nameof(FingerprintScanInvalidText));
            }
        }

        private string _fingerprintRegistrationFailureText;
        public string FingerprintRegistrationFailureText
        {
            get => _fingerprintRegistrationFailureText;
            set
            {
                _fingerprintRegistrationFailureText = value;
                OnPropertyChanged(nameof(FingerprintRegistrationFailureText));
            }
        }

        private string _fingerprintRegisterSuccessText;
        public string FingerprintRegisterSuccessText
        {
            get => _fingerprintRegisterSuccessText;
            set
            {
                _fingerprintRegisterSuccessText = value;
                OnPropertyChanged(nameof(FingerprintRegisterSuccessText));
            }
        }

        private string _fingerprintUnlinkedText;
        public string FingerprintUnlinkedText
        {
            get => _fingerprintUnlinkedText;
            set
            {
                _fingerprintUnlinkedText = value;
                OnPropertyChanged(nameof(FingerprintUnlinkedText));
            }
        }

        private string _noCollectionsPostedText;
        public string NoCollectionsPostedText
        {
            get => _noCollectionsPostedText;
            set
            {
                _noCollectionsPostedText = value;
                OnPropertyChanged(nameof(NoCollectionsPostedText));
            }
        }

        private string _processingText;
        public string ProcessingText
        {
            get => _processingText;
            set
            {
                _processingText = value;
                OnPropertyChanged(nameof(ProcessingText));
            }
        }

        private string _temperatureLockoutErrorText;
        public string TemperatureLockoutErrorText
        {
            get => _temperatureLockoutErrorText;
            set
            {
                _temperatureLockoutErrorText = value;
                OnPropertyChanged(nameof(TemperatureLockoutErrorText));
            }
        }
        #endregion

        private readonly ILanguageService languageService;
        private bool isF4PartOn;

        public DialogMessageViewModel(ILanguageService lngSvc)
        {
            languageService = lngSvc;
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);

            isF4PartOn = true;
        }

        #region Command Methods
        private void ViewLoaded()
        {
            // While the view is loaded, any DialogTimeoutMessage sent on the default messenger
            // triggers the return, whoever sends it.
            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
            {
                DialogueTimedOut(m);
            });

            // Example: with DialogMessage "Card expired", all eight texts become "Card expired".
            // With DialogMessage null or "", each text gets its own key lookup, so
            // InvalidBarcodeText comes from INVALID_BARCODE_MESSAGE and ProcessingText from
            // PROCESSING.
            InvalidBarcodeText = string.IsNullOrEmpty(DialogMessage) ? languageService.GetValue("INVALID_BARCODE_MESSAGE") : DialogMessage;
            FingerprintScanInvalidText = string.IsNullOrEmpty(DialogMessage) ? languageService.GetValue("FINGERPRINT_SCAN_INVALID") : DialogMessage;
            FingerprintRegisterSuccessText = string.IsNullOrEmpty(DialogMessage) ? languageService.GetValue("FINGERPRINT_REGISTER_SUCCESS") : DialogMessage;
            FingerprintUnlinkedText = string.IsNullOrEmpty(DialogMessage) ? languageService.GetValue("FINGERPRINT_UNLINKED_SUCCESS") : DialogMessage;
            FingerprintRegistrationFailureText = string.IsNullOrEmpty(DialogMessage) ? languageService.GetValue("FINGERPRINT_REGISTER_FAILURE") : DialogMessage;
            NoCollectionsPostedText = string.IsNullOrEmpty(DialogMessage) ? languageService.GetValue("NO_COLLECTIONS_POSTED") : DialogMessage;
            ProcessingText = string.IsNullOrEmpty(DialogMessage) ? languageService.GetValue("PROCESSING") : DialogMessage;
            TemperatureLockoutErrorText = string.IsNullOrEmpty(DialogMessage) ? languageService.GetValue("TEMPERATURE_LOCKOUT_ERROR") : DialogMessage;
        }

        /// <summary>
        /// Clears the caller-set values so the next dialog does not reuse an old message, return
        /// target or timeout. Unregisters so timeout messages stop reaching an unloaded dialog.
        /// </summary>
        private void ViewUnloaded()
        {
            ReturnType = null;
            DialogTimeout = null;
            DialogMessage = null;

            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
        }

        /// <summary>
        /// Runs on the UI dispatcher. It unregisters before sending, so a second
        /// DialogTimeoutMessage cannot send a second return. ReturnType and DialogTimeout are read
        /// at send time, not at load.
        /// </summary>
        public void DialogueTimedOut(DialogTimeoutMessage msg)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage
                {
                    UserControlType = ReturnType,
                    DialogTimeout = DialogTimeout,
                    Notification = "ReturnToAdminMenu"
                });
            });
        }
        #endregion
    }
}
