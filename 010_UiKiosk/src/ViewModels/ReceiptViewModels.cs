using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// Receipt by e-mail: a valid address queues the receipt message for Transaction.
    /// </summary>
    public class ReceiptEmailViewModel : ObservableObject
    {
        private readonly IEquipmentRepository equipmentRepository;
        private readonly EmailAddressAttribute emailValidator = new EmailAddressAttribute();
        private string emailEntry;

        public TransactionData Transaction { get; set; }
        public string EmailEntry { get => emailEntry; set => SetProperty(ref emailEntry, value); }
        public string EmailText { get; }
        public string SendText { get; }
        public string CancelText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand SendCommand { get; }
        public ICommand CancelCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseReceipt" }));

        public ReceiptEmailViewModel(IEquipmentRepository equipmentRepository, ILanguageService languageService)
        {
            this.equipmentRepository = equipmentRepository;
            EmailText = languageService.GetValue("EMAIL");
            SendText = languageService.GetValue("SUBMIT");
            CancelText = languageService.GetValue("CANCEL");
            ViewLoadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => KeyboardEntry.Apply(this, m)));
            ViewUnloadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this));
            SendCommand = new RelayCommand(Send);
        }

        private void Send()
        {
            if (emailValidator.IsValid(EmailEntry) && !string.IsNullOrEmpty(EmailEntry) && Transaction != null)
            {
                equipmentRepository.AddMessage(MessageTypes.Email, EmailEntry, Transaction.TransactionId, "", Transaction.Sale, "");
                EmailEntry = string.Empty;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ReceiptEmailSentSuccessfullyControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "EmailSent" });
            }
            else
            {
                var vm = App.Current.Services.GetService<ReceiptEmailValidationFailedViewModel>();
                vm.ReturnType = typeof(ReceiptEmailControl);
                vm.Email = EmailEntry;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ReceiptEmailValidationFailedControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "EmailValidationFailed" });
            }
        }
    }

    /// <summary>
    /// Receipt by text message: a valid phone number (10 characters or more) queues the receipt
    /// message for Transaction.
    /// </summary>
    public class ReceiptSMSViewModel : ObservableObject
    {
        private readonly IEquipmentRepository equipmentRepository;
        private readonly PhoneAttribute phoneNumberValidator = new PhoneAttribute();
        private string phoneNumberEntry;

        public TransactionData Transaction { get; set; }
        public string PhoneNumberEntry { get => phoneNumberEntry; set => SetProperty(ref phoneNumberEntry, value); }
        public string PhoneNumberText { get; }
        public string SendText { get; }
        public string CancelText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand SendCommand { get; }
        public ICommand CancelCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseReceipt" }));

        public ReceiptSMSViewModel(IEquipmentRepository equipmentRepository, ILanguageService languageService)
        {
            this.equipmentRepository = equipmentRepository;
            PhoneNumberText = languageService.GetValue("PHONE_NUMBER");
            SendText = languageService.GetValue("SEND_TEXT_MESSAGE");
            CancelText = languageService.GetValue("CANCEL");
            ViewLoadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => KeyboardEntry.Apply(this, m)));
            ViewUnloadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this));
            SendCommand = new RelayCommand(Send);
        }

        private void Send()
        {
            string phoneNumber = PhoneNumberEntry ?? string.Empty;
            if (phoneNumberValidator.IsValid(phoneNumber) && phoneNumber.Length >= 10 && Transaction != null)
            {
                equipmentRepository.AddMessage(MessageTypes.Sms, phoneNumber, Transaction.TransactionId, "", Transaction.Sale, "");
                PhoneNumberEntry = string.Empty;
                var vm = App.Current.Services.GetService<ReceiptSMSSentSuccessfullyViewModel>();
                vm.transaction = Transaction;
                vm.isAutoMessage = false;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ReceiptSMSSentSuccessfullyControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "SMSSent" });
            }
            else
            {
                var vm = App.Current.Services.GetService<ReceiptSMSValidationFailedViewModel>();
                vm.ReturnType = typeof(ReceiptSMSControl);
                vm.PhoneNumber = phoneNumber;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ReceiptSMSValidationFailedControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 2000 }, Notification = "SmsValidationFailed" });
            }
        }
    }

    /// <summary>
    /// Text-message receipt sent; closes when its dialog times out.
    /// </summary>
    public class ReceiptSMSSentSuccessfullyViewModel : ObservableObject
    {
        private readonly ILanguageService languageService;
        private string smsSentText;

        public bool isAutoMessage;
        public TransactionData transaction;

        public string SMSSentText { get => smsSentText; set => SetProperty(ref smsSentText, value); }
        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }

        public ReceiptSMSSentSuccessfullyViewModel(ILanguageService languageService)
        {
            this.languageService = languageService;
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(() =>
            {
                WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
                isAutoMessage = false;
            });
        }

        private void ViewLoaded()
        {
            SMSSentText = isAutoMessage
                ? string.Format(languageService.GetValue("AUTO_RECEIPT"), transaction?.StoredValueInfo?.PhoneNumber)
                : languageService.GetValue("SEND_TEXT_MESSAGE");
            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseReceipt" })));
        }
    }

    /// <summary>
    /// Phone number refused; returns to ReturnType when its dialog times out.
    /// </summary>
    public class ReceiptSMSValidationFailedViewModel : ObservableObject
    {
        private string phoneNumber;

        public Type ReturnType { get; set; }
        public string PhoneNumber { get => phoneNumber; set => SetProperty(ref phoneNumber, value); }
        public string SMSFailedText { get; } = "Please enter a valid phone number";
        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }

        public ReceiptSMSValidationFailedViewModel()
        {
            ViewLoadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = ReturnType, Notification = "ReturnToAdminMenu" }))));
            ViewUnloadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this));
        }
    }
}
