using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace Ui.Kiosk
{
    /// <summary>
    /// Phone number refused; returns to ReturnType when its dialog times out.
    /// </summary>
    public class ReceiptSMSValidationFailedViewModel : ObservableObject
    {
        private string phoneNumber;

        public Type ReturnType { get; set; }
        public string PhoneNumber { get => phoneNumber; set => SetProperty(ref phoneNumber, value); }
        public string SMSFailedText { get; } = "Please enter a valid phone number";
        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }

        public ReceiptSMSValidationFailedViewModel()
        {
            ViewLoadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = ReturnType, Notification = "ReturnToAdminMenu" }))));
            ViewUnloadedCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this));
        }
    }
}
