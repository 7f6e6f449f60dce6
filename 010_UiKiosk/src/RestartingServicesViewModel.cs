/*
 * Holds the message the restarting-services view shows; SetProperty raises PropertyChanged only
 * when the value actually changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Ui.Kiosk
{
    public class RestartingServicesViewModel : ObservableObject
    {
        private string restartingMessage;
        public string RestartingMessage { get => restartingMessage; set => SetProperty(ref restartingMessage, value); }
    }
}
