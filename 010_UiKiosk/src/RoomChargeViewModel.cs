using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using Service.UdpMessage;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;

namespace Ui.Kiosk
{
    /// <summary>
    /// Room Charge view model class
    /// </summary>
    public partial class RoomChargeViewModel
    {
        /// <summary>
        /// Refernece for language service
        /// </summary>
        private ILanguageService languageService;

        /// <summary>
        /// Refernece for device service
        /// </summary>
        private IDeviceService deviceService;

        /// <summary>
        /// Stored value activity object
        /// </summary>
        IStoredValueActivity storedValueActivity;

        /// <summary>
        /// Session service reference
        /// </summary>
        private ISessionService sessionService;

        /// <summary>
        /// Checkout activity reference
        /// </summary>
        private ICheckoutActivity checkoutActivity;

        /// <summary>
        /// ICommand object for the Loaded event signal used in XAML "behaviors" object
        /// </summary>
        public ICommand ViewLoadedCommand { get; private set; }

        /// <summary>
        /// ICommand object for the Unoaded event signal used in XAML "behaviors" object
        /// </summary>
        public ICommand ViewUnloadedCommand { get; private set; }

        /// <summary>
        /// ICommand object for the cancel button
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// ICommand object for the sign in button
        /// </summary>
        public ICommand RegisterCommand { get; private set; }

        /// <summary>
        /// ICommand object for the last name eye button
        /// </summary>
        public ICommand LastNameVisibleCommand { get; private set; }

        /// <summary>
        /// ICommand object for the room number eye button
        /// </summary>
        public ICommand RoomNumberVisibleCommand { get; private set; }

        /// <summary>
        /// Public static properties used to match the text box names
        /// </summary>
        private PropertyInfo[] propertyInfos;

        /// <summary>
        /// Hide and show password for teh PIN number
        /// </summary>
        private Dictionary<string, string> HideEntryForPasswords;

        /// <summary>
        /// Keep the PIN numbers stored 
        /// </summary>
        public Dictionary<string, string> NumberEntryForPasswords;

        /// <summary>
        /// Account name
        /// </summary>
        public string? AccountName = null;

        /// <summary>
        /// Bool variable for showing the error messages
        /// </summary>
        public bool isMessageVisible = false;

        /// <summary>
        /// Last keyboard message received for a hidden entry
        /// </summary>
        private KeyboardWindowMessage CopyforPin;

        /// <summary>
        /// Phone number validator
        /// </summary>
        private PhoneAttribute phoneNumberValidator;

        /// <summary>
        /// Email address validator
        /// </summary>
        private EmailAddressAttribute emailValidator;

        /// <summary>
        /// Timer for collapsing the error message
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// Remaining ticks before the error message is collapsed
        /// </summary>
        private double Countdown;

        /// <summary>
        /// Name of the text box the keyboard is writing to
        /// </summary>
        private string SelectedTextBox = string.Empty;

        /// <summary>
        /// Text of the text box the keyboard is writing to
        /// </summary>
        private string SelectedTextBoxText = string.Empty;

        /// <summary>
        /// View model class for Room charge view class of UI
        /// </summary>
        /// <param name="sessionService"></param>
        /// <param name="languageService"></param>
        /// <param name="deviceService"></param>
        public RoomChargeViewModel(ISessionService sessionService, ILanguageService languageService, IDeviceService deviceService)
        {
            this.languageService = languageService;
            this.sessionService = sessionService;
            this.deviceService = deviceService;

            // Loaded registers with WeakReferenceMessenger and Unloaded unregisters, so the two
            // must fire in pairs.
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            CancelCommand = new RelayCommand(Cancel);
            RegisterCommand = new RelayCommand(Register);
            RoomNumberVisibleCommand = new RelayCommand(RoomNumberVisible);
            LastNameVisibleCommand = new RelayCommand(LastNameVisible);
            // Only public static properties are collected. TextBoxNameUpdate compares the
            // keyboard's text box name against these names.
            propertyInfos = typeof(RoomChargeViewModel).GetProperties(BindingFlags.Static | BindingFlags.Public);

            phoneNumberValidator = new PhoneAttribute();
            emailValidator = new EmailAddressAttribute();
            // Must stay Collapsed at this point: the setter starts the timer when the value is
            // Visible, and the timer is only created below.
            EntryErrorTextVisibility = Visibility.Collapsed;

            // Countdown doubles as the interval. The timer fires every 45 ms and the message
            // collapses after 45 ticks, about 45 × 45 = 2025 ms after being shown.
            Countdown = 45;
            // AutoReset stays at its default of true, so Elapsed repeats until
            // TimeoutTimer_Elapsed or Unloaded stops it.
            timer = new System.Timers.Timer(Countdown);
            timer.Elapsed += TimeoutTimer_Elapsed;


        }
    }
}
