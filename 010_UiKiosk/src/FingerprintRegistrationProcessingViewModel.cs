/*
 * Shows a processing screen while a stored-value fingerprint registration or unregistration runs.
 * Before the view loads, the caller sets Register and, to register, also Enrollment and ZipCode.
 * ViewLoaded gets the registration activity from the session, subscribes to its success and
 * failure events and to DialogTimeoutMessage, and then starts the operation. Each outcome handler
 * runs on the UI dispatcher and sends a DialogWindowMessage for a result control, and a dialog
 * timeout returns to the account screen. ViewUnloaded removes exactly the subscriptions ViewLoaded
 * made.
 */
using Service.Device;
using Service.Language;
using Service.Session;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Ui.Kiosk
{
    public class FingerprintRegistrationProcessingViewModel : ObservableObject
    {
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        /// <summary>
        /// Enrollment starts empty and is passed as it stands to RegisterFingerprint, together with
        /// ZipCode, only when Register is true.
        /// </summary>
        public List<FingerprintData> Enrollment { get; set; }
        public string ZipCode { get; set; }
        public bool Register { get; set; }

        private string _processingFPText;
        public string ProcessingFPText
        {
            get => _processingFPText;
            set { _processingFPText = value; OnPropertyChanged(nameof(ProcessingFPText)); }
        }

        private readonly ISessionService sessionService;
        /// <summary>
        /// svfr is replaced on every load, and ViewUnloaded detaches from the last one, so every
        /// unload has to follow a load.
        /// </summary>
        private IStoredValueFingerprintRegistrationActivity svfr;
        private readonly ILanguageService languageService;
        private readonly IDeviceService deviceService;

        public FingerprintRegistrationProcessingViewModel(ISessionService sessionService, ILanguageService lngSvc, IDeviceService deviceService)
        {
            this.sessionService = sessionService;
            languageService = lngSvc;
            this.deviceService = deviceService;
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);

            Enrollment = new List<FingerprintData>();
        }

        #region Command Methods
        private void ViewUnloaded()
        {
            svfr.FingerprintRegistrationSuccess -= Svfr_FingerprintRegistrationSuccess;
            svfr.FingerprintRegistrationFailure -= Svfr_FingerprintRegistrationFailure;

            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
        }

        private void ViewLoaded()
        {
            svfr = sessionService.GetActivity<IStoredValueFingerprintRegistrationActivity>(true);
            svfr.FingerprintRegistrationSuccess += Svfr_FingerprintRegistrationSuccess;
            svfr.FingerprintRegistrationFailure += Svfr_FingerprintRegistrationFailure;

            // The handlers are attached before the operation starts below, so a result raised
            // during the register or unregister call still reaches them.
            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
            {
                DialogueTimedOut(m);
            });

            if (Register)
            {
                svfr.RegisterFingerprint(Enrollment, ZipCode);
            }
            else
            {
                svfr.UnregisterFingerprint();
            }

            ProcessingFPText = languageService.GetValue("PROCESSING_REGISTER_FINGERPRINT");

        }

        private void Svfr_FingerprintRegistrationFailure(object sender, string e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var vm = App.Current.Services.GetService<DialogMessageViewModel>();
                vm.ReturnType = typeof(UserAccountControl);
                vm.DialogTimeout = new DialogTimeoutMessage { Timeout = 10000 };
                // The shared dialog view model is given a return target of UserAccountControl, its
                // own timeout of 10000, and the event's text, or the FINGERPRINT_REGISTER_FAILURE
                // lookup when that text is null or empty. The window message carries its own
                // separate timeout of 5000.
                vm.DialogMessage = string.IsNullOrEmpty(e) ? languageService.GetValue("FINGERPRINT_REGISTER_FAILURE") : e;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage
                {
                    UserControlType = typeof(FingerprintRegistrationFailureControl),
                    DialogTimeout = new DialogTimeoutMessage { Timeout = 5000 },
                    Notification = "FingerprintRegFailure"
                });
            });
        }

        private void Svfr_FingerprintRegistrationSuccess(object sender, EventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                if (Register)
                {
                    // The cast requires the sender to be a
                    // StoredValueFingerprintRegistrationActivity; any other sender makes it throw
                    // InvalidCastException. The sender's infoTransaction supplies the Token used
                    // below.
                    var t = ((StoredValueFingerprintRegistrationActivity)sender).infoTransaction;
                    var vm = App.Current.Services.GetService<DialogMessageViewModel>();
                    vm.ReturnType = typeof(UserAccountControl);
                    vm.DialogTimeout = new DialogTimeoutMessage { Timeout = 10000 };

                    var dialogMsg = new DialogWindowMessage
                    {
                        UserControlType = typeof(FingerprintRegistrationSuccessControl),
                        DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 },
                        Notification = "FingerprintRegSuccess"
                    };
                    WeakReferenceMessenger.Default.Send(dialogMsg);
                    // After the success dialog is sent, the new transaction's Token is passed to
                    // the barcode scanner device's ScanBarcode.
                    deviceService.GetDevice<IBarcodeScanner>().ScanBarcode(t.Token);
                }
                else
                { 
                    // For an unregistration, the session's stored-value activity is completed
                    // before the "ExitSVManageAccount" dialog is sent.
                    var stoVal = sessionService.GetActivity<IStoredValueActivity>(true);
                    sessionService.Complete(stoVal);

                    var dialogMsg = new DialogWindowMessage
                    {
                        UserControlType = typeof(FingerprintUnregisterSuccessControl),
                        DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 },
                        Notification = "ExitSVManageAccount"
                    };
                    WeakReferenceMessenger.Default.Send(dialogMsg);
                }
            });
        }

        /// <summary>
        /// Sends the "ManageAccount" message back to UserAccountControl with a timeout of 10000.
        /// DialogMessageViewModel registers for the same message type, so if both views are loaded,
        /// both react to one timeout.
        /// </summary>
        void DialogueTimedOut(DialogTimeoutMessage msg)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var msgType = new DialogWindowMessage
                {
                    UserControlType = typeof(UserAccountControl),
                    DialogTimeout = new DialogTimeoutMessage { Timeout = 10000 },
                    Notification = "ManageAccount"
                };
                WeakReferenceMessenger.Default.Send(msgType);
            });
        }
        #endregion
        
    }
}
