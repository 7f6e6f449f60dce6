/*
 * Handles the room charge dialog's two buttons. Register checks that both fields are filled,
 * passes the unmasked room number and last name to the stored value checkout view model, and
 * switches the dialog to it. Cancel closes the dialog.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using System.Windows;

namespace Ui.Kiosk
{
    public partial class RoomChargeViewModel
    {
        /// <summary>
        /// Create a register and naviagte Stored value page
        /// </summary>
        private void Register()
        {
            // Setting EntryErrorTextVisibility to Visible also starts the timer that collapses the
            // error later.
            if (string.IsNullOrEmpty(RoomNumberEntry) || string.IsNullOrEmpty(LastNameEntry))
            {
                EntryErrorText = languageService.GetValue("FILL_FIELDS");
                EntryErrorTextVisibility = Visibility.Visible;
            }
            else
            {
                EntryErrorTextVisibility = Visibility.Collapsed;
            }

            if (!string.IsNullOrEmpty(RoomNumberEntry) && !string.IsNullOrEmpty(LastNameEntry))
            {
                // The values come from NumberEntryForPasswords, which holds the clear text even
                // while the bound fields show masked text; KeyboardMessage must have stored both
                // keys, or the lookup throws.
                AccountInfo accountInfo = new AccountInfo()
                {
                    SearchEntry = NumberEntryForPasswords["RoomNumberEntry"],
                    LastName = NumberEntryForPasswords["LastNameEntry"]
                };

                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutProcessingStoredValueControl), Notification = "LogInExistingAccount" });

                CheckoutProcessingStoredValueViewModel vm = App.Current.Services.GetService<CheckoutProcessingStoredValueViewModel>()!;

                // The checkout view model is resolved from the container, and a new
                // TransactionData is created only when none exists, so data already on it is kept
                // apart from StoredValueInfo.
                if (vm.transaction == null)
                {
                    vm.transaction = new TransactionData();
                }

                vm.transaction.StoredValueInfo = accountInfo;
                vm.isCheckOutWithRoomCharge = true;
            }
        }

        /// <summary>
        /// Close the window
        /// </summary>
        private void Cancel()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = null, Notification = "CloseDialog" });
        }
    }
}
