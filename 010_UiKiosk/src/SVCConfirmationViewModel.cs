/*
 * Drives the confirmation step of the stored-value card registration dialog, where the user
 * reviews the entered data and submits, goes back or cancels. ViewLoaded loads localized labels,
 * fetches the registration activity and shows the confirm panel with Cancel/Previous and Submit.
 * NextCommand runs Submit, which switches the screen to the processing panel, derives the account
 * name and email from Registration, and waits one second. OK does the same as Cancel: it completes
 * the activity and asks the dialog host to close the registration window. Registration is never
 * assigned in this class, so it must be set from outside before Submit or Previous runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.Language;
using Service.Middleware;
using Service.Session;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class SVCConfirmationViewModel : ObservableObject
    {

        #region Member Variables

        private string _bannerMessage;
        private string _finshedMessage;
        private string _cardMessage;
        private string _cardNumber;

        private Visibility _confirmVisible;
        private Visibility _processingVisible;
        private Visibility _completedVisible;
        private Visibility _okVisible;

        private Visibility _cancelPrevVisible;
        private Visibility _submitVisible;

        SVCRegistration _registration;

        private string _cardNumberText;
        private string _securityCodeText;
        private string _nameText;
        private string _passwordText;
        private string _processingText;
        private string _cancelText;
        private string _goBackText;
        private string _okText;
        private string _submitText;

        /// <summary>
        /// Assigned only in ViewLoaded; Cancel and OK pass it to sessionService.Complete, so they
        /// expect the view to have loaded.
        /// </summary>
        ISVCRegistrationActivity svcRegistrationActivity;
        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;

        #endregion

        #region Commands

		public ICommand OKCommand { get; private set; }

		public ICommand NextCommand { get; private set; }

		public ICommand PreviousCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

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

		public string FinshedMessage
		{
			get
			{
				return _finshedMessage;
			}
			set
			{
				_finshedMessage = value;
				OnPropertyChanged("FinshedMessage");
			}
		}

		public string CardMessage
		{
			get
			{
				return _cardMessage;
			}
			set
			{
				_cardMessage = value;
				OnPropertyChanged("CardMessage");
			}
		}

		public string CardNumber
		{
			get
			{
				return _cardNumber;
			}
			set
			{
				_cardNumber = value;
				OnPropertyChanged("CardNumber");
			}
		}

		public Visibility ConfirmVisible
		{
			get
			{
				return _confirmVisible;
			}
			set
			{
				_confirmVisible = value;
				OnPropertyChanged("ConfirmVisible");
			}
		}

		public Visibility ProcessingVisible
		{
			get
			{
				return _processingVisible;
			}
			set
			{
				_processingVisible = value;
				OnPropertyChanged("ProcessingVisible");
			}
		}

		public Visibility CompletedVisible
		{
			get
			{
				return _completedVisible;
			}
			set
			{
				_completedVisible = value;
				OnPropertyChanged("CompletedVisible");
			}
		}

		public Visibility OKVisible
		{
			get
			{
				return _okVisible;
			}
			set
			{
				_okVisible = value;
				OnPropertyChanged("OKVisible");
			}
		}

		public Visibility CancelPrevVisible
		{
			get
			{
				return _cancelPrevVisible;
			}
			set
			{
				_cancelPrevVisible = value;
				OnPropertyChanged("CancelPrevVisible");
			}
		}

		public Visibility SubmitVisible
		{
			get
			{
				return _submitVisible;
			}
			set
			{
				_submitVisible = value;
				OnPropertyChanged("SubmitVisible");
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

		public string CardNumberText
		{
			get
			{
				return _cardNumberText;
			}
			set
			{
				_cardNumberText = value;
				OnPropertyChanged("CardNumberText");
			}
		}

		public string SecurityCodeText
		{
			get
			{
				return _securityCodeText;
			}
			set
			{
				_securityCodeText = value;
				OnPropertyChanged("SecurityCodeText");
			}
		}

		public string NameText
		{
			get
			{
				return _nameText;
			}
			set
			{
				_nameText = value;
				OnPropertyChanged("NameText");
			}
		}

		public string PasswordText
		{
			get
			{
				return _passwordText;
			}
			set
			{
				_passwordText = value;
				OnPropertyChanged("PasswordText");
			}
		}

		public string ProcessingText
		{
			get
			{
				return _processingText;
			}
			set
			{
				_processingText = value;
				OnPropertyChanged("ProcessingText");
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
		public string GoBackText
		{
			get
			{
				return _goBackText;
			}
			set
			{
				_goBackText = value;
				OnPropertyChanged("GoBackText");
			}
		}
		public string OKText
		{
			get
			{
				return _okText;
			}
			set
			{
				_okText = value;
				OnPropertyChanged("OKText");
			}
		}
		public string SubmitText
		{
			get
			{
				return _submitText;
			}
			set
			{
				_submitText = value;
				OnPropertyChanged("SubmitText");
			}
		}
		#endregion

		#region Constructor
		public SVCConfirmationViewModel(ISessionService session, ILanguageService lngSvc)
		{

			//
			// Instantiate commands
			// 
			OKCommand = new RelayCommand(OK);
			// NextCommand is bound to Submit, not to a method named Next.
			NextCommand = new RelayCommand(Submit);
			PreviousCommand = new RelayCommand(Previous);
			CancelCommand = new RelayCommand(Cancel);
			ViewLoadedCommand = new RelayCommand(ViewLoaded);
			ViewUnloadedCommand = new RelayCommand(ViewUnloaded);

			sessionService = session;
			languageService = lngSvc;
		} 
		#endregion

		#region Event Handlers

		/// <summary>
		/// Fetching the activity here rather than in the constructor means each load uses the
		/// activity current at that moment.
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
            
            //Request the current activity
            svcRegistrationActivity = sessionService.GetActivity<ISVCRegistrationActivity>(true);
			// Initial state on every load: confirm panel, Cancel/Previous and Submit visible;
			// processing, completed and OK collapsed.
			ConfirmVisible = Visibility.Visible;
			ProcessingVisible = Visibility.Collapsed;
			CompletedVisible = Visibility.Collapsed;
			OKVisible = Visibility.Collapsed;
			CancelPrevVisible = Visibility.Visible;
			SubmitVisible = Visibility.Visible;
		}

		private void ViewUnloaded()
		{
		}

		private async void Submit()
		{
			//Change GUI
			ConfirmVisible = Visibility.Collapsed;
			// Of all the panels and buttons, only the processing panel stays visible, so nothing
			// can be pressed again while it shows.
			ProcessingVisible = Visibility.Visible;
			CompletedVisible = Visibility.Collapsed;
			BannerMessage = string.Empty;
			CancelPrevVisible = Visibility.Collapsed;
			SubmitVisible = Visibility.Collapsed;
			OKVisible = Visibility.Collapsed;

			var accountName = Registration.EmailIsAccountName ? string.Empty : Registration.AccountName;
			var email = Registration.EmailIsAccountName ? Registration.AccountName : string.Empty;

			// Waits one second without blocking the UI thread; as async void, exceptions thrown
			// after this point do not reach the command caller.
			await Task.Delay(1000);
		}

		/// <summary>
		/// OK shares Cancel's steps, completing the activity and closing the registration window.
		/// </summary>
		private void OK()
		{
			Cancel();
		}

		/// <summary>
		/// Hands the current Registration to the user-info view model's PrevRegistration; this
		/// method sends no dialog message itself.
		/// </summary>
		private void Previous()
		{
			SVCUserInfoViewModel svcUserInfoViewModel = App.Current.Services.GetService<SVCUserInfoViewModel>();
			svcUserInfoViewModel.PrevRegistration = Registration;
		}

        /// <summary>
        /// Completes the activity before sending the close message, so the activity ends even if no
        /// window handles the message.
        /// </summary>
        private void Cancel()
        {
            //Complete the registration activity.
            sessionService.Complete(svcRegistrationActivity, null);

            //Close the SVC Registration Window.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = null, Notification = "CloseSVCRegistration" });
        }

        #endregion

	}
}
