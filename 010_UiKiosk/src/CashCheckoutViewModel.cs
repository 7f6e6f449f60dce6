/*
 * Drives the cash payment screen of the kiosk checkout. ViewLoaded takes a cash checkout activity
 * from the session and subscribes to its bill, success and failure events. It starts on a warning
 * panel; OK switches to the purchase panel, shows the cart total and inserted credit, and turns
 * bill acceptance on or off. Each inserted bill refreshes those figures, and once credit covers
 * the cart total acceptance is turned off. Checkout outcomes and Cancel are reported to the dialog
 * host as DialogWindowMessage notifications. ViewUnloaded unsubscribes and restores the warning
 * state, so it must follow a ViewLoaded that set the activity.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using Service.Configuration;
using Service.CreditHandler;
using Service.Language;
using Service.Session;
using Service.ShoppingCart;
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    class CashCheckoutViewModel : ObservableObject
    {
        #region Commands

        public ICommand CancelCommand { get; private set; }
        public ICommand OKCommand { get; private set; }
        public ICommand PurchaseCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        #endregion

        #region Bound Properties

        string _cashMessage;
        public string CashMessage
        {
            get { return _cashMessage; }
            set
            {
                _cashMessage = value;
                OnPropertyChanged("CashMessage");
            }
        }

        string _cashWarningTitle;
        public string CashWarningTitle
        {
            get { return _cashWarningTitle; }
            set
            {
                _cashWarningTitle = value;
                OnPropertyChanged("CashWarningTitle");
            }
        }

        string _cashWarningMessage;
        public string CashWarningMessage
        {
            get { return _cashWarningMessage; }
            set
            {
                _cashWarningMessage = value;
                OnPropertyChanged("CashWarningMessage");
            }
        }

        string _cashWarningAgreement;
        public string CashWarningAgreement
        {
            get { return _cashWarningAgreement; }
            set
            {
                _cashWarningAgreement = value;
                OnPropertyChanged("CashWarningAgreement");
            }
        }

        string _balanceMessage;
        public string BalanceMessage
        {
            get { return _balanceMessage; }
            set
            {
                _balanceMessage = value;
                OnPropertyChanged("BalanceMessage");
            }
        }

        string _balanceMessage1;
        public string BalanceMessage1
        {
            get { return _balanceMessage1; }
            set
            {
                _balanceMessage1 = value;
                OnPropertyChanged("BalanceMessage1");
            }
        }

        string _amountAddedMessage;
        public string AmountAddedMessage
        {
            get { return _amountAddedMessage; }
            set
            {
                _amountAddedMessage = value;
                OnPropertyChanged("AmountAddedMessage");
            }
        }

        string _cancelText;
        public string CancelText
        {
            get { return _cancelText; }
            set
            {
                _cancelText = value;
                OnPropertyChanged("CancelText");
            }
        }

        string _okText;
        public string OKText
        {
            get { return _okText; }
            set
            {
                _okText = value;
                OnPropertyChanged("OKText");
            }
        }

        string _payNowText;
        public string PayNowText
        {
            get { return _payNowText; }
            set
            {
                _payNowText = value;
                OnPropertyChanged("PayNowText");
            }
        }

        /// <summary>
        /// Grid column span for the button row. It is 2 while bills are still accepted and 1 once
        /// credit covers the cart; the view presumably shows a second button in the freed column.
        /// </summary>
        int _buttonColumnSpan;
        public int ButtonColumnSpan
        {
            get { return _buttonColumnSpan; }
            set
            {
                _buttonColumnSpan = value;
                OnPropertyChanged("ButtonColumnSpan");
            }
        }

        /// <summary>
        /// Toggles between the cash warning panel and the purchase panel; CashPurchaseVisible
        /// always takes the opposite value.
        /// </summary>
        Visibility _cashWarningVisible;
        public Visibility CashWarningVisible
        {
            get { return _cashWarningVisible; }
            set
            {
                _cashWarningVisible = value;
                OnPropertyChanged("CashWarningVisible");
            }
        }

        Visibility _cashPurchaseVisible;
        public Visibility CashPurchaseVisible
        {
            get { return _cashPurchaseVisible; }
            set
            {
                _cashPurchaseVisible = value;
                OnPropertyChanged("CashPurchaseVisible");
            }
        }

        public TransactionData currentTransaction { get; set; }


        #endregion
        #region Member Variables
        readonly ISessionService sessionService;
        /// <summary>
        /// Assigned in ViewLoaded, not in the constructor, so every handler and command relies on
        /// the view having loaded first.
        /// </summary>
        ICashCheckoutActivity cashCheckoutActivity;
        IShoppingCartService shoppingCartService;
        ILanguageService languageService;
        /// <summary>
        /// Currency-formatted strings of the cart total and available credit. OK and BillInserted
        /// both overwrite them before building the balance messages.
        /// </summary>
        string cartTotal;
        string ucbTotal;
        IConfigurationService configuration;

        #endregion
        #region Constructor/Loaded/Unloaded

        public CashCheckoutViewModel(ISessionService session, IShoppingCartService cart, ILanguageService lngSvc, IConfigurationService configuration)
        {
            sessionService = session;
            shoppingCartService = cart;
            languageService = lngSvc;
            this.configuration = configuration;
            CancelCommand = new RelayCommand(Cancel);
            OKCommand = new RelayCommand(OK);
            PurchaseCommand = new RelayCommand(PayNow);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        /// <summary>
        /// Detaches the event handlers before the next ViewLoaded attaches them again. Without
        /// this, a reloaded view would handle each event twice. It also puts the panels and span
        /// back to the warning layout.
        /// </summary>
        private void ViewUnloaded()
        {
            CashMessage = BalanceMessage = BalanceMessage1 = String.Empty;
            cashCheckoutActivity.BillInserted -= CashCheckoutActivity_BillInserted;
            cashCheckoutActivity.CheckoutSuccess -= CashCheckoutActivity_CheckoutSuccess;
            cashCheckoutActivity.CheckoutFailed -= CashCheckoutActivity_CheckoutFailed;
            ButtonColumnSpan = 2;
            CashWarningVisible = Visibility.Visible;
            CashPurchaseVisible = Visibility.Collapsed;
        }

        private void ViewLoaded()
        {
            // Asks the session for a cash checkout activity; the true argument is passed through
            // unchanged.
            cashCheckoutActivity = sessionService.GetActivity<ICashCheckoutActivity>(true);
            cashCheckoutActivity.BillInserted += CashCheckoutActivity_BillInserted;
            cashCheckoutActivity.CheckoutSuccess += CashCheckoutActivity_CheckoutSuccess;
            cashCheckoutActivity.CheckoutFailed += CashCheckoutActivity_CheckoutFailed;
            CashMessage = languageService.GetValue("CASH_MESSAGE");
            CashWarningMessage = languageService.GetValue("CASH_WARNING_MESSAGE");
            CashWarningTitle = languageService.GetValue("ATTENTION");
            CashWarningAgreement = languageService.GetValue("CASH_WARNING_AGREEMENT");
            // Takes the cancel caption from the application resource dictionary rather than the
            // language service, falling back to the literal "CANCEL" when that key is absent.
            string cancelText = (Application.Current.Resources["CANCEL"] != null) ? Application.Current.Resources["CANCEL"].ToString() : "CANCEL";
            CancelText = cancelText;
            OKText = languageService.GetValue("CONTINUE");
            PayNowText = languageService.GetValue("PAY_NOW");
            CashWarningVisible = Visibility.Visible;
            CashPurchaseVisible = Visibility.Collapsed;
        }
        #endregion

        #region Events

        /// <summary>
        /// Runs whenever the activity reports an inserted bill. Totals are read and formatted
        /// first, and the balance strings are then set on the UI thread through the dispatcher.
        /// Example: cart 5.00 and credit 3.00 leaves acceptance on; after a 2.00 bill, credit 5.00
        /// &gt;= 5.00, so acceptance is disabled and the span drops to 1. This handler only ever
        /// disables acceptance.
        /// </summary>
        private void CashCheckoutActivity_BillInserted(object sender, TransactionData e)
        {
            // The "c" format uses the current culture's currency symbol and decimals.
            cartTotal = shoppingCartService.GetShoppingCartTotal().Total.ToString("c");
            ucbTotal = cashCheckoutActivity.GetAvailableCredit().ToString("c");
            Application.Current.Dispatcher.Invoke(() =>
            {
                BalanceMessage = languageService.GetValue("CART_TOTAL") + " " + cartTotal;
                BalanceMessage1 = languageService.GetValue("CASH_INSERTED") + " " + ucbTotal;
            });
            if (cashCheckoutActivity.GetAvailableCredit() >= shoppingCartService.GetShoppingCartTotal().Total)
            {
                cashCheckoutActivity.DisableAcceptance();
                ButtonColumnSpan = 1;
            }
        }
        /// <summary>
        /// The transaction is handed to the CheckoutSuccessViewModel from the service container
        /// before the message is sent, so the success control has it when it opens. The timeout of
        /// 5000 is on the same scale as the vending screen's seconds × 1000, i.e. five seconds.
        /// </summary>
        private void CashCheckoutActivity_CheckoutSuccess(object sender, TransactionData e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                App.Current.Services.GetService<CheckoutSuccessViewModel>().Transaction = e;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutSuccessControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 5000 }, Notification = "CheckoutSuccess" });
            });
        }

        private void CashCheckoutActivity_CheckoutFailed(object sender, TransactionData e)
        {
            // The failure dialog is sent without a timeout, unlike the success dialog.
            Application.Current.Dispatcher.Invoke(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutFailureControl), Notification = "CheckoutFailure" }));
        }

        /// <summary>
        /// Leaves the outcome to the activity, which answers through the CheckoutSuccess or
        /// CheckoutFailed handlers above.
        /// </summary>
        private void PayNow()
        {
            cashCheckoutActivity.Checkout();
        }
        /// <summary>
        /// Accepts the warning and opens the purchase panel. It sets the balance messages directly
        /// because commands already run on the UI thread. Unlike BillInserted, it also re-enables
        /// acceptance and restores span 2 when credit is below the total. Example: credit 0 against
        /// a 4.50 cart gives EnableAcceptance with span 2.
        /// </summary>
        private void OK()
        {
            CashWarningVisible = Visibility.Collapsed;
            CashPurchaseVisible = Visibility.Visible;
            cartTotal = shoppingCartService.GetShoppingCartTotal().Total.ToString("c");
            ucbTotal = cashCheckoutActivity.GetAvailableCredit().ToString("c");

            BalanceMessage = languageService.GetValue("CART_TOTAL") + " " + cartTotal;
            BalanceMessage1 = languageService.GetValue("CASH_INSERTED") + " " + ucbTotal;
            if (cashCheckoutActivity.GetAvailableCredit() >= shoppingCartService.GetShoppingCartTotal().Total)
            {
                cashCheckoutActivity.DisableAcceptance();
                ButtonColumnSpan = 1;
            }
            else
            {
                cashCheckoutActivity.EnableAcceptance();
                ButtonColumnSpan = 2;
            }
        }

        /// <summary>
        /// Ends the activity with a null result and then tells the dialog host to close with the
        /// CancelCheckout notification.
        /// </summary>
        private void Cancel()
        {
            sessionService.Complete(cashCheckoutActivity, null);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { Notification = "CancelCheckout" });
        }

        
        #endregion

    }
}
