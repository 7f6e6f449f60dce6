/*
 * Drives the last step of stored value card registration, where the user checks the entered
 * details and submits them. The view's loaded command localizes every label, shows the confirm
 * panel and subscribes to the stored value activity's result events, and the unloaded command
 * removes those handlers. Submit builds a CardRegistration from Registration and CardNumber, shows
 * the processing panel and passes the request to the activity. The activity's success or failure
 * event later switches the view to the completed panel with a message. OK and Cancel both complete
 * the activity and ask the host to close the registration dialog, while Previous returns the
 * current data to the user info screen.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;

namespace Ui.Kiosk
{
    public class SVCConfirmationViewModel : ObservableObject
    {
        #region Technical - Fields

        private string _bannerMessage;
        private string _finshedMessage;
        private string _cardMessage;
        private string _cardNumber;

        /// <summary>
        /// Three of these toggle panels and three toggle buttons. Every method that sets them makes
        /// exactly one of ConfirmVisible, ProcessingVisible and CompletedVisible Visible, so the
        /// view is always in the confirm, processing or completed state.
        /// </summary>
        private Visibility _confirmVisible;
        private Visibility _processingVisible;
        private Visibility _completedVisible;
        private Visibility _okVisible;
        private Visibility _cancelPrevVisible;
        private Visibility _submitVisible;

        /// <summary>
        /// Holds the details gathered on earlier screens. Submit and Previous both read it, so it
        /// must be assigned before either command runs.
        /// </summary>
        private SVCRegistration _registration;
        private string _cardNumberText;
        private string _securityCodeText;
        private string _nameText;
        private string _passwordText;
        private string _processingText;

        private string _cancelText;
        private string _goBackText;
        private string _okText;
        private string _submitText;
        private ISVCRegistrationActivity svcRegistrationActivity;
        private ISessionService sessionService;
        private ILanguageService languageService;
        /// <summary>
        /// Set only in ViewLoaded, and used by the result handlers, Submit and Cancel, so those
        /// commands depend on the view having loaded first.
        /// </summary>
        private IStoredValueActivity storedValueActivity;

        #endregion

        #region Properties

        public ICommand OKCommand { get; private set; }
        public ICommand NextCommand { get; private set; }
        public ICommand PreviousCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public string BannerMessage
        {
            get => _bannerMessage;
            set
            {
                _bannerMessage = value;
                OnPropertyChanged("BannerMessage");
            }
        }

        /// <summary>
        /// Text shown on the completed panel; the result handlers fill it from the transaction
        /// outcome.
        /// </summary>
        public string FinshedMessage
        {
            get => _finshedMessage;
            set
            {
                _finshedMessage = value;
                OnPropertyChanged("FinshedMessage");
            }
        }

        public string CardMessage
        {
            get => _cardMessage;
            set
            {
                _cardMessage = value;
                OnPropertyChanged("CardMessage");
            }
        }

        /// <summary>
        /// Card number sent with the registration. Submit copies it into the request rather than
        /// taking a card number from Registration.
        /// </summary>
        public string CardNumber
        {
            get => _cardNumber;
            set
            {
                _cardNumber = value;
                OnPropertyChanged("CardNumber");
            }
        }

        public Visibility ConfirmVisible
        {
            get => _confirmVisible;
            set
            {
                _confirmVisible = value;
                OnPropertyChanged(nameof(ConfirmVisible));
            }
        }

        public Visibility ProcessingVisible
        {
            get => _processingVisible;
            set
            {
                _processingVisible = value;
                OnPropertyChanged(nameof(ProcessingVisible));
            }
        }

        public Visibility CompletedVisible
        {
            get => _completedVisible;
            set
            {
                _completedVisible = value;
                OnPropertyChanged(nameof(CompletedVisible));
            }
        }

        public Visibility OKVisible
        {
            get => _okVisible;
            set
            {
                _okVisible = value;
                OnPropertyChanged(nameof(OKVisible));
            }
        }

        public Visibility CancelPrevVisible
        {
            get => _cancelPrevVisible;
            set
            {
                _cancelPrevVisible = value;
                OnPropertyChanged(nameof(CancelPrevVisible));
            }
        }

        public Visibility SubmitVisible
        {
            get => _submitVisible;
            set
            {
                _submitVisible = value;
                OnPropertyChanged(nameof(SubmitVisible));
            }
        }

        public SVCRegistration Registration
        {
            get => _registration;
            set
            {
                _registration = value;
                OnPropertyChanged("Registration");
            }
        }

        public string CardNumberText
        {
            get => _cardNumberText;
            set
            {
                _cardNumberText = value;
                OnPropertyChanged("CardNumberText");
            }
        }

        public string SecurityCodeText
        {
            get => _securityCodeText;
            set
            {
                _securityCodeText = value;
                OnPropertyChanged("SecurityCodeText");
            }
        }

        public string NameText
        {
            get => _nameText;
            set
            {
                _nameText = value;
                OnPropertyChanged("NameText");
            }
        }

        public string PasswordText
        {
            get => _passwordText;
            set
            {
                _passwordText = value;
                OnPropertyChanged("PasswordText");
            }
        }

        public string ProcessingText
        {
            get => _processingText;
            set
            {
                _processingText = value;
                OnPropertyChanged("ProcessingText");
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

        public string GoBackText
        {
            get => _goBackText;
            set
            {
                _goBackText = value;
                OnPropertyChanged("GoBackText");
            }
        }

        public string OKText
        {
            get => _okText;
            set
            {
                _okText = value;
                OnPropertyChanged("OKText");
            }
        }

        public string SubmitText
        {
            get => _submitText;
            set
            {
                _submitText = value;
                OnPropertyChanged("SubmitText");
            }
        }

        #endregion

        /// <summary>
        /// Only the session and language services are injected; the stored value activity is
        /// fetched later in ViewLoaded. NextCommand is the command that runs Submit.
        /// </summary>
        public SVCConfirmationViewModel(ISessionService session, ILanguageService lngSvc)
        {
            OKCommand = new RelayCommand(OK);
            NextCommand = new RelayCommand(Submit);
            PreviousCommand = new RelayCommand(Previous);
            CancelCommand = new RelayCommand(Cancel);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            sessionService = session;
            languageService = lngSvc;
        }

        #region Technical - Methods and event handle

        /// <summary>
        /// Resets the view to its starting state each time it loads. Labels come from the language
        /// service, with a colon appended to the name and password labels. The confirm panel and
        /// the cancel, back and submit buttons are shown, and OK is hidden. Then it fetches the
        /// stored value activity from the session and subscribes to its result events.
        /// </summary>
        private void ViewLoaded()
        {
            BannerMessage = languageService.GetValue("REGISTRATION_CONFIRM_INFO");
            CardNumberText = languageService.GetValue("CARD_LABEL");
            SecurityCodeText = languageService.GetValue("SECURITYCODE_LABEL");
            NameText = languageService.GetValue("NAME") + ":";
            PasswordText = languageService.GetValue("PASSWORD") + ":";
            ProcessingText = languageService.GetValue("PROCESSING");
            CancelText = languageService.GetValue("CANCEL");
            GoBackText = languageService.GetValue("GO_BACK");
            OKText = languageService.GetValue("OK");
            SubmitText = languageService.GetValue("SUBMIT");
            ConfirmVisible = Visibility.Visible;
            ProcessingVisible = Visibility.Collapsed;
            CompletedVisible = Visibility.Collapsed;
            OKVisible = Visibility.Collapsed;
            CancelPrevVisible = Visibility.Visible;
            SubmitVisible = Visibility.Visible;

            // Each load subscribes again, so ViewUnloaded must remove the same handlers or later
            // results would be handled more than once.
            storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(switchFocus: true);
            storedValueActivity.GetInfoSuccess += StoredValueActivity_GetInfoSuccess;
            storedValueActivity.GetInfoFailure += StoredValueActivity_GetInfoFailure;
        }

        /// <summary>
        /// Detaches the handlers added in ViewLoaded and relies on storedValueActivity having been
        /// set there.
        /// </summary>
        private void ViewUnloaded()
        {
            storedValueActivity.GetInfoSuccess -= StoredValueActivity_GetInfoSuccess;
            storedValueActivity.GetInfoFailure -= StoredValueActivity_GetInfoFailure;
        }

        /// <summary>
        /// Shows a failure outcome on the completed panel. Dispatcher.Invoke runs the updates on
        /// the UI thread and blocks the raising thread until they finish.
        /// </summary>
        private void StoredValueActivity_GetInfoFailure(object sender, TransactionData e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // TIMEOUT shows the localized timeout text, ERROR shows the message carried by the
                // transaction in upper case, and any other result falls back to the generic
                // localized error text. Every branch brings back the cancel and back buttons so
                // the user can leave or go back.
                switch (e.TransactionResult)
                {
                    case "TIMEOUT":
                        FinshedMessage = languageService.GetValue("REGISTRATION_TIMEOUT");
                        CancelPrevVisible = Visibility.Visible;
                        break;
                    case "ERROR":
                        FinshedMessage = e.Message.ToUpper();
                        CancelPrevVisible = Visibility.Visible;
                        break;
                    default:
                        FinshedMessage = languageService.GetValue("ERROR");
                        CancelPrevVisible = Visibility.Visible;
                        break;
                }

                ConfirmVisible = Visibility.Collapsed;
                ProcessingVisible = Visibility.Collapsed;
                CompletedVisible = Visibility.Visible;
            });
            
        }

        /// <summary>
        /// Shows a success outcome. A result of exactly SUCCESS displays the message returned with
        /// the transaction, and any other result shows the localized thank-you text. Both cases
        /// reveal the OK button before switching to the completed panel.
        /// </summary>
        private void StoredValueActivity_GetInfoSuccess(object sender, TransactionData e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (e.TransactionResult == "SUCCESS")
                {
                    FinshedMessage = e.Message;
                    OKVisible = Visibility.Visible;
                }
                else
                {
                    FinshedMessage = languageService.GetValue("THANK_YOU");
                    OKVisible = Visibility.Visible;
                }

                ConfirmVisible = Visibility.Collapsed;
                ProcessingVisible = Visibility.Collapsed;
                CompletedVisible = Visibility.Visible;
            });
        }
        #endregion
        /// <summary>
        /// Runs from NextCommand. It hides every button and shows only the processing panel, so
        /// nothing can be pressed until a result event arrives and sets the completed panel.
        /// </summary>
        private async void Submit()
        {
            ConfirmVisible = Visibility.Collapsed;
            ProcessingVisible = Visibility.Visible;
            CompletedVisible = Visibility.Collapsed;
            BannerMessage = string.Empty;
            CancelPrevVisible = Visibility.Collapsed;
            SubmitVisible = Visibility.Collapsed;
            OKVisible = Visibility.Collapsed;

            // The account name goes to exactly one contact field. When EmailIsAccountName is true,
            // it becomes EmailAddress, MobileNumber is empty and the type is Email. Otherwise it
            // becomes MobileNumber, EmailAddress is empty and the type is Phone.
            CardRegistrationCommunicationType method = Registration.EmailIsAccountName ? CardRegistrationCommunicationType.Email : CardRegistrationCommunicationType.Phone;
            string mobileNumber = Registration.EmailIsAccountName ? string.Empty : Registration.AccountName;
            string emailAddress = Registration.EmailIsAccountName ? Registration.AccountName : string.Empty;
            CardRegistration newReg = new CardRegistration
            {
                CardSecurityCode = Registration.CardSecurityCode,
                CardNumber = CardNumber,
                CommunicationType = method,
                EmailAddress = emailAddress,
                FirstName = Registration.FirstName,
                LastName = Registration.LastName,
                MobileNumber = mobileNumber,
                Password = Registration.Password
            };

            // The request is sent one second after the processing panel appears. Because this is
            // an async void command, the method returns to its caller at this await.
            await Task.Delay(1000);

            TransactionData transactionData = new TransactionData();
            transactionData.CardRegistration = newReg;
            // Nothing here reads a result; the view changes state only when the activity raises
            // GetInfoSuccess or GetInfoFailure.
            storedValueActivity.RegisterMoreCard(transactionData);
        }

        /// <summary>
        /// OK needs no separate handling: after a result it completes the activity and closes the
        /// dialog just as Cancel does.
        /// </summary>
        private void OK()
        {
            Cancel();
        }

        /// <summary>
        /// Hands Registration back to the user info view model obtained from the service container
        /// and sets isNewData. It then asks the dialog host to show SVCUserInfoControl with the
        /// GoBack notification. The activity is not completed here.
        /// </summary>
        private void Previous()
        {
            SVCUserInfoViewModel userinfo = App.Current.Services.GetService<SVCUserInfoViewModel>();
            userinfo.PrevRegistration = Registration;
            userinfo.isNewData = true;
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(SVCUserInfoControl), Notification = "GoBack" });
        }

        /// <summary>
        /// Completes the stored value activity in the session, then sends CloseSVCRegistration with
        /// no control type to close the registration dialog. OK also ends here.
        /// </summary>
        private void Cancel()
        {
            sessionService.Complete(storedValueActivity);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = null, Notification = "CloseSVCRegistration" });
        }
    }
}
