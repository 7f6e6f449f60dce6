/*
 * Drives the add-cash screen through a stored-value cash reload activity taken from the session.
 * On load it subscribes to the activity and begins the reload, and each inserted amount updates
 * the shown total. Done asks for the reload. Success, failure and Cancel each complete the
 * activity before moving to the result, failure or account screen.
 */
using System.Windows;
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
    /// Add cash to the account: bills inserted while the screen shows are counted, Done reloads
    /// the account with them.
    /// </summary>
    public class AddCashViewModel : ObservableObject
    {
        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        /// <summary>
        /// Set on each load; Done, Cancel and the handlers use it, so the view must have loaded
        /// first.
        /// </summary>
        private IStoredValueCashReloadActivity activity;
        private string cashInsertedText;

        public TransactionData InfoTransaction { get; set; }
        public string AddCashText { get; }
        public string CashInsertedText { get => cashInsertedText; set => SetProperty(ref cashInsertedText, value); }
        public string DoneText { get; }
        public string CancelText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand DoneCommand { get; }
        public ICommand CancelCommand { get; }

        public AddCashViewModel(ISessionService sessionService, ILanguageService languageService)
        {
            this.sessionService = sessionService;
            this.languageService = languageService;
            AddCashText = languageService.GetValue("ADD_CASH");
            DoneText = languageService.GetValue("OK");
            CancelText = languageService.GetValue("CANCEL");
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            DoneCommand = new RelayCommand(() => activity.Reload());
            CancelCommand = new RelayCommand(Cancel);
        }

        private void ViewLoaded()
        {
            activity = sessionService.GetActivity<IStoredValueCashReloadActivity>(true);
            // Handlers are attached before BeginReload so that events raised during it are not
            // missed.
            activity.CashInserted += Activity_CashInserted;
            activity.ReloadSuccess += Activity_ReloadSuccess;
            activity.ReloadFailure += Activity_ReloadFailure;
            activity.BeginReload(InfoTransaction);
            // Resets the shown total to zero in the current culture's currency format, e.g. $0.00
            // under en-US.
            CashInsertedText = $"{languageService.GetValue("CASH_INSERTED")} {0m:c}";
        }

        private void ViewUnloaded()
        {
            // Detaches the same three handlers, so a later load, which takes a new activity,
            // doesn't leave this view model listening to the old one.
            activity.CashInserted -= Activity_CashInserted;
            activity.ReloadSuccess -= Activity_ReloadSuccess;
            activity.ReloadFailure -= Activity_ReloadFailure;
        }

        private void Activity_CashInserted(object sender, decimal amount)
        {
            // Marshalled to the UI thread because the setter raises PropertyChanged for the bound
            // text.
            Application.Current.Dispatcher.Invoke(() => CashInsertedText = $"{languageService.GetValue("CASH_INSERTED")} {amount:c}");
        }

        private void Activity_ReloadSuccess(object sender, TransactionData e)
        {
            // ShowResult dispatches itself, so no Invoke is needed here.
            sessionService.Complete(activity);
            AccountDialogs.ShowResult(languageService.GetValue("RELOAD_COMPLETED"));
        }

        private void Activity_ReloadFailure(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            // No timeout is given, unlike the result dialog; the OK button on the failure screen
            // returns to the account.
            Application.Current.Dispatcher.Invoke(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(AddCashFailureControl), Notification = "AddCashFailure" }));
        }

        private void Cancel()
        {
            sessionService.Complete(activity);
            AccountDialogs.BackToAccount();
        }
    }
}
