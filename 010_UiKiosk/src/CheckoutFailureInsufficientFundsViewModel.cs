/*
 * Shows the stored-value balance from the refused transaction as currency. OK and Cancel both
 * answer the dialog by notification: OK sends "OK", while Cancel first resets the session's
 * activities and then sends "Cancel".
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.CreditHandler;
using Service.Language;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Stored-value payment refused for want of funds.
    /// </summary>
    public class CheckoutFailureInsufficientFundsViewModel : ObservableObject
    {
        private TransactionData transaction;
        /// <summary>
        /// BalanceText is computed from Transaction, so setting it also raises BalanceText's change
        /// notice.
        /// </summary>
        public TransactionData Transaction { get => transaction; set { SetProperty(ref transaction, value); OnPropertyChanged(nameof(BalanceText)); } }
        /// <summary>
        /// Empty when there is no transaction or no stored-value info; for example, a balance of
        /// 3.2 shows as $3.20 under a US culture.
        /// </summary>
        public string BalanceText => Transaction?.StoredValueInfo != null ? Transaction.StoredValueInfo.Balance.ToString("c") : string.Empty;
        public string OkText { get; }
        public string CancelText { get; }
        public ICommand OkCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "OK" }));
        public ICommand CancelCommand { get; }

        public CheckoutFailureInsufficientFundsViewModel(ISessionService sessionService, ILanguageService languageService)
        {
            OkText = languageService.GetValue("OK");
            CancelText = languageService.GetValue("CANCEL");
            CancelCommand = new RelayCommand(() =>
            {
                sessionService.ResetActivities();
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "Cancel" });
            });
        }
    }
}
