/*
 * Formats the DeviceTests list into a plain-text report and hands it to the equipment repository's
 * AddMessage as an e-mail to EmailEntry. Keyboard input reaches this object only between the
 * view's loaded and unloaded commands, which register and unregister it for KeyboardWindowMessage
 * on the default messenger. Send closes the dialog only after storing a report; Cancel closes it
 * at once.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;

namespace Ui.Kiosk
{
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
            // Nothing is stored and the dialog stays open when the address is empty or whitespace,
            // or when no device list was set. An empty list still sends an empty report.
            if (string.IsNullOrWhiteSpace(EmailEntry) || DeviceTests == null)
            {
                return;
            }
            var report = new StringBuilder();
            foreach (var device in DeviceTests)
            {
                report.AppendLine($"{device.DeviceName}: {device.Status}");
                // A device whose Tests is null adds only its own line; for example, device X with
                // status OK and no tests gives the single line "X: OK".
                foreach (var test in device.Tests ?? new List<Test>())
                {
                    report.AppendLine($"    {test.Description}: {test.Status} {test.Result}");
                }
            }
            equipmentRepository.AddMessage(MessageTypes.EMAIL, EmailEntry, "Device Tests Report", report.ToString());
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" });
        }
    }
}
