/*
 * Shows the "processing" screen while a card payment runs and routes its outcome to the next
 * dialog. ViewLoaded fetches the session's checkout activity, subscribes to its success, failure
 * and vending events, and registers for DialogTimeoutMessage. ViewUnloaded undoes all four, so it
 * relies on ViewLoaded having set checkoutActivity. Each handler switches to the UI dispatcher,
 * hands the transaction to the next view model from the app's service provider, and sends a
 * DialogWindowMessage naming the control to show. A dialog timeout either completes the sale
 * offline, when the credit handler allows it, or marks the transaction timed out.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using System;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class CheckoutProcessingCreditViewModel : ObservableObject
    {
        private string processingText;
        private string processingDeviceText;
        private ICreditHandlerService creditHandlerService;
        private ISessionService sessionService;
        private ILanguageService languageService;
        private IConfigurationService configurationService;
        private ICheckoutActivity checkoutActivity;
        private IDeviceService deviceService;
        /// <summary>
        /// Used for the success-screen timeout log entry only; it is read in DialogTimedOut when
        /// offline running is not allowed and the device is a VEUcb.
        /// </summary>
        IEquipmentRepository equipmentRepository;
        /// <summary>
        /// Success control type, chosen on each load from DISPLAYRECEIPTOPTIONAL and reused by both
        /// the success and the offline-timeout paths.
        /// </summary>
        Type returnType;
        /// <summary>
        /// Seconds the success dialog stays open, read on load and raised to at least 5; it is
        /// multiplied by 1000 when sent as a timeout.
        /// </summary>
        int displayReceiptTimeout;

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public string ProcessingCreditText
        {
            get
            {
                return processingText;
            }
            set
            {
                processingText = value;
                OnPropertyChanged(nameof(ProcessingCreditText));
            }
        }

        public string ProcessingDeviceText
        {
            get
            {
                return processingDeviceText;
            }
            set
            {
                processingDeviceText = value;
                OnPropertyChanged(nameof(ProcessingDeviceText));
            }
        }

        public CheckoutProcessingCreditViewModel(ISessionService sessionService,
            ICreditHandlerService creditHandlerService,
            ILanguageService languageService,
            IConfigurationService configurationService,
            IDeviceService deviceService,
            IEquipmentRepository equipmentRepository)
        {
            this.sessionService = sessionService;
            this.creditHandlerService = creditHandlerService;
            this.languageService = languageService;
            this.configurationService = configurationService;
            this.deviceService = deviceService;
            this.equipmentRepository = equipmentRepository;


            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        private void ViewUnloaded()
        {
            // Unregistering is needed before the next load, because WeakReferenceMessenger throws
            // if the same recipient registers twice for one message type.
            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
            checkoutActivity.CheckoutFailed -= ShoppingActivity_CheckoutFailed;
            checkoutActivity.CheckoutSuccess -= ShoppingActivity_CheckoutSuccess;
            checkoutActivity.CheckoutVending -= CheckoutActivity_CheckoutVending;
        }

        private void ViewLoaded()
        {
            // The activity is fetched on every load, and the same instance is used for
            // unsubscribing and by DialogTimedOut.
            checkoutActivity = sessionService.GetActivity<ICheckoutActivity>(true);
            checkoutActivity.CheckoutSuccess += ShoppingActivity_CheckoutSuccess;
            checkoutActivity.CheckoutFailed += ShoppingActivity_CheckoutFailed;
            checkoutActivity.CheckoutVending += CheckoutActivity_CheckoutVending;

            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
            {
                DialogTimedOut(m);
            });

            // If DISPLAYRECEIPTOPTIONAL reads true, success shows CheckoutSuccessControl;
            // otherwise it shows CheckoutSuccessReceiptControl.
            returnType = configurationService.GetValue(SettingNames.DISPLAYRECEIPTOPTIONAL, true) ? typeof(CheckoutSuccessControl) : typeof(CheckoutSuccessReceiptControl);

            displayReceiptTimeout = configurationService.GetValue(SettingNames.DISPLAYRECEIPTTIMEOUT, 5);
            // Lower bound of 5 seconds: a configured 3 becomes 5, while a configured 8 stays 8 and
            // later becomes an 8000 ms dialog timeout.
            displayReceiptTimeout = displayReceiptTimeout >= 5 ? displayReceiptTimeout : 5;
            ProcessingCreditText = languageService.GetValue("PROCESSING_CREDIT_TRANSACTION");
            ProcessingDeviceText = languageService.GetValue("PROCESSING_DEVICE_TRANSACTION");
        }

        private void CheckoutActivity_CheckoutVending(object sender, CheckoutVendStatus e)
        {
            // Invoke runs the body synchronously on the UI thread, where the view models and the
            // dialog messaging are used.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The vending view model gets the transaction and its status message first; the
                // dialog message that shows CheckoutProcessingVendingControl follows.
                var vm = App.Current.Services.GetService<CheckoutProcessingVendingViewModel>();
                vm.Transaction = e.Transaction;
                vm.SetVendingMessage(e);
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutProcessingVendingControl), Notification = "Vending", });
            });
        }

        private void ShoppingActivity_CheckoutFailed(object sender, TransactionData e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // A scanned or swiped stored-value card with too little money, as
                // CheckoutProcessingStoredValueViewModel shows it for a login.
                if (!e.Offline && e.InsufficientFunds)
                {
                    // Only online insufficient-funds failures reach this screen; the return keeps
                    // the generic failure message from also being sent.
                    App.Current.Services.GetService<CheckoutFailureInsufficientFundsViewModel>().Transaction = e;
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutFailureInsufficientFundsControl), Notification = "CheckoutFailureInsufficientFunds" });
                    return;
                }
                // Every other failure, including any offline one with insufficient funds, shows
                // the generic CheckoutFailureControl.
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutFailureControl), Notification = "CheckoutFailure" });
            });
        }

        private void ShoppingActivity_CheckoutSuccess(object sender, TransactionData e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var vm = App.Current.Services.GetService<CheckoutSuccessViewModel>();
                vm.Transaction = e;
                // The timeout is in milliseconds: with the default of 5 seconds the success dialog
                // closes after 5000 ms.
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = returnType, DialogTimeout = new DialogTimeoutMessage { Timeout = displayReceiptTimeout * 1000 },Notification = "CheckoutSuccess", });
            });
        }

        private void DialogTimedOut(DialogTimeoutMessage msg)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // When the dialog times out, the credit handler decides whether this transaction
                // may complete offline.
                if (creditHandlerService.CanRunOffline(checkoutActivity.Transaction))
                {
                    // The offline path marks the transaction offline, completes first the shopping
                    // and then the checkout activity, and only then shows the success screen, so
                    // the session is closed before the success screen is shown.
                    checkoutActivity.SetOffline();
                    var result = checkoutActivity.Transaction;
                    var vm = App.Current.Services.GetService<CheckoutSuccessViewModel>();
                    vm.Transaction = result;
                    sessionService.Complete(sessionService.GetActivity<IShoppingActivity>(false), null);
                    sessionService.Complete(checkoutActivity, null);
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = returnType, DialogTimeout = new DialogTimeoutMessage { Timeout = displayReceiptTimeout * 1000 }, Notification = "CheckoutSuccess", });
                }
                else
                {
                    // A log entry is added only when the device is a VEUcb; the transaction is
                    // marked timed out and the failure dialog is shown either way.
                    if (deviceService.GetDevice<IUcb>() is VEUcb)
                    {
                        equipmentRepository.AddMessage(MessageTypes.Log, string.Empty, "TransactionTimeoutSeconds is short for vending", "", null, "");
                    }
                    checkoutActivity.SetTransactionTimedOut();
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutFailureControl), Notification = "CheckoutFailure" });
                }
            });
        }
    }
}
