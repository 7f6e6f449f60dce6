/*
 * Holds a message text that raises a change notice when set, and an OK command that sends
 * CloseDialog on the default weak-reference messenger so the open dialog closes.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace Ui.Kiosk
{
    public class AdminConfigInfoViewModel : ObservableObject
    {
        private string infoMessage;
        public string InfoMessage { get => infoMessage; set => SetProperty(ref infoMessage, value); }
        public ICommand OkCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));
    }
}
