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
}
