using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    /// <summary>
    /// Registration step where the shopper swipes a stored-value card. A valid swipe fills
    /// SVCCardInfoViewModel and moves the dialog on to the card info screen.
    /// </summary>
    public class SVCSwipeCardViewModel : ObservableObject
    {
        Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// A command whenever the CANCEL button is clicked
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// A command whenever the view is loaded
        /// </summary>
        public ICommand ViewLoadedCommand { get; private set; }

        /// <summary>
        /// A command whenever the view is unloaded
        /// </summary>
        public ICommand ViewUnloadedCommand { get; private set; }
        
        private string _cardPrefix;

        /// <summary>
        /// Gets and sets a card prefix
        /// </summary>
        public string CardPrefix
        {
            get
            {
                return _cardPrefix;
            }
            set
            {
                _cardPrefix = value;
                OnPropertyChanged("CardPrefix");
            }
        }

        private string _cardLast4;

        /// <summary>
        /// Gets and sets a card last 4
        /// </summary>
        public string CardLast4
        {
            get
            {
                return _cardLast4;
            }
            set
            {
                _cardLast4 = value;
                OnPropertyChanged("CardLast4");
            }
        }

        private string _startMessage;

        /// <summary>
        /// Gets and sets the start message
        /// </summary>
        public string StartMessage
        {
            get
            {
                return _startMessage;
            }
            set
            {
                _startMessage = value;
                OnPropertyChanged("StartMessage");
            }
        }

        private string _cancelText;

        /// <summary>
        /// Gets and sets the Cancel button dispaly text
        /// </summary>
        public string CancelText
        {
            get
            {
                return _cancelText;
            }
            set
            {
                _cancelText = value;
                OnPropertyChanged("CancelText");
            }
        }

        /// <summary>
        /// Holds the card number
        /// </summary>
        private string cardNumber;

        /// <summary>
        /// The credit handler service
        /// </summary>
        private ICreditHandlerService creditHandler;

        /// <summary>
        /// The session activity
        /// </summary>
        private ISVCRegistrationActivity svcRegistrationActivity;

        /// <summary>
        /// The device service
        /// </summary>
        private IDeviceService deviceService;

        /// <summary>
        /// The session service
        /// </summary>
        private ISessionService sessionService;

        /// <summary>
        /// The completion timer
        /// </summary>
        Timer CompletedTimer;

        /// <summary>
        /// The language service
        /// </summary>
        private ILanguageService languageService;

        /// <summary>
        /// The current step
        /// </summary>
        private int CurrentStep = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="devSvc"></param>
        /// <param name="session"></param>
        /// <param name="lngSvc"></param>
        public SVCSwipeCardViewModel(IDeviceService devSvc, ISessionService session, ILanguageService lngSvc)
        {
            deviceService = devSvc;
            sessionService = session;
            languageService = lngSvc;

            CancelCommand = new RelayCommand(Cancel);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        /// <summary>
        /// When the function is loaded
        /// </summary>
        private void ViewLoaded()
        {
            // The CardSwiped handler is attached here and detached in ViewUnloaded, so each
            // showing of the view holds exactly one subscription. ViewUnloaded depends on this
            // having run first.
            svcRegistrationActivity = sessionService.GetActivity<ISVCRegistrationActivity>(true);
            svcRegistrationActivity.CardSwiped += SvcRegistrationActivity_CardSwiped;

            StartMessage = languageService.GetValue("SWIPE_STORED_VALUE_CARD_TO_BEGIN");
            CancelText = languageService.GetValue("CANCEL");
        }

        /// <summary>
        /// Detach events
        /// </summary>
        private void ViewUnloaded()
        {
            svcRegistrationActivity.CardSwiped -= SvcRegistrationActivity_CardSwiped;
        }

        /// <summary>
        /// When the cancel button is clicked
        /// </summary>
        private void Cancel()
        {
            // The registration activity is completed before the dialog is told to close. A null
            // UserControlType with this notification loads no next screen.
            sessionService.Complete(svcRegistrationActivity);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = null, Notification = "CloseSVCRegistration" });
        }

        /// <summary>
        /// When a card has been swiped
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SvcRegistrationActivity_CardSwiped(object sender, string e)
        {
            // A null or empty swipe clears the stored number and shows the invalid-card message,
            // with Environment.NewLine filling the message's first placeholder. The shopper stays
            // on this screen.
            if (string.IsNullOrEmpty(e))
            {
                cardNumber = string.Empty;
                StartMessage = string.Format(languageService.GetValue("INVALID_CARD_DETECTED"), Environment.NewLine);
                return;
            }

            SVCCardInfoViewModel cardInfoViewModel = App.Current.Services.GetService<SVCCardInfoViewModel>();

            // Both parts are cut from the raw swipe text. For ";1234567890123456=..." the prefix
            // is the four characters after ';' ("1234") and the last three are the three before
            // '=' ("456"). With no ';' the prefix is taken from the start of the string. A swipe
            // with no '=', or too short for either part, shows the invalid-card message.
            try
            {
                cardInfoViewModel.CardPrefix = e.Substring(e.IndexOf(';') + 1, 4);
                cardInfoViewModel.CardLast3 = e.Substring(e.IndexOf('=') - 3, 3);
            }
            catch (ArgumentOutOfRangeException)
            {
                cardNumber = string.Empty;
                StartMessage = string.Format(languageService.GetValue("INVALID_CARD_DETECTED"), Environment.NewLine);
                return;
            }

            // Only the navigation message goes through the UI dispatcher, so the screen change
            // runs on the UI thread whichever thread raised CardSwiped. The card info properties
            // above are set on the caller's thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = (typeof(SVCCardInfoControl)), Notification = "GetCardNumbers" });
            }));
        }
    }
}
