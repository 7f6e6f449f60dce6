/*
 * Backs the generic checkout-failure dialog. When its view loads, it fills the message and both
 * button captions from the language service. Its two button commands answer the dialog host by
 * sending a DialogWindowMessage through WeakReferenceMessenger. OK only sends "OK". Cancel first
 * resets the session's activities and then sends "Cancel", so the button pressed decides whether
 * the session's activities are reset after the failure. The texts are read again on every
 * ViewLoaded, not once in the constructor.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using System;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
   public class CheckoutFailureViewModel : ObservableObject
    {
        private string checkoutFailureMessage;
        private string _cancelText;
        private string _okText;
        private ILanguageService languageService;
        private ISessionService sessionService;

        public ICommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }


        public string CheckoutFailureMessage
        {
            get { return checkoutFailureMessage; }
            set
            {
                checkoutFailureMessage = value;
                OnPropertyChanged(nameof(CheckoutFailureMessage));
            }
        }

        public string CancelText
        {
            get
            {
                return _cancelText;
            }
            set
            {
                _cancelText = value;
                OnPropertyChanged(nameof(CancelText));
            }
        }

        public string OKText
        {
            get { return _okText; }
            set
            {
                _okText = value;
                OnPropertyChanged(nameof(OKText));
            }
        }


        /// <summary>
        /// The relay commands wrap the private handlers so the view can bind its buttons and
        /// load/unload events to them; nothing else is set up here.
        /// </summary>
        public CheckoutFailureViewModel(ISessionService sessionService, ILanguageService lngSvc)
        {
            this.sessionService = sessionService;
            this.languageService = lngSvc;

            OKCommand = new RelayCommand(OK);
            CancelCommand = new RelayCommand(Cancel);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        private void ViewLoaded()
        {
            // Both format arguments are Environment.NewLine, so any {0} and {1} placeholders in
            // the localized CHECKOUT_FAILURE text become line breaks.
            CheckoutFailureMessage = string.Format(languageService.GetValue("CHECKOUT_FAILURE"), Environment.NewLine, Environment.NewLine);
            CancelText = languageService.GetValue("CANCEL");
            OKText = languageService.GetValue("OK");
        }

        private void ViewUnloaded()
        {
        }

        private void OK()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "OK", });
        }

        private void Cancel()
        {
            // The reset happens before the message is sent, so by the time the dialog host handles
            // "Cancel" the session activities have already been reset.
            sessionService.ResetActivities();
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "Cancel", });

        }
    }
}
