/*
 * Supplies the existing-account dialog with localized Log In and Cancel texts and two messenger
 * commands. Log In asks the dialog host to show LogInAccountControl with the LogInExistingAccount
 * notification. Cancel sends CloseDialog.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.CreditHandler;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// Account the customer tried to register exists already: log in to it or cancel.
    /// </summary>
    public class StoredValueExistingAccountViewModel : ObservableObject
    {
        private TransactionData transaction;
        /// <summary>
        /// Settable from outside and raises PropertyChanged on change, so the view can bind to
        /// whatever transaction a caller assigns.
        /// </summary>
        public TransactionData Transaction { get => transaction; set => SetProperty(ref transaction, value); }
        public string LogInText { get; }
        public string CancelText { get; }
        public ICommand LogInCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInAccountControl), Notification = "LogInExistingAccount" }));
        public ICommand CancelCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public StoredValueExistingAccountViewModel(ILanguageService languageService)
        {
            LogInText = languageService.GetValue("LOGIN_HERE");
            CancelText = languageService.GetValue("CANCEL");
        }
    }
}
