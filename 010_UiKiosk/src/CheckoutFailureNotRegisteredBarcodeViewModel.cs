/*
 * Backs the dialog shown when checkout fails for a barcode with no registered account. It offers
 * to register a new account or to return to the cart. Transaction must be set by the caller before
 * MyAccount runs, since MyAccount copies its stored-value data into a new lookup transaction.
 * MyAccount then starts a stored-value lookup through the session's stored value activity.
 * ViewUnloaded clears Transaction, so each showing needs it assigned afresh.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using Service.CreditHandler;
using Service.Language;
using Service.Session;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class CheckoutFailureNotRegisteredBarcodeViewModel : ObservableObject
    {
        #region Commands

        public ICommand MyAccountCommand { get; private set; }
        public ICommand EditCartCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        #endregion

        #region Bound Properties

        string _insufficientFundsMessage;
        public string InsufficientFundsMessage
        {
            get { return _insufficientFundsMessage; }
            set
            {
                _insufficientFundsMessage = value;
                OnPropertyChanged("InsufficientFundsMessage");
            }
        }

        string _myAccountText;

        public string MyAccountText
        {
            get { return _myAccountText; }
            set { _myAccountText = value; OnPropertyChanged("MyAccountText"); }
        }

        string _editCartText;
        public string EditCartText
        {
            get { return _editCartText; }
            set { _editCartText = value; OnPropertyChanged("EditCartText"); }
        }

        #endregion


        /// <summary>
        /// Assigned from outside before the dialog is used, and reset to null on unload.
        /// </summary>
        public TransactionData Transaction { get; set; }

        readonly ISessionService sessionService;
        readonly ICreditHandlerService creditHandlerService;
        readonly ILanguageService languageService;

        public CheckoutFailureNotRegisteredBarcodeViewModel(ISessionService sessionService, ICreditHandlerService creditHandlerService, ILanguageService lngSvc)
        {
            this.sessionService = sessionService;
            this.creditHandlerService = creditHandlerService;
            languageService = lngSvc;
            MyAccountCommand = new RelayCommand<object>(MyAccount);
            EditCartCommand = new RelayCommand<object>(EditCart);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        private void ViewUnloaded()
        {
            Transaction = null;
        }

        private void ViewLoaded()
        {
            string storedValueName = creditHandlerService.GetStoredValueName();
            // The stored value name from the credit handler fills the {0} placeholder of the
            // localized template.
            InsufficientFundsMessage = string.Format(languageService.GetValue("CHECKOUT_NOTREGISTERED_MESSAGE"), storedValueName);
            MyAccountText = languageService.GetValue("REGISTER_NEW_ACCOUNT");
            // The edit-cart button is labelled with the generic CANCEL text; pressing it sends the
            // EditCart notification.
            EditCartText = languageService.GetValue("CANCEL");
        }

        /// <summary>
        /// Builds a new StoredValueLookup transaction carrying the stored-value fields of the
        /// failed transaction, passes it to the stored value activity, and then requests the
        /// account info. Transaction is read both here and in the branch below, so it must not be
        /// null when this command runs.
        /// </summary>
        private void MyAccount(object obj)
        {
            IStoredValueActivity storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(true);
            
            var td = new TransactionData()
            {
                TransactionType = TransactionType.StoredValueLookup
            };
            td.CopyStoredValue(Transaction);
            storedValueActivity.SetTransaction(td);

            // Only a transaction whose Message is exactly "This is a ELBENEXCard" takes this branch.
            // It tags the lookup "ELBENEXCardInfo" and sets isConvertingBarcode, which the PIN
            // dialog's Cancel clears again. Client must be a VeCashCard here.
            if(Transaction.Message == "This is a ELBENEXCard")
            {
                td.Message = "ELBENEXCardInfo";
                (creditHandlerService.Client as VeCashCard).isConvertingBarcode = true;
            }
            storedValueActivity.GetInfo(true);
        }


        /// <summary>
        /// Leaves the dialog by notifying the host with EditCart; no session activity is completed
        /// here.
        /// </summary>
        private void EditCart(object obj)
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { Notification = "EditCart" });

        }
    }
}
