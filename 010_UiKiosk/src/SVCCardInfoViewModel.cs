/*
 * Drives the card-number step of the stored-value card registration dialog. ViewLoaded fetches the
 * registration activity and reads the auto-fill setting to show exactly one of two entry fields:
 * the full number, or the auto field whose digits sit between CardPrefix and CardLast3. It also
 * loads localized texts, restores PrevRegistration or creates a fresh SVCRegistration, and focuses
 * the visible field after a delay. LostFocus validates the field named by its parameter and keeps
 * a digits-only cardNumber. Next hands that number and the Registration to SVCUserInfoViewModel
 * and requests the user-info control. ViewLoaded must run first, because GotFocus, LostFocus, Next
 * and Cancel all use state it sets.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Language;
using Service.Middleware;
using Service.Session;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class SVCCardInfoViewModel : ObservableObject
    {

        #region Member Variables

        string _bannerMessage;
        string _instructions;
        string _cardPrefix;
        string _cardLast3;
        Visibility _cardFullVisible;
        Visibility _cardAutoVisible;
        bool _isFullNumberFocused;
        bool _isAutoNumberFocused;

        /// <summary>
        /// Registration is the entry being built; a non-null PrevRegistration at load time replaces
        /// the fresh one, so earlier input is shown again.
        /// </summary>
        SVCRegistration _registration;
        SVCRegistration _prevRegistration;

        string _cancelText;
        string _nextText;

        /// <summary>
        /// Digits-only card number built by LostFocus; it is reset to empty before each validation,
        /// so a failed validation leaves it empty and blocks Next.
        /// </summary>
        string cardNumber;

        /// <summary>
        /// Assigned only in ViewLoaded, and Cancel passes it to sessionService.Complete, so Cancel
        /// expects the view to have loaded.
        /// </summary>
        ISVCRegistrationActivity svcRegistrationActivity;

        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        private readonly IConfigurationService configurationService;

        #endregion

        #region Commands

        public ICommand NextCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand GotFocusCommand { get; private set; }

        public ICommand LostFocusCommand { get; private set; }

        public ICommand ViewLoadedCommand { get; private set; }

        public ICommand ViewUnloadedCommand { get; private set; }

        #endregion

        #region Public Properties

        public string BannerMessage
        {
            get
            {
                return _bannerMessage;
            }
            set
            {
                _bannerMessage = value;
                OnPropertyChanged("BannerMessage");
            }
        }

        public string Instructions
        {
            get
            {
                return _instructions;
            }
            set
            {
                _instructions = value;
                OnPropertyChanged("Instructions");
            }
        }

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

        public string CardLast3
        {
            get
            {
                return _cardLast3;
            }
            set
            {
                _cardLast3 = value;
                OnPropertyChanged("CardLast3");
            }
        }

        public Visibility CardFullVisible
        {
            get
            {
                return _cardFullVisible;
            }
            set
            {
                _cardFullVisible = value;
                OnPropertyChanged("CardFullVisible");
            }
        }

        public Visibility CardAutoVisible
        {
            get
            {
                return _cardAutoVisible;
            }
            set
            {
                _cardAutoVisible = value;
                OnPropertyChanged("CardAutoVisible");
            }
        }

        public bool IsFullNumberFocused
        {
            get
            {
                return _isFullNumberFocused;
            }
            set
            {
                _isFullNumberFocused = value;
                OnPropertyChanged("IsFullNumberFocused");
            }
        }

        public bool IsAutoNumberFocused
        {
            get
            {
                return _isAutoNumberFocused;
            }
            set
            {
                _isAutoNumberFocused = value;
                OnPropertyChanged("IsAutoNumberFocused");
            }
        }

        public SVCRegistration Registration
        {
            get
            {
                return _registration;
            }
            set
            {
                _registration = value;
                OnPropertyChanged("Registration");
            }
        }

        public SVCRegistration PrevRegistration
        {
            get
            {
                return _prevRegistration;
            }
            set
            {
                _prevRegistration = value;
                OnPropertyChanged("PrevRegistration");
            }
        }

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

        public string NextText
        {
            get
            {
                return _nextText;
            }
            set
            {
                _nextText = value;
                OnPropertyChanged("NextText");
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Commands are bound here, and PrevRegistration starts null, so the first load always
        /// builds a new SVCRegistration.
        /// </summary>
        public SVCCardInfoViewModel(ISessionService session, ILanguageService lngSvc, IConfigurationService configurationService)
        {

            //
            // Instantiate commands
            // 
            NextCommand = new RelayCommand(Next);
            CancelCommand = new RelayCommand(Cancel);
            GotFocusCommand = new RelayCommand<string>(GotFocus);
            LostFocusCommand = new RelayCommand<string>(LostFocus);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);

            sessionService = session;
            PrevRegistration = null;
            languageService = lngSvc;
            this.configurationService = configurationService;
        }
        #endregion

        #region Event Handlers

        private async void ViewLoaded()
        {
            // Both focus flags start false so that only the field chosen after the delay becomes
            // focused.
            IsAutoNumberFocused = false;
            IsFullNumberFocused = false;
            svcRegistrationActivity = sessionService.GetActivity<ISVCRegistrationActivity>(true);
            bool cardRegistrationAutoFill = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDREGISTRATIONAUTOFILL, true);
            // Auto-fill on shows the auto field and collapses the full field; auto-fill off does
            // the reverse, so exactly one is visible.
            CardFullVisible = cardRegistrationAutoFill ? Visibility.Collapsed : Visibility.Visible;
            CardAutoVisible = cardRegistrationAutoFill ? Visibility.Visible : Visibility.Collapsed;

            BannerMessage = languageService.GetValue("FILL_IN_CARD_NUMBER_AND_SECURITY_CODE");
            Instructions = cardRegistrationAutoFill ? languageService.GetValue("CARD_REGISTRATION_INSTRUCTIONS_AUTO") : languageService.GetValue("CARD_REGISTRATION_INSTRUCTIONS");
            CancelText = languageService.GetValue("CANCEL");
            NextText = languageService.GetValue("NEXT");

            // On a restore, cardNumber is not reset and keeps the value from the last LostFocus,
            // so Next can succeed without new input; a fresh registration clears it.
            if (PrevRegistration != null)
            {
                Registration = PrevRegistration;
            }
            else
            {
				Registration = new SVCRegistration(languageService);
				cardNumber = string.Empty;
            }

            //Workaround Timing issues with the Window opening and focusing on the Textbox
            await Task.Delay(250);

			// Runs after the delay, and sets true only the flag that matches the visible field.
			IsAutoNumberFocused = cardRegistrationAutoFill ? true : false; 
			IsFullNumberFocused = !cardRegistrationAutoFill;
		}

        /// <summary>
        /// Clearing here means a later load starts with a fresh registration unless
        /// PrevRegistration is set again before it.
        /// </summary>
        private void ViewUnloaded()
        {
            PrevRegistration = null;
        }

        /// <summary>
        /// The parameter names the field for Registration.ClearField, so a field is emptied each
        /// time it gains focus; Registration must already exist from ViewLoaded.
        /// </summary>
        private async void GotFocus(string value)
        {
            Registration.ClearField(value);

            //Workaround Timing issues with the Window opening and focusing on the TextBox
            await Task.Delay(250);
        }

        /// <summary>
        /// A null or empty parameter does nothing; the two card fields also rebuild cardNumber, and
        /// any other name is only validated.
        /// </summary>
        private void LostFocus(string value)
        {
            //if we were passed a valid parameter, validate the existing value
            if (!string.IsNullOrEmpty(value))
            {
                // Example: "4111 1111 1111 1111" passes validation, and keeping only digits gives
                // "4111111111111111" (16 digits, kept whole).
                if (value == "CardNumberFull")
                {
                    cardNumber = String.Empty;
                    //check if there are any errors
                    if (Registration.Validate(value) == SVCRegistrationErrors.NoError)
                    {
                        cardNumber = new string(Registration.CardNumberFull.Where(char.IsDigit).ToArray());
                        //also check for more than max number of digits without a validation error
                        if (cardNumber.Length > 19)
                        {
                            // At most 19 digits are kept: a 20-digit result keeps its first 19 and
                            // drops the last.
                            cardNumber = cardNumber.Substring(0, 19);
                        }
                    }
                }
                else if (value == "CardNumberAuto")
                {
                    cardNumber = String.Empty;
                    //check if there are any errors
                    if (Registration.Validate(value) == SVCRegistrationErrors.NoError)
                    {
                        // Only the middle digits come from the user here, capped at 12. Example:
                        // "1234-5678-9012-34" gives 14 digits, cut to "123456789012".
                        string cardNumberTemp = new string(Registration.CardNumberAuto.Where(char.IsDigit).ToArray());
                        //also check for more than max number of digits without a validation error
                        if (cardNumberTemp.Length > 12)
                        {
                            cardNumberTemp = cardNumberTemp.Substring(0, 12);
                        }
                        // The full number is the prefix, the capped middle digits and the last
                        // three, joined; a null prefix or suffix joins as empty text in C#.
                        cardNumber = CardPrefix + cardNumberTemp + CardLast3;
                    }
                }
                else
                {
                    //Validate the given field
                    Registration.Validate(value);
                }
            }
        }

        /// <summary>
        /// Both checks must pass: cardNumber must be non-empty, so a card field lost focus after
        /// passing validation, and the "CSV" field must validate now.
        /// </summary>
        private void Next ()
        {
            //Validate that the entered card # is valid
            if (!string.IsNullOrEmpty(cardNumber) && 
                Registration.Validate("CSV") == SVCRegistrationErrors.NoError) 
            {
                //If so create the instance and pass the Registration that has been built thus far.
                SVCUserInfoViewModel viewModel = App.Current.Services.GetService<SVCUserInfoViewModel>();
                // The registration is passed as the same object, so the user-info step continues
                // from the values entered here.
                viewModel.CardNumber = cardNumber;
                viewModel.Registration = Registration;
                // The dialog host receives this message and shows SVCUserInfoControl; the
                // notification text identifies the request.
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(SVCUserInfoControl), Notification = "GetUserInfo" });
            }
        }

        /// <summary>
        /// Completing before sending the close message ends the activity even if nothing handles
        /// the message.
        /// </summary>
        private void Cancel()
        {
            //Complete the registrartion activtiy.
            sessionService.Complete(svcRegistrationActivity, null);

            //Close the SVC Registration Window.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = null, Notification = "CloseSVCRegistration" });
        }

        #endregion
    }
}
