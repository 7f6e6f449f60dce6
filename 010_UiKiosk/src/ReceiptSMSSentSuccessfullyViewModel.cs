using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.CreditHandler;
using Service.Language;

namespace Ui.Kiosk
{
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
}
