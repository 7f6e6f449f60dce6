using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Service.Language;
using Service.Session;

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

        private static void Open(Type control)
        {
            WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage
            {
                UserControlType = control,
                Notification = control == null ? "LogOut" : "ShowMenu"
            });
        }
    }

    /// <summary>
    /// Asks what to do with unsaved configuration changes before leaving for NextMenu.
    /// </summary>
    public class AdminChangesNotSavedViewModel : ObservableObject
    {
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
                App.Current.Services.GetService<AdminConfigurationViewModel>().Save();
                GoToNextMenu();
            });
            DiscardCommand = new RelayCommand(GoToNextMenu);
            CancelCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));
        }

        private void GoToNextMenu()
        {
            WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage { UserControlType = NextMenu, Notification = "ShowMenu" });
        }
    }

    public class AdminConfigInfoViewModel : ObservableObject
    {
        private string infoMessage;
        public string InfoMessage { get => infoMessage; set => SetProperty(ref infoMessage, value); }
        public ICommand OkCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));
    }

    public class RestartingServicesViewModel : ObservableObject
    {
        private string restartingMessage;
        public string RestartingMessage { get => restartingMessage; set => SetProperty(ref restartingMessage, value); }
    }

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
            RestartText = languageService.GetValue("RESTART_SYSTEM");
            YesText = languageService.GetValue("YES");
            NoText = languageService.GetValue("NO");
        }
    }

    /// <summary>
    /// Sends the device test results as an e-mail message to the address entered.
    /// </summary>
    public class AdminSendTestsReportViewModel : ObservableObject
    {
        private readonly IEquipmentRepository equipmentRepository;
        private string emailEntry;

        public List<DeviceTest> DeviceTests { get; set; }
        public string EmailEntry { get => emailEntry; set => SetProperty(ref emailEntry, value); }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand SendCommand { get; }
        public ICommand CancelCommand { get; }

        public AdminSendTestsReportViewModel(IEquipmentRepository equipmentRepository)
        {
            this.equipmentRepository = equipmentRepository;
            ViewLoadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => KeyboardEntry.Apply(this, m)));
            ViewUnloadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this));
            SendCommand = new RelayCommand(Send);
            CancelCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));
        }

        private void Send()
        {
            if (string.IsNullOrWhiteSpace(EmailEntry) || DeviceTests == null)
            {
                return;
            }
            var report = new StringBuilder();
            foreach (var device in DeviceTests)
            {
                report.AppendLine($"{device.DeviceName}: {device.Status}");
                foreach (var test in device.Tests ?? new List<Test>())
                {
                    report.AppendLine($"    {test.Description}: {test.Status} {test.Result}");
                }
            }
            equipmentRepository.AddMessage(MessageTypes.EMAIL, EmailEntry, "Device Tests Report", report.ToString());
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" });
        }
    }

    /// <summary>
    /// Camera preview of the device tests; no camera is served here, so it shows nothing.
    /// </summary>
    public class CameraViewModel : ObservableObject
    {
    }
}
