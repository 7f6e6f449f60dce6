/*
 * Backs the unsaved-changes prompt of the admin screens. Save stores the configuration view
 * model's changes and moves on, Discard moves on without saving, and Cancel only closes the
 * dialog.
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
    /// Asks what to do with unsaved configuration changes before leaving for NextMenu.
    /// </summary>
    public class AdminChangesNotSavedViewModel : ObservableObject
    {
        /// <summary>
        /// Both Save and Discard read this, so it must be set before the dialog is shown.
        /// </summary>
        public Type NextMenu { get; set; }

        public string SaveText { get; }
        public string DiscardText { get; } = "DISCARD";
        public string CancelText { get; }

        public ICommand SaveCommand { get; }
        public ICommand DiscardCommand { get; }
        public ICommand CancelCommand { get; }

        public AdminChangesNotSavedViewModel(ILanguageService languageService)
        {
            SaveText = languageService.GetValue("SAVE");
            CancelText = languageService.GetValue("CANCEL");

            SaveCommand = new RelayCommand(() =>
            {
                // Resolved from the container at click time, so Save acts on whichever instance
                // the container returns.
                App.Current.Services.GetService<AdminConfigurationViewModel>().Save();
                GoToNextMenu();
            });
            DiscardCommand = new RelayCommand(GoToNextMenu);
            CancelCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));
        }

        private void GoToNextMenu()
        {
            // Sent through the default messenger with the ShowMenu notification.
            WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage { UserControlType = NextMenu, Notification = "ShowMenu" });
        }
    }
}
