/*
 * Backs the dialog shown when a receipt email address fails validation. It shows the localized
 * EMAIL_VALIDATION_FAILED text and registers for DialogTimeoutMessage while loaded. On timeout it
 * sends a DialogWindowMessage to return to ReturnType. Unloading unregisters and resets
 * ReturnType.
 */
namespace Ui.Kiosk
{
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;

    using DataModel;

    using Service.Language;

    using System;
    using System.Windows;
    using System.Windows.Input;

    public class ReceiptEmailValidationFailedViewModel : ObservableObject
    {
        /// <summary>
        /// Plain auto-property without change notification; the caller sets it before the dialog is
        /// shown.
        /// </summary>
        public Type ReturnType { get; set; }


        private string email;

        public ICommand ViewLoadedCommand { get; private set; }

        public ICommand ViewUnloadedCommand { get; private set; }

        public string Email
        {
            get
            {
                return this.email;
            }

            set
            {
                this.email = value;
                this.OnPropertyChanged(nameof(this.Email));
            }
        }

        public string EmailFailedText
        {
            get
            {
                return this._emailFailedText;
            }

            set
            {
                this._emailFailedText = value;
                this.OnPropertyChanged(nameof(this.EmailFailedText));
            }
        }

        private string _emailFailedText;
        private ILanguageService languageService;

        public ReceiptEmailValidationFailedViewModel(ILanguageService lngSvc)
        {
            this.languageService = lngSvc;
            this.ViewLoadedCommand = new RelayCommand(this.ViewLoaded);
            this.ViewUnloadedCommand = new RelayCommand(this.ViewUnloaded);
        }

        private void ViewLoaded()
        {
            this.EmailFailedText = this.languageService.GetValue("EMAIL_VALIDATION_FAILED");
            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(
                    this,
                    (r, m) =>
                    {
                        this.DialogueTimedOut(m);
                    });
        }

        private void ViewUnloaded()
        {
            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
            this.ReturnType = null;
        }
        /// <summary>
        /// Sends the return message on the UI dispatcher without unregistering; unregistering
        /// happens only in ViewUnloaded. The message carries ReturnType as it stands, which is null
        /// after an unload.
        /// </summary>
        public void DialogueTimedOut(DialogTimeoutMessage msg)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = this.ReturnType,
                    Notification = "ReturnToAdminMenu",
                });
            });
        }
    }
}
