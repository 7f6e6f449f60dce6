/*
 * Helpers that the account dialogs end with. One shows a result message that leads back to the
 * account screen; the other reopens the account screen itself. Both act by sending a
 * DialogWindowMessage through the default weak-reference messenger.
 */
using System;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    /// <summary>
    /// Shared end of the account dialogs: a timed message that returns to the account screen.
    /// </summary>
    internal static class AccountDialogs
    {
        public static void ShowResult(string message)
        {
            // Runs synchronously on the UI thread, so reload handlers raised on other threads can
            // call this.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var vm = App.Current.Services.GetService<DialogMessageViewModel>();
                vm.DialogMessage = message;
                vm.ReturnType = typeof(UserAccountControl);
                vm.DialogTimeout = new DialogTimeoutMessage { Timeout = 15000 };
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(DialogMessageControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "StoredValueResult" });
            });
        }

        public static void BackToAccount()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 15000 }, Notification = "StoredValueManageAccount" });
        }
    }
}
