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
}
