/*
 * Gathers four fingerprint scans while its view is loaded. ViewLoaded clears earlier scans and the
 * zip code, subscribes to the scanner and registers for keyboard messages; ViewUnloaded undoes
 * both subscriptions. Each scan is stored and the prompt counter is updated on the UI thread. The
 * fourth scan passes InfoTransaction to the stored-value fingerprint registration activity, copies
 * the scans and zip code into the processing view model, and opens the processing dialog with a
 * 10000 ms timeout. Cancel calls AccountDialogs.BackToAccount.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Collects the fingerprint scans (and for ELBENEX the billing zip code) and hands them to
    /// the fingerprint processing screen, which registers them.
    /// </summary>
    public class FingerprintRegistrationViewModel : ObservableObject
    {
        /// <summary>
        /// The scan count that triggers the hand-off; the prompt counts from 1/4 to 4/4.
        /// </summary>
        private const int RequiredScans = 4;
        private readonly ISessionService sessionService;
        private readonly IDeviceService deviceService;
        private readonly ILanguageService languageService;
        /// <summary>
        /// Cleared on each load, so a reopened screen starts again from the first scan.
        /// </summary>
        private readonly List<FingerprintData> enrollment = new List<FingerprintData>();
        private IFingerprintScanner fingerprintScanner;
        private string zipCode;
        private string scanText;

        public TransactionData InfoTransaction { get; set; }
        public string ZipCode { get => zipCode; set => SetProperty(ref zipCode, value); }
        public string ScanText { get => scanText; set => SetProperty(ref scanText, value); }
        public string CancelText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand CancelCommand { get; }

        public FingerprintRegistrationViewModel(ISessionService sessionService, IDeviceService deviceService, ILanguageService languageService)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.languageService = languageService;
            CancelText = languageService.GetValue("CANCEL");
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            CancelCommand = new RelayCommand(AccountDialogs.BackToAccount);
        }

        private void ViewLoaded()
        {
            enrollment.Clear();
            ZipCode = string.Empty;
            ScanText = $"{languageService.GetValue("SCAN_FINGERPRINT")} (1/{RequiredScans})";
            fingerprintScanner = deviceService.GetDevice<IFingerprintScanner>();
            fingerprintScanner.FingerprintScanned += FingerprintScanner_FingerprintScanned;
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => KeyboardEntry.Apply(this, m));
        }

        private void ViewUnloaded()
        {
            // Pairs with ViewLoaded; without it the scanner would keep calling this object's
            // handler after the screen is gone.
            fingerprintScanner.FingerprintScanned -= FingerprintScanner_FingerprintScanned;
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
        }

        private void FingerprintScanner_FingerprintScanned(object sender, FingerprintData e)
        {
            sessionService.ActivityDetected(this, "FingerprintRegistration - Fingerprint Scanned");
            enrollment.Add(e);
            // The prompt shows the next scan's number: after the first scan Count is 1, so it
            // reads (2/4), and after the third it reads (4/4).
            if (enrollment.Count < RequiredScans)
            {
                // ScanText is bound to the view, so the change is made through Dispatcher.Invoke
                // on the UI thread whatever thread raised the scan event.
                Application.Current.Dispatcher.Invoke(() => ScanText = $"{languageService.GetValue("SCAN_FINGERPRINT")} ({enrollment.Count + 1}/{RequiredScans})");
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                sessionService.GetActivity<IStoredValueFingerprintRegistrationActivity>(true).SetInfoTransaction(InfoTransaction);
                var processing = App.Current.Services.GetService<FingerprintRegistrationProcessingViewModel>();
                // A copy is handed over, so clearing this list on the next load does not empty the
                // processing screen's scans.
                processing.Enrollment = new List<FingerprintData>(enrollment);
                processing.ZipCode = ZipCode;
                processing.Register = true;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(FingerprintRegistrationProcessingControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 10000 }, Notification = "FingerprintRegistration" });
            });
        }
    }
}
