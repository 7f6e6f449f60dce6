/*
 * Backs a dialog that reports a stored-value account load failure and offers one cancel button.
 * Its labels come from the language service on each view load. Cancel sends, on the UI thread, a
 * DialogWindowMessage naming StoredValueManageUserInputControl with the notification
 * "StoredValueManageUserInput".
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Input;
using Service.Language;

namespace Ui.Kiosk
{
    internal class UserAccountFailureViewModel : ObservableObject
    {
        public ICommand CancelCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        private string _svLoadFailText;
        public string SVLoadFailText
        {
            get { return _svLoadFailText; }
            set { _svLoadFailText = value; OnPropertyChanged(nameof(SVLoadFailText)); }
        }
        private string _cancelText;
        public string CancelText
        {
            get { return _cancelText; }
            set { _cancelText = value; OnPropertyChanged(nameof(CancelText)); }
        }
        private ILanguageService languageService;

        public UserAccountFailureViewModel(ILanguageService lngSvc)
        {
            languageService = lngSvc;
            this.CancelCommand = new RelayCommand<object>(Cancel);
            this.ViewLoadedCommand = new RelayCommand(ViewLoaded);
            this.ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }
        private void ViewLoaded()
        {
            // Read on every load, so a language change made while the dialog was hidden shows up
            // the next time it appears.
            SVLoadFailText = languageService.GetValue("STORED_VALUE_ACCOUNT_LOAD_FAILURE");
            CancelText = languageService.GetValue("CANCEL");
        }
        private void ViewUnloaded() { }
        private void Cancel(object? obj)
        {
            // Invoke blocks until the UI thread has delivered the message, so recipients run on
            // the dispatcher thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = typeof(StoredValueManageUserInputControl),
                    Notification = "StoredValueManageUserInput",
                });
            });
        }
    }
}
