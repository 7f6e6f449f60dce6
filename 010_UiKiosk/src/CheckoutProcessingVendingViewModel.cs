/*
 * Backs the progress dialog shown while purchased items are vended. Loaded takes the checkout
 * activity from the session, subscribes to its vending and success events, and reads two settings:
 * a receipt timeout of at least five, and which success control to show. Each vending event
 * rewrites DialogText with the current item. On success the handler waits three seconds on the UI
 * thread, passes the transaction to CheckoutSuccessViewModel and opens the chosen success control.
 * Unloaded detaches both handlers and resets the text, so Loaded must run first.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class CheckoutProcessingVendingViewModel : ObservableObject
    {
        #region Commands

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        #endregion

        #region Bound Properties

        string dialogText;

        public string DialogText
        {
            get { return dialogText; }
            set { dialogText = value; OnPropertyChanged("DialogText"); }
        }


        #endregion

        readonly ISessionService sessionService;
        ICheckoutActivity checkoutActivity;
        readonly IConfigurationService configurationService;
        readonly ILanguageService languageService;

        /// <summary>
        /// Both fields are read in Loaded and used later by WaitReply, so they reflect the settings
        /// at the time the view loaded.
        /// </summary>
        Type returnType;
        int displayReceiptTimeout;

        public TransactionData Transaction { get; set; }

        public CheckoutProcessingVendingViewModel(ISessionService sessionService, ILanguageService languageService, IConfigurationService configuration)
        {
            this.sessionService = sessionService;
            this.languageService = languageService;
            configurationService = configuration;
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);


        }

        private void Loaded()
        {
            checkoutActivity = sessionService.GetActivity<ICheckoutActivity>(true);
            checkoutActivity.CheckoutSuccess += CheckoutActivity_CheckoutSuccess;
            checkoutActivity.CheckoutVending += CheckoutActivity_CheckoutVending;
            displayReceiptTimeout = configurationService.GetValue(SettingNames.DISPLAYRECEIPTTIMEOUT, 5);
            // Enforces a floor of five. A configured 3 becomes 5, while a configured 10 stays 10.
            displayReceiptTimeout = displayReceiptTimeout >= 5 ? displayReceiptTimeout : 5;
            // The setting defaults to true, which selects CheckoutSuccessControl; false selects
            // CheckoutSuccessReceiptControl instead.
            returnType = configurationService.GetValue(SettingNames.DISPLAYRECEIPTOPTIONAL, true) ? typeof(CheckoutSuccessControl) : typeof(CheckoutSuccessReceiptControl);
        }

        private void Unloaded()
        {
            checkoutActivity.CheckoutSuccess -= CheckoutActivity_CheckoutSuccess;
            checkoutActivity.CheckoutVending -= CheckoutActivity_CheckoutVending;
            // Resets the text to the template with "..." so the next showing does not start with
            // the previous item.
            DialogText = string.Format(languageService.GetValue("VENDING"), "...");
        }

        private void CheckoutActivity_CheckoutVending(object sender, CheckoutVendStatus status)
        {
            SetVendingMessage(status);
        }

        /// <summary>
        /// Public so code holding this view model can set the text directly as well as through the
        /// event. Example: selection 12, item 2 of 3, product "Chips" gives "#12 (2 of 3)\nCHIPS"
        /// in the VENDING template's placeholder.
        /// </summary>
        public void SetVendingMessage(CheckoutVendStatus status)
        {
            DialogText = string.Format(languageService.GetValue("VENDING"), $"#{status.Selection} ({status.CurrentCount} of {status.TotalCount})\n{status.CurrentCartItem.Product.Name.ToUpper()}");
        }

        private void CheckoutActivity_CheckoutSuccess(object sender, TransactionData e)
        {
            // Invoke runs WaitReply on the UI thread. Because WaitReply is async void, Invoke
            // returns at its first await, so the event source is not held for the delay. The rest
            // resumes on the UI thread after the delay.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                WaitReply(e);
            });
        }

        /// <summary>
        /// Keeps the vending dialog up three more seconds before switching to the success control.
        /// The timeout is converted from seconds, so 5 gives 5000.
        /// </summary>
        async void WaitReply(TransactionData e) 
        {
            await Task.Delay(3000);
            var checkoutSuccessViewModel = App.Current.Services.GetService<CheckoutSuccessViewModel>();
            checkoutSuccessViewModel.SetTransaction(e);
            WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage()
            {
                UserControlType = returnType,
                DialogTimeout = new DialogTimeoutMessage()
                {
                    Timeout = displayReceiptTimeout * 1000
                },
                Notification = "CheckoutSuccess"
            });
        }
    }
}
