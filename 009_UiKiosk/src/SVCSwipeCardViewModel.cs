/*
 * Waits for a stored value card swipe during registration and turns it into the card details for
 * the next screen. Loading the view fetches the registration activity from the session and
 * subscribes to its CardSwiped event, and unloading removes that handler. A swipe with usable data
 * puts the card prefix and last three characters into SVCCardInfoViewModel and asks the dialog
 * host to show SVCCardInfoControl. An empty or malformed swipe leaves the view waiting and shows
 * an invalid-card message. Cancel completes the activity and closes the registration dialog.
 */
using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;

namespace Ui.Kiosk
{
    public class SVCSwipeCardViewModel : ObservableObject
    {
        private NLog.Logger logger = LogManager.GetCurrentClassLogger();

        #region Technical - Fields

        private string _startMessage;
        private string _cardPrefix;
        private string _cardLast4;
        private string _cancelText;
        private string cardNumber;
        private ICreditHandlerService creditHandler;
        private ISVCRegistrationActivity svcRegistrationActivity;
        private IDeviceService deviceService;
        private ISessionService sessionService;
        private System.Timers.Timer CompletedTimer;
        private ILanguageService languageService;
        private int CurrentStep = 1;

        #endregion

        #region Properties

        public ICommand CancelCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public string StartMessage
        {
            get => _startMessage;
            set
            {
                _startMessage = value;
                OnPropertyChanged("StartMessage");
            }
        }

        public string CardPrefix
        {
            get => _cardPrefix;
            set
            {
                _cardPrefix = value;
                OnPropertyChanged("CardPrefix");
            }
        }

        public string CardLast4
        {
            get => _cardLast4;
            set
            {
                _cardLast4 = value;
                OnPropertyChanged("CardLast4");
            }
        }

        public string CancelText
        {
            get => _cancelText;
            set
            {
                _cancelText = value;
                OnPropertyChanged("CancelText");
            }
        }

        #endregion

        public SVCSwipeCardViewModel(IDeviceService devSvc, ISessionService session, ILanguageService lngSvc)
        {
            deviceService = devSvc;
            sessionService = session;
            languageService = lngSvc;
            CancelCommand = new RelayCommand(Cancel);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        #region Technical - Methods and event handle

        /// <summary>
        /// Subscribes on every load, paired with the removal in ViewUnloaded. ViewLoaded must run
        /// first, both so swipes reach the handler and so ViewUnloaded has an activity to detach
        /// from.
        /// </summary>
        private void ViewLoaded()
        {
            svcRegistrationActivity = sessionService.GetActivity<ISVCRegistrationActivity>(withinCurrentContext: true);
            svcRegistrationActivity.CardSwiped += SvcRegistrationActivity_CardSwiped;
            StartMessage = languageService.GetValue("SWIPE_STORED_VALUE_CARD_TO_BEGIN");
            CancelText = languageService.GetValue("CANCEL");
        }

        private void ViewUnloaded()
        {
            svcRegistrationActivity.CardSwiped -= SvcRegistrationActivity_CardSwiped;
        }

        /// <summary>
        /// Ends the registration activity in the session and sends the same CloseSVCRegistration
        /// message the confirmation view uses, with no control type.
        /// </summary>
        private void Cancel()
        {
            sessionService.Complete(svcRegistrationActivity);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = null, Notification = "CloseSVCRegistration" });
        }

        /// <summary>
        /// Handles each swipe string from the activity. A rejected swipe stays on this screen and
        /// only changes StartMessage, so the user can swipe again. The localized invalid-card text
        /// receives Environment.NewLine as its format argument.
        /// </summary>
        private void SvcRegistrationActivity_CardSwiped(object sender, string e)
        {
            if (string.IsNullOrEmpty(e))
            {
                cardNumber = string.Empty;
                StartMessage = string.Format(languageService.GetValue("INVALID_CARD_DETECTED"), Environment.NewLine);
                return;
            }

            // Fetched before validation; the prefix and last three characters are set on whatever
            // instance the service container returns.
            SVCCardInfoViewModel cardinfo = App.Current.Services.GetService<SVCCardInfoViewModel>();
            // The prefix is the 4 characters after the first ';', and the last three are the 3
            // characters before the first '='. For example, ";1234567890=..." gives "1234" and
            // "890". With no ';', IndexOf returns -1 and the prefix starts at index 0. With no
            // '=', fewer than 3 characters before it, or too short a prefix, the invalid-card
            // message is shown instead.
            int prefixStart = e.IndexOf(';') + 1;
            int separator = e.IndexOf('=');
            if (prefixStart + 4 > e.Length || separator < 3)
            {
                cardNumber = string.Empty;
                StartMessage = string.Format(languageService.GetValue("INVALID_CARD_DETECTED"), Environment.NewLine);
                return;
            }
            cardinfo.CardPrefix = e.Substring(prefixStart, 4);
            cardinfo.CardLast3 = e.Substring(separator - 3, 3);

            // The navigation message is sent through Dispatcher.Invoke, so it goes out on the UI
            // thread and the swipe handler waits until it has been delivered.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(SVCCardInfoControl), Notification = "GetCardNumbers" });
            });
        
        }

        #endregion
    }
}
