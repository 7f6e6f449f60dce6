/*
 * Toggles the room number and last name fields between masked and clear text when their eye
 * buttons are pressed. Both methods follow the same steps on different keys and icons. Each
 * compares the field with its masked value in HideEntryForPasswords and swaps in the clear value
 * from NumberEntryForPasswords, or swaps the masked value back.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.UdpMessage;
using System.Timers;
using System.Windows;

namespace Ui.Kiosk
{
    public partial class RoomChargeViewModel
    {
        /// <summary>
        /// Show and hide room number and password when eye button pressed
        /// </summary>
        private void RoomNumberVisible()
        {
            // An empty field does nothing; otherwise both dictionaries must hold the key, which
            // KeyboardMessage adds once a hidden entry arrives for this field.
            if (!string.IsNullOrEmpty(RoomNumberEntry))
            {
                // Equality with the masked string is how the state is detected: if they are equal
                // the field is hidden, so the clear value is shown and the keyboard bar is hidden.
                if (RoomNumberEntry == HideEntryForPasswords["RoomNumberEntry"])
                {
                    RoomNumberEntry = NumberEntryForPasswords["RoomNumberEntry"];
                    EyeIcon = "/Ui.Kiosk;component/Images/eyeIcon.png";

                    WeakReferenceMessenger.Default.Send(new SwitchKeyboardBarVisibility { IsVisible = false });
                }
                else
                {
                    RoomNumberEntry = HideEntryForPasswords["RoomNumberEntry"];
                    EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";

                    // Resends the last hidden-entry message with isKeyboardOpen set to true to
                    // bring the keyboard back; this view model's own subscription also receives
                    // it, so KeyboardMessage writes the masked text again into the field named by
                    // CopyforPin.TextBoxName.
                    WeakReferenceMessenger.Default
                        .Send(new KeyboardWindowMessage
                        {
                            AllUserEntry = CopyforPin.AllUserEntry,
                            HideEntryForPasswords = CopyforPin.HideEntryForPasswords,
                            InputScope = CopyforPin.InputScope,
                            TextBoxName = CopyforPin.TextBoxName,
                            isKeyboardOpen = true,
                            LetterEntry = CopyforPin.LetterEntry,
                            isMoveLeft = CopyforPin.isMoveLeft,
                            isMoveRight = CopyforPin.isMoveRight,
                            isDeleteLastLetter = CopyforPin.isDeleteLastLetter,
                            EntryLength = CopyforPin.EntryLength,
                            CurrentIndex = CopyforPin.CurrentIndex,
                            NextIndex = CopyforPin.NextIndex,
                        });
                }
            }
        }

        /// <summary>
        /// Show and hide lastname and password when eye button pressed
        /// </summary>
        private void LastNameVisible()
        {
            // Follows the same steps as RoomNumberVisible, for the last name key and with
            // EyeIcon1.
            if (!string.IsNullOrEmpty(LastNameEntry))
            {
                if (LastNameEntry == HideEntryForPasswords["LastNameEntry"])
                {
                    LastNameEntry = NumberEntryForPasswords["LastNameEntry"];
                    EyeIcon1 = "/Ui.Kiosk;component/Images/eyeIcon.png";

                    WeakReferenceMessenger.Default.Send(new SwitchKeyboardBarVisibility { IsVisible = false });
                }
                else
                {
                    LastNameEntry = HideEntryForPasswords["LastNameEntry"];
                    EyeIcon1 = "/Ui.Kiosk;component/Images/hideEyeIcon.png";

                    // Both fields share CopyforPin, so this resends the message of whichever field
                    // last received hidden input, which may be the room number field.
                    WeakReferenceMessenger.Default
                        .Send(new KeyboardWindowMessage
                        {
                            AllUserEntry = CopyforPin.AllUserEntry,
                            HideEntryForPasswords = CopyforPin.HideEntryForPasswords,
                            InputScope = CopyforPin.InputScope,
                            TextBoxName = CopyforPin.TextBoxName,
                            isKeyboardOpen = true,
                            LetterEntry = CopyforPin.LetterEntry,
                            isMoveLeft = CopyforPin.isMoveLeft,
                            isMoveRight = CopyforPin.isMoveRight,
                            isDeleteLastLetter = CopyforPin.isDeleteLastLetter,
                            EntryLength = CopyforPin.EntryLength,
                            CurrentIndex = CopyforPin.CurrentIndex,
                            NextIndex = CopyforPin.NextIndex,
                        });
                }
            }
        }

    }
}
