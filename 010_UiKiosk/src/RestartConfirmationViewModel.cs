/*
 * Backs the restart dialog with localized prompt and button texts and two commands. The texts are
 * read from the language service at construction. Yes calls IocContainer.Reboot. No sends a
 * CloseDialog notification on the default weak messenger so the dialog host closes the window.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// Confirms the operator's restart of the kiosk.
    /// </summary>
    public class RestartConfirmationViewModel : ObservableObject
    {
        public string RestartText { get; }
        public string YesText { get; }
        public string NoText { get; }
        public ICommand YesCommand { get; } = new RelayCommand(IocContainer.Reboot);
        public ICommand NoCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public RestartConfirmationViewModel(ILanguageService languageService)
        {
            // Texts are read once here and raise no change notification afterwards.
            RestartText = languageService.GetValue("RESTART_SYSTEM");
            YesText = languageService.GetValue("YES");
            NoText = languageService.GetValue("NO");
        }
    }
}
