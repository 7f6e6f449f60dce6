/*
 * Declares the room charge view's bindable text and visibility properties. Each is backed by a
 * private auto-property and raises PropertyChanged with its own name on every set, even when the
 * value has not changed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using Service.UdpMessage;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.Timers;
using System.Windows;

namespace Ui.Kiosk
{
    public partial class RoomChargeViewModel : ObservableObject
    {
        private string loginAccountHeaderText { get; set; }
        public string LoginAccountHeaderText
        {
            get => loginAccountHeaderText;
            set
            {
                loginAccountHeaderText = value;
                OnPropertyChanged("LoginAccountHeaderText");
            }
        }
        private string roomNumberText { get; set; }
        public string RoomNumberText
        {
            get => roomNumberText;
            set
            {
                roomNumberText = value;
                OnPropertyChanged("RoomNumberText");
            }
        }
        private string lastNameText { get; set; }
        public string LastNameText
        {
            get => lastNameText;
            set
            {
                lastNameText = value;
                OnPropertyChanged("LastNameText");
            }
        }

        /// <summary>
        /// Holds the reservation-not-found text after Loaded, or the fill-fields text after an
        /// incomplete Register.
        /// </summary>
        private string entryErrorText { get; set; }
        public string EntryErrorText
        {
            get => entryErrorText;
            set
            {
                entryErrorText = value;
                OnPropertyChanged("EntryErrorText");
            }
        }

        /// <summary>
        /// Holds what the field displays, which is the masked text while the field is hidden; the
        /// clear value lives in NumberEntryForPasswords, and the eye button swaps between the two.
        /// </summary>
        private string roomNumberEntry { get; set; }
        public string RoomNumberEntry
        {
            get => roomNumberEntry;
            set
            {
                roomNumberEntry = value;
                OnPropertyChanged("RoomNumberEntry");
            }
        }
        private string cancelText { get; set; }
        public string CancelText
        {
            get => cancelText;
            set
            {
                cancelText = value;
                OnPropertyChanged("CancelText");
            }
        }

        /// <summary>
        /// Shows masked or clear text in the same way as RoomNumberEntry and is toggled by the last
        /// name eye button.
        /// </summary>
        private string lastNameEntry { get; set; }
        public string LastNameEntry
        {
            get => lastNameEntry;
            set
            {
                lastNameEntry = value;
                OnPropertyChanged("LastNameEntry");
            }
        }

        private string signInText { get; set; }
        public string SignInText
        {
            get => signInText;
            set
            {
                signInText = value;
                OnPropertyChanged("SignInText");
            }
        }

        /// <summary>
        /// Pack URI of the room number eye image; EyeIcon1 holds the image for the last name field,
        /// and Loaded sets both to the hidden image.
        /// </summary>
        private string eyeIcon { get; set; }
        public string EyeIcon
        {
            get => eyeIcon;
            set
            {
                eyeIcon = value;
                OnPropertyChanged("EyeIcon");
            }
        }

        private string eyeIcon1 { get; set; }
        public string EyeIcon1
        {
            get => eyeIcon1;
            set
            {
                eyeIcon1 = value;
                OnPropertyChanged("EyeIcon1");
            }
        }

        private string lastNameInfo { get; set; }
        public string LastNameInfo
        {
            get => lastNameInfo;
            set
            {
                lastNameInfo = value;
                OnPropertyChanged("LastNameInfo");
            }
        }
        private Visibility entryErrorTextVisibility { get; set; }
        public Visibility EntryErrorTextVisibility
        {
            get => entryErrorTextVisibility;
            set
            {
                entryErrorTextVisibility = value;

                // Setting Visible starts the collapse timer before the change is announced, so
                // every path that shows the error also schedules its hiding; setting Collapsed
                // does not stop a timer that is already running.
                if (entryErrorTextVisibility == Visibility.Visible)
                {
                    CollapsedErrorVisibility();
                }

                OnPropertyChanged("EntryErrorTextVisibility");
            }
        }
    }
}
