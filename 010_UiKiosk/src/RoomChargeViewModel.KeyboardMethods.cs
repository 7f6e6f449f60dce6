/*
 * Connects the room charge fields to the on-screen keyboard and times out the error text. Loaded
 * loads the labels, resets or keeps the entries depending on isMessageVisible, subscribes to
 * keyboard messages and sets the keyboard view model to open on the room number field. Unloaded
 * removes the subscription, stops the timer and clears the flag. KeyboardMessage writes each
 * incoming keyboard message to the property it names, storing masked and clear text separately for
 * hidden entries. Showing the error starts a timer whose ticks count Countdown down from 45 and
 * collapse the error at zero.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.UdpMessage;
using System.Collections.Generic;
using System.Reflection;
using System.Timers;
using System.Windows;

namespace Ui.Kiosk
{
    public partial class RoomChargeViewModel
    {
        /// <summary>
        /// Register for Keyboard textboxes sent messages
        /// </summary>
        private void Loaded()
        {
            // LanguageLoads also sets EntryErrorText to the reservation-not-found message, which
            // is the text shown when isMessageVisible is true.
            LanguageLoads();

            if (isMessageVisible)
            {
                EntryErrorTextVisibility = Visibility.Visible;
            }
            else
            {
                EntryErrorTextVisibility = Visibility.Collapsed;

                // New dictionaries drop the clear and masked values from a previous visit; when
                // isMessageVisible is true, the old entries and dictionaries are kept instead.
                HideEntryForPasswords = new Dictionary<string, string>();
                NumberEntryForPasswords = new Dictionary<string, string>();

                RoomNumberEntry = string.Empty;
                LastNameEntry = string.Empty;
            }

            storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true)!;

            // Paired with Unregister in Unloaded; registering the same recipient twice for this
            // message type throws, so Unloaded must run before the next Loaded.
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => { KeyboardMessage(m); });

            KeyboardViewModel vm = App.Current.Services.GetService<KeyboardViewModel>()!;
            vm.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage();

            vm.KeyboardWindowMessageForOpeningKeyboard.InputScope = "Password";
            vm.KeyboardWindowMessageForOpeningKeyboard.TextBoxName = "RoomNumberEntry";

            // After the reset above, this is non-empty only when isMessageVisible was true, and
            // then the keyboard opens with the earlier room number.
            if (!string.IsNullOrEmpty(RoomNumberEntry))
            {
                vm.KeyboardWindowMessageForOpeningKeyboard.AllUserEntry = RoomNumberEntry;
            }

            vm.isEmptyTextboxAsDefault = true;

            EyeIcon = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
            EyeIcon1 = "/Ui.Kiosk;component/Images/hideEyeIcon.png";
        }

        /// <summary>
        /// Unregister keyboard lister when page clsoe
        /// </summary>
        private void Unloaded()
        {
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);

            EntryErrorText = string.Empty;
            EntryErrorTextVisibility = Visibility.Collapsed;

            timer.Stop();
            // Clearing the flag makes the next Loaded reset the fields and dictionaries.
            isMessageVisible = false;
        }

        /// <summary>
        /// Counts down and collapses the message when the countdown reaches zero
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeoutTimer_Elapsed(object? sender, ElapsedEventArgs e)
        {
            Countdown--;

            // Starting from 45, the error collapses on the 45th tick, and the count is reset for
            // the next time the error is shown.
            if (Countdown == 0)
            {
                timer.Stop();
                EntryErrorTextVisibility = Visibility.Collapsed;
                Countdown = 45;
            }

        }

        /// <summary>
        /// Methods for error text visibility and closing 
        /// </summary>
        private void CollapsedErrorVisibility()
        {
            // Countdown is not reset here, so showing the error again while the timer runs keeps
            // the remaining count.
            timer.Start();
        }


        /// <summary>
        /// UI updates for language services
        /// </summary>
        private void LanguageLoads()
        {
            CancelText = languageService.GetValue("CANCEL");
            LoginAccountHeaderText = languageService.GetValue("ROOM_CHARGE_HEADER");
            RoomNumberText = languageService.GetValue("SIGNIN");
            LastNameText = languageService.GetValue("LAST_NAME");
            RoomNumberText = languageService.GetValue("ROOM_NUMBER");
            SignInText = languageService.GetValue("CHECKOUT");
            LastNameInfo = languageService.GetValue("FULL_LASTNAME");

            EntryErrorText = languageService.GetValue("RESERVATION_NOT_FOUND");
        }

        /// <summary>
        /// A method to manage Keyboard updates and transfers
        /// </summary>
        /// <param name="m">Keyboard object</param>
        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            string inputScope = m.InputScope!;
            SelectedTextBox = m.TextBoxName!;
            // Turns the message's text box name into a matching property name before it is used
            // for reflection.
            TextBoxNameUpdate();

            // A message whose isKeyboardOpen is not true only updates SelectedTextBox.
            if (m.isKeyboardOpen == true)
            {
                SelectedTextBoxText = m.AllUserEntry!;
                // SelectedTextBox must name a public property of this class, such as
                // RoomNumberEntry; otherwise the lookup yields null and SetValue fails.
                PropertyInfo SelectedTextBoxProperty = typeof(RoomChargeViewModel).GetProperty(SelectedTextBox)!;

                if (!string.IsNullOrEmpty(m.HideEntryForPasswords))
                {
                    // The whole message is kept so the eye buttons can resend it to reopen the
                    // keyboard; the field shows the masked text, while the clear text goes to
                    // NumberEntryForPasswords.
                    CopyforPin = m;
                    HideEntryForPasswords[SelectedTextBox] = m.HideEntryForPasswords;
                    NumberEntryForPasswords[SelectedTextBox] = m.AllUserEntry!;
                    // The value is written to the instance resolved from App.Current.Services,
                    // which need not be this instance.
                    SelectedTextBoxProperty.SetValue(App.Current.Services.GetService<RoomChargeViewModel>(), HideEntryForPasswords[SelectedTextBox]);
                }
                else
                {
                    SelectedTextBoxProperty.SetValue(App.Current.Services.GetService<RoomChargeViewModel>(), SelectedTextBoxText);
                }
            }

        }

        /// <summary>
        /// This one updated the selected text box for the keyboard messages
        /// </summary>
        private void TextBoxNameUpdate()
        {
            foreach (var item in propertyInfos)
            {
                // SelectedTextBox is replaced only when its upper-cased form exactly matches a
                // property name; otherwise it is left as received.
                if (SelectedTextBox.ToUpper() == item.Name)
                {
                    SelectedTextBox = item.Name;
                }
            }
        }
    }
}
