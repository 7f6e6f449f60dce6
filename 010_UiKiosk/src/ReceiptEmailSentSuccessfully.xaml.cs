/*
 * Backs the dialog that confirms a receipt email was sent. ViewLoaded picks the message and
 * registers for DialogTimeoutMessage. When a timeout arrives, the dialog either refreshes
 * stored-value info, if it was opened from UserAccountControl, or unregisters and sends a
 * DialogWindowMessage to return to ReturnType. ViewUnloaded unregisters and resets ReturnType and
 * isAutoMessage, so the caller sets them again each time before showing the dialog.
 */
namespace Ui.Kiosk
{
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;

    using DataModel;

    using Service.CreditHandler;
    using Service.Language;
    using Service.Session;

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    internal class ReceiptEmailSentSuccessfullyViewModel : ObservableObject
    {
        public Type ReturnType
        {
            get
            {
                return this.returnType;
            }

            set
            {
                this.returnType = value;
                this.OnPropertyChanged(nameof(this.ReturnType));
            }
        }

        public string EmailSentText
        {
            get
            {
                return this._emailSentText;
            }

            set
            {
                this._emailSentText = value;
                this.OnPropertyChanged(nameof(this.EmailSentText));
            }
        }

        public ICommand ViewLoadedCommand { get; private set; }

        public ICommand ViewUnloadedCommand { get; private set; }

        private Type returnType;
        private string _emailSentText;
        private ILanguageService languageService;
        private ISessionService sessionService;

        /// <summary>
        /// Set by the caller before loading. When true, transaction must also be set, because
        /// ViewLoaded reads its stored-value email.
        /// </summary>
        public bool isAutoMessage = false;
        public TransactionData transaction;

        public ReceiptEmailSentSuccessfullyViewModel(ILanguageService lngSvc, ISessionService sessionService)
        {
            this.languageService = lngSvc;
            this.sessionService = sessionService;
            this.ViewLoadedCommand = new RelayCommand(this.ViewLoaded);
            this.ViewUnloadedCommand = new RelayCommand(this.ViewUnloaded);
        }

        private void ViewUnloaded()
        {
            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
            this.ReturnType = null;
            isAutoMessage = false;
        }

        private void ViewLoaded()
        {
            if (isAutoMessage)
            {
                // Fills the localized AUTO_RECEIPT template with the email address from the
                // transaction.
                EmailSentText = string.Format(languageService.GetValue("AUTO_RECEIPT"), transaction.StoredValueInfo.Email);
            }
            else
            {
                EmailSentText = languageService.GetValue("EMAIL_SENT_SUCCESSFULLY");
            }

            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(
                    this,
                    (r, m) =>
                    {
                        this.DialogueTimedOut(m);
                    });
        }

        public void DialogueTimedOut(DialogTimeoutMessage msg)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // In this branch the handler stays registered and no return message is sent. The
                // stored-value activity's GetInfo(true) call is the only action taken.
                if (returnType == typeof(UserAccountControl))
                {
                    sessionService.GetActivity<IStoredValueActivity>(true).GetInfo(true);
                }
                else
                {
                WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = this.ReturnType,
                    Notification = "ReturnToAdminMenu",
                });
            }
            });
        }
    }
}
