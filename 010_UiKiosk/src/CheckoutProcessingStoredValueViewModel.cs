/*
 * Drives checkout against a stored-value account. Loaded starts either a login checkout or a
 * room-charge reservation check, chosen by two public flags, and routes the checkout activity's
 * outcome events to success, receipt or failure dialogs. The caller must set transaction and one
 * of the flags before the view loads; Unloaded clears both flags, so each showing needs them set
 * again. On success, an account holder who chose SMS or email gets a queued message and a
 * confirmation dialog instead of the plain success screen. A dialog timeout falls back to an
 * offline purchase when the credit handler allows it; otherwise it marks the transaction timed
 * out.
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
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class CheckoutProcessingStoredValueViewModel : ObservableObject
    {
        private string _ProcessingMessage;
        /// <summary>
        /// Set by the caller and passed to CheckOutWithLogin or CheckReservation; the timeout path
        /// reads checkoutActivity.Transaction instead.
        /// </summary>
        public TransactionData transaction;
        private ICheckoutActivity checkoutActivity;
        private ISessionService sessionService;
        private ICreditHandlerService creditHandlerService;
        private ILanguageService languageService;
        private IConfigurationService configurationService;
        private IEquipmentRepository equipmentRepository;
        private IDeviceService deviceService;
        /// <summary>
        /// Both flags are set by the caller before load; if both are true, the login path wins, and
        /// both are cleared on unload.
        /// </summary>
        public bool isCheckOutWithStoredValueLogin;
        public bool isCheckOutWithRoomCharge;
        /// <summary>
        /// Success control type, chosen on each load from DISPLAYRECEIPTOPTIONAL.
        /// </summary>
        Type returnType;
        int displayReceiptTimeout;
        /// <summary>
        /// Both DataAnnotations validators are built once in the constructor and reused by SendSms
        /// and SendEmail.
        /// </summary>
        PhoneAttribute phoneNumberValidator;
        EmailAddressAttribute emailValidator;

        public ICommand ViewLoadedCommand { get; private set; }

        public ICommand ViewUnloadedCommand { get; private set; }

        public string ProcessingMessage
        {
            get
            {
                return _ProcessingMessage;
            }
            set
            {
                _ProcessingMessage = value;
                OnPropertyChanged(nameof(ProcessingMessage));
            }
        }

        public CheckoutProcessingStoredValueViewModel(ISessionService sessionService,
            ICreditHandlerService creditHandlerService,
            ILanguageService languageService,
            IConfigurationService configurationService,
            IEquipmentRepository equipmentRepository,
            IDeviceService deviceService)
        {

            this.sessionService = sessionService;
            this.creditHandlerService = creditHandlerService;
            this.languageService = languageService;
            this.configurationService = configurationService;
            this.equipmentRepository = equipmentRepository;
            this.deviceService = deviceService;
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            phoneNumberValidator = new PhoneAttribute();
            emailValidator = new EmailAddressAttribute();
        }

        private void Loaded()
        {
            // The stored-value name from the credit handler is used as argument {0} of the
            // localized processing text.
            var storedValueName = creditHandlerService.GetStoredValueName();
            ProcessingMessage = string.Format(languageService.GetValue("PROCESSING_STORED_VALUE_TRANSACTION"), storedValueName);

            // The activity is fetched on every load; this instance is used for unsubscribing, for
            // starting checkout and by DialogueTimedOut.
            checkoutActivity = sessionService.GetActivity<ICheckoutActivity>(true);
            checkoutActivity.CheckoutSuccess += CheckoutActivity_CheckoutSuccess;
            checkoutActivity.CheckoutFailed += CheckoutActivity_CheckoutFailed;
            checkoutActivity.CheckoutVending += CheckoutActivity_CheckoutVending;

            // This registration is removed in Unloaded; without that, the next load would register
            // the same recipient twice, which WeakReferenceMessenger rejects by throwing.
            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
            {
                DialogueTimedOut(m);
            });
            returnType = configurationService.GetValue(SettingNames.DISPLAYRECEIPTOPTIONAL, true) ? typeof(CheckoutSuccessControl) : typeof(CheckoutSuccessReceiptControl);
            displayReceiptTimeout = configurationService.GetValue(SettingNames.DISPLAYRECEIPTTIMEOUT, 5);
            // Lower bound of 5 seconds: 2 becomes 5 and 10 stays 10, giving a 10000 ms success
            // timeout.
            displayReceiptTimeout = displayReceiptTimeout >= 5 ? displayReceiptTimeout : 5;

            // Checkout starts only after the event handlers are attached, so outcomes raised
            // during the call still reach them; with neither flag set, nothing is started.
            if (isCheckOutWithStoredValueLogin)
            {
                CheckoutwithLogin();
            }
            else if(isCheckOutWithRoomCharge)
            {
                CheckOutWithRoomCharge();
            }
        }

        private void CheckoutActivity_CheckoutVending(object sender, CheckoutVendStatus e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                    // The vending view model gets the transaction and status message before the
                    // dialog message asks for CheckoutProcessingVendingControl.
                    var vm = App.Current.Services.GetService<CheckoutProcessingVendingViewModel>();
                    vm.Transaction = e.Transaction;
                    vm.SetVendingMessage(e);
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutProcessingVendingControl), Notification = "Vending" });
            });
        }

        private void Unloaded()
        {
            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
            checkoutActivity.CheckoutSuccess -= CheckoutActivity_CheckoutSuccess;
            checkoutActivity.CheckoutFailed -= CheckoutActivity_CheckoutFailed;
            checkoutActivity.CheckoutVending -= CheckoutActivity_CheckoutVending;
            // Clearing the flags means a later showing starts nothing unless the caller sets a
            // flag again.
            isCheckOutWithStoredValueLogin = false;
            isCheckOutWithRoomCharge = false;

        }
        private void CheckOutWithRoomCharge()
        {
            // Hands the caller's transaction to the activity's reservation check; a "Reservation
            // not found" outcome comes back through CheckoutActivity_CheckoutFailed.
            checkoutActivity.CheckReservation(transaction);
        }
        /// <summary>
        /// Public; Loaded calls it when isCheckOutWithStoredValueLogin is set, passing the caller's
        /// transaction.
        /// </summary>
        public void CheckoutwithLogin()
        {
            checkoutActivity.CheckOutWithLogin(transaction);
        }
        /// <summary>
        /// The parameter shadows the transaction field, so inside this handler transaction is the
        /// failed event data, not the caller's field.
        /// </summary>
        private void CheckoutActivity_CheckoutFailed(object sender, TransactionData transaction)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // An exact match on this message text sends the user back to the room-charge
                // control and sets its isMessageVisible flag, which happens after the dialog
                // message is sent.
                if (transaction.Message == "Reservation not found")
                {
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(RoomChargeControl), Notification = "RoomCharge" });
                    var galleryPage = (RoomChargeViewModel)App.Current.Services.GetService<RoomChargeViewModel>();
                    galleryPage.isMessageVisible = true;
                }
                else
                {
                    // A VeCashCard client with is400Error takes precedence over every other
                    // failure reason: it logs a token error and shows the account-configuration
                    // failure control.
                    if (creditHandlerService.Client is VeCashCard veCashCard && veCashCard.is400Error)
                    {
                        equipmentRepository.AddMessage(MessageTypes.Log, string.Empty, "VeCashCardConfiguration-TokenError", "", null, "");
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(UserAccountConfigurationFailControl), Notification = "UserAccountConfigurationFailControl" });
                    }
                    else if (!transaction.Offline && transaction.InsufficientFunds)
                    {
                        var vm = App.Current.Services.GetService<CheckoutFailureInsufficientFundsViewModel>();
                        vm.Transaction = transaction;
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutFailureInsufficientFundsControl), Notification = "CheckoutFailureInsufficientFunds" });
                    }
                    else if (!transaction.Offline && transaction.IsNotRegistered)
                    {
                        var vm = App.Current.Services.GetService<CheckoutFailureNotRegisteredBarcodeViewModel>();
                        vm.Transaction = transaction;
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutFailureNotRegisteredBarcodeControl), Notification = "CheckoutFailureNotRegisteredBarcode" });
                    }
                    else
                    {
                        // Offline failures and failures with neither flag set land on the generic
                        // failure control.
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutFailureControl), Notification = "CheckoutFailure" });
                    }
                }
            });
        }

        private void CheckoutActivity_CheckoutSuccess(object sender, TransactionData e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var vm = App.Current.Services.GetService<CheckoutSuccessViewModel>();
                vm.Transaction = e;

                // With stored-value info, SMS wins when both SMS and email are checked; without
                // info, or with neither checked, the normal success screen appears with the
                // clamped timeout.
                if (e.StoredValueInfo != null)
                {
                    if (e.StoredValueInfo.isSMSChecked)
                    {
                        SendSms(e);
                    }
                    else if (e.StoredValueInfo.isEmailChecked)
                    {
                        SendEmail(e);
                    }
                    else
                    {
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = returnType, DialogTimeout = new DialogTimeoutMessage { Timeout = displayReceiptTimeout * 1000 }, Notification = "CheckoutSuccess", });
                    }
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = returnType, DialogTimeout = new DialogTimeoutMessage { Timeout = displayReceiptTimeout * 1000 }, Notification = "CheckoutSuccess", });
                }
            });
        }

        private void SendEmail(TransactionData e)
        {
            string validateEmailAddress = e.StoredValueInfo.Email;
            // A valid address adds an Email message row carrying the transaction id and sale, then
            // shows a 3000 ms confirmation marked as automatic.
            if (emailValidator.IsValid(validateEmailAddress) && e != null)
            {
                equipmentRepository.AddMessage(MessageTypes.Email, validateEmailAddress, e.TransactionId, "", e.Sale, "");
                var vm = App.Current.Services.GetService<ReceiptEmailSentSuccessfullyViewModel>();
                vm.transaction = e;
                vm.isAutoMessage = true;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ReceiptEmailSentSuccessfullyControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "EmailSent" });
            }
            else
            {
                // On a failed check, the validation-failed view model receives the address and
                // ReceiptEmailControl as its return type before its dialog is shown.
                var vm = App.Current.Services.GetService<ReceiptEmailValidationFailedViewModel>();
                vm.ReturnType = typeof(ReceiptEmailControl);
                vm.Email = validateEmailAddress;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ReceiptEmailValidationFailedControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "EmailValidationFailed" });
            }
        }

        private void SendSms(TransactionData e)
        {
            string phoneNumber = e.StoredValueInfo.PhoneNumber;
            // The number must pass PhoneAttribute and be at least 10 characters long, separators
            // included; a valid 9-character string still goes to the validation-failed dialog.
            if (phoneNumberValidator.IsValid(phoneNumber) && phoneNumber != null && phoneNumber.Length >= 10 && e != null)
            {
                // An Sms message row carrying the phone number, transaction id and sale is added,
                // then a 3000 ms confirmation marked as automatic is shown.
                equipmentRepository.AddMessage(MessageTypes.Sms, phoneNumber, e.TransactionId, "", e.Sale, "");
                var vm = App.Current.Services.GetService<ReceiptSMSSentSuccessfullyViewModel>();
                vm.transaction = e;
                vm.isAutoMessage = true;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ReceiptSMSSentSuccessfullyControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 }, Notification = "SMSSent" });
            }
            else
            {
                var vm = App.Current.Services.GetService<ReceiptSMSValidationFailedViewModel>();
                vm.ReturnType = typeof(ReceiptSMSControl);
                vm.PhoneNumber = phoneNumber;
                // This failure dialog closes after 2000 ms, while the other receipt dialogs here
                // use 3000 ms.
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ReceiptSMSValidationFailedControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 2000 }, Notification = "SmsValidationFailed" });
            }
        }
        private void DialogueTimedOut(DialogTimeoutMessage msg)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // On a dialog timeout, the credit handler decides whether the activity's
                // transaction may run offline; SetOffline is applied before the funds check.
                if (creditHandlerService.CanRunOffline(checkoutActivity.Transaction))
                {
                    checkoutActivity.SetOffline();
                    // An offline transaction with insufficient funds shows the insufficient-funds
                    // screen, then is saved with status UpdateDBFail; the dialog message is sent
                    // before the save.
                    if (checkoutActivity.Transaction.InsufficientFunds)
                    {
                        var vm = App.Current.Services.GetService<CheckoutFailureInsufficientFundsViewModel>();
                        vm.Transaction = checkoutActivity.Transaction;
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutFailureInsufficientFundsControl), Notification = "CheckoutFailureInsufficientFunds" });
                        var transaction = checkoutActivity.Transaction;
                        transaction.Status = CreditHandlerTransactionStatus.UpdateDBFail;
                        creditHandlerService.SaveToDB(transaction);
                    }
                    else
                    {
                        // PurchaseOffline's result decides the outcome: on true, both the shopping
                        // and the checkout activity are completed, in that order, and the success
                        // screen follows; on false, the generic failure screen is shown.
                        if (creditHandlerService.PurchaseOffline(checkoutActivity.Transaction))
                        {
                            var vm = App.Current.Services.GetService<CheckoutSuccessViewModel>();
                            vm.Transaction = checkoutActivity.Transaction;
                            sessionService.Complete(sessionService.GetActivity<IShoppingActivity>(false), null);
                            sessionService.Complete(checkoutActivity, null);
                            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = returnType, DialogTimeout = new DialogTimeoutMessage { Timeout = displayReceiptTimeout * 1000 }, Notification = "CheckoutSuccess", });
                        }
                        else
                        {
                            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutFailureControl), Notification = "CheckoutFailure" });
                        }
                    }
                }
                else
                {
                    // A log entry is added only for a VEUcb device; the timed-out mark and the
                    // failure dialog follow in every case.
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
