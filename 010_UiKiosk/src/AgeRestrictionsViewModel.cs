/*
 * Shows the age-restriction notice with localized OK and Cancel labels. Cancel only closes the
 * dialog. Entering the PIN first flags the LogInViewModel as an age-restriction login, then opens
 * LogInControl as a dialog with a 20000 ms timeout.
 */
using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// Tells that the product is age restricted: an attendant's PIN adds it, cancel drops it.
    /// </summary>
    public class AgeRestrictionsViewModel : ObservableObject
    {
        public string AgeRestrictionText { get; }
        public string OkText { get; }
        public string CancelText { get; }
        public ICommand EnterPinCommand { get; }
        public ICommand CancelCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public AgeRestrictionsViewModel(ILanguageService languageService)
        {
            AgeRestrictionText = languageService.GetValue("AGE_RESTRICTION");
            OkText = languageService.GetValue("OK");
            CancelText = languageService.GetValue("CANCEL");
            EnterPinCommand = new RelayCommand(() =>
            {
                // The flag is set on the LogInViewModel resolved from the service provider before
                // the dialog message goes out, so any code that resolves that same instance finds
                // it already set.
                App.Current.Services.GetService<LogInViewModel>().AgeRestrictionLogin = true;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 20000 }, Notification = "AgeRestrictionLogin" });
            });
        }
    }
}
