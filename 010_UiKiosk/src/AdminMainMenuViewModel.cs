/*
 * Builds the menu's six labels and five commands. Three labels come from the language service and
 * three are fixed. Four commands go through Open, which sends an AdministrativeMenuMessage naming
 * the control to show, or a null control for log-out. The import/export command instead sends a
 * DialogWindowMessage carrying ImportExportControl, so that screen opens as a dialog over the menu
 * rather than replacing it.
 */
using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// Administration main menu: configuration, device tests, data usage and log-out, each by
    /// AdministrativeMenuMessage, and the settings' import and export, a dialog over it.
    /// </summary>
    public class AdminMainMenuViewModel : ObservableObject
    {
        public string AdminMenuText { get; }
        public string ConfigurationText { get; }
        public string DeviceTestsText { get; }
        /// <summary>
        /// These three labels are fixed English text rather than language-service lookups, so they
        /// stay the same whichever language is chosen.
        /// </summary>
        public string DataUsageText { get; } = "DATA USAGE";
        public string ImportExportText { get; } = "IMPORT / EXPORT";
        public string LogOutText { get; } = "LOG OUT";

        public ICommand ConfigurationCommand { get; }
        public ICommand DeviceTestsCommand { get; }
        public ICommand DataUsageCommand { get; }
        public ICommand ImportExportCommand { get; }
        public ICommand LogOutCommand { get; }

        public AdminMainMenuViewModel(ILanguageService languageService)
        {
            AdminMenuText = languageService.GetValue("ADMINISTRATIVE_MENU");
            ConfigurationText = languageService.GetValue("CONFIGURATION");
            DeviceTestsText = languageService.GetValue("DEVICE_TESTS");

            ConfigurationCommand = new RelayCommand(() => Open(typeof(AdminConfigurationControl)));
            DeviceTestsCommand = new RelayCommand(() => Open(typeof(AdminDeviceTestsControl)));
            DataUsageCommand = new RelayCommand(() => Open(typeof(Ui.Kiosk.View.AdminDataUsage)));
            // Its Back closes the dialog (CloseDialog), which returns to this menu.
            ImportExportCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ImportExportControl), Notification = "ImportExport" }));
            LogOutCommand = new RelayCommand(() => Open(null));
        }

        /// <summary>
        /// A null control becomes the LogOut notification and any other control becomes ShowMenu.
        /// In this class only LogOutCommand's Open(null) produces LogOut.
        /// </summary>
        private static void Open(Type control)
        {
            WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage
            {
                UserControlType = control,
                Notification = control == null ? "LogOut" : "ShowMenu"
            });
        }
    }
}
