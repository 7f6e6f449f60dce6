/*
 * Shows the localized wrong-PIN text and an OK command that closes the dialog by sending
 * CloseDialog on the default messenger.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// The text is read once in the constructor, so a later language switch does not change it.
    /// </summary>
    public class AgeRestrictionsPinFailedViewModel : ObservableObject
    {
        public string PinFailedText { get; }
        public ICommand OkCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public AgeRestrictionsPinFailedViewModel(ILanguageService languageService)
        {
            PinFailedText = languageService.GetValue("PIN_WRONG_ENTERED");
        }
    }
}
