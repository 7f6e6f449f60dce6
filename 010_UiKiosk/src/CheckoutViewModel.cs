/*
 * Runs the checkout screen. When the view loads, it reads the cart total and gets the session's
 * checkout activity. From those it either starts card checkout at once or shows the payment
 * buttons that configuration and the credit client type allow. It also sets the loyalty area from
 * the theme. The commands do one of three things: start checkout on a worker task, hand the
 * transaction to a cash activity, or send DialogWindowMessage notifications through
 * WeakReferenceMessenger so the window host opens the cash, room-charge or login dialog. Loaded
 * subscribes to the activity's card-read errors and Unloaded unsubscribes, so the two calls must
 * come in pairs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.ShoppingCart;
using Service.Session;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class CheckoutViewModel : ObservableObject
    {
        #region Properties
        public ICommand CheckoutCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public ICommand CashCheckoutCommand { get; set; }

        public ICommand RoomCheckoutCommand { get; set; }

        public ICommand ShoppingWithStoredCardCommand { get; set; }

        /// <summary>
        /// The view must invoke ViewLoadedCommand before any other command, because Loaded is what
        /// sets Totals and checkoutActivity, and Cancel, Checkout and CashCheckout all use them.
        /// </summary>
        public ICommand ViewLoadedCommand { get; private set; }

        public ICommand ViewUnloadedCommand { get; private set; }

        private ShoppingCartTotal totals;
        /// <summary>
        /// Totals is set only in Loaded from the cart service. CashCheckout reads Total and
        /// TieredDiscount from it, so a cash checkout needs a prior load.
        /// </summary>
        public ShoppingCartTotal Totals
        {
            get => totals;
            set
            {
                totals = value;
                OnPropertyChanged(nameof(Totals));
            }
        }

        private Visibility cancelCheckoutVisibility;
        /// <summary>
        /// CancelCheckoutVisibility, CheckoutVisibility and CashCheckoutVisibility form one layout.
        /// resetButtons shows cancel only, and Loaded swaps to checkout plus cash only on the
        /// device-driven path when cash is allowed.
        /// </summary>
        public Visibility CancelCheckoutVisibility
        {
            get => cancelCheckoutVisibility;
            set
            {
                cancelCheckoutVisibility = value;
                OnPropertyChanged(nameof(CancelCheckoutVisibility));
            }
        }

        private Visibility checkoutVisibility;
        public Visibility CheckoutVisibility
        {
            get => checkoutVisibility;
            set
            {
                checkoutVisibility = value;
                OnPropertyChanged(nameof(CheckoutVisibility));
            }
        }

        private Visibility cashCheckoutVisibility;
        public Visibility CashCheckoutVisibility
        {
            get => cashCheckoutVisibility;
            set
            {
                cashCheckoutVisibility = value;
                OnPropertyChanged(nameof(CashCheckoutVisibility));
            }
        }

        private Visibility roomCheckoutVisibility;
        public Visibility RoomCheckoutVisibility
        {
            get => roomCheckoutVisibility;
            set
            {
                roomCheckoutVisibility = value;
                OnPropertyChanged(nameof(RoomCheckoutVisibility));
            }
        }

        private Visibility shoppingWithStoredCardVisibility;
        public Visibility ShoppingWithStoredCardVisibility
        {
            get => shoppingWithStoredCardVisibility;
            set
            {
                shoppingWithStoredCardVisibility = value;
                OnPropertyChanged(nameof(ShoppingWithStoredCardVisibility));
            }
        }

        private Visibility loyaltyOptionVisible;
        /// <summary>
        /// LoyaltyOptionVisible and LoyaltyOptionNoVisible are always set as opposites in Loaded:
        /// the theme decides which one is Visible and which is Collapsed.
        /// </summary>
        public Visibility LoyaltyOptionVisible
        {
            get => loyaltyOptionVisible;
            set
            {
                loyaltyOptionVisible = value;
                OnPropertyChanged(nameof(LoyaltyOptionVisible));
            }
        }

        private Visibility loyaltyOptionNoVisible;
        public Visibility LoyaltyOptionNoVisible
        {
            get => loyaltyOptionNoVisible;
            set
            {
                loyaltyOptionNoVisible = value;
                OnPropertyChanged(nameof(LoyaltyOptionNoVisible));
            }
        }

        private string checkoutText;
        public string CheckoutText
        {
            get => checkoutText;
            set
            {
                checkoutText = value;
                OnPropertyChanged(nameof(CheckoutText));
            }
        }

        private string totalText;
        public string TotalText
        {
            get => totalText;
            set
            {
                totalText = value;
                OnPropertyChanged(nameof(TotalText));
            }
        }

        private string checkoutMsgText;
        public string CheckoutMsgText
        {
            get => checkoutMsgText;
            set
            {
                checkoutMsgText = value;
                OnPropertyChanged(nameof(CheckoutMsgText));
            }
        }

        private string cancelText;
        public string CancelText
        {
            get => cancelText;
            set
            {
                cancelText = value;
                OnPropertyChanged(nameof(CancelText));
            }
        }

        private string useCashText;
        /// <summary>
        /// The backing field is named useCashText but backs PayWithCashText.
        /// </summary>
        public string PayWithCashText
        {
            get => useCashText;
            set
            {
                useCashText = value;
                OnPropertyChanged(nameof(PayWithCashText));
            }
        }

        private string shoppingWithStoredCardText;

        public string ShoppingWithStoredCardText
        {
            get => shoppingWithStoredCardText;
            set
            {
                shoppingWithStoredCardText = value;
                OnPropertyChanged(nameof(ShoppingWithStoredCardText));
            }
        }

        private string loyaltyCardImagesSource;
        /// <summary>
        /// This holds a relative image path chosen by credit client type in Loaded. It is assigned
        /// only when the theme is not GivingMachine, so under that theme it keeps whatever it held
        /// before.
        /// </summary>
        public string LoyaltyCardImagesSource
        {
            get => loyaltyCardImagesSource;
            set
            {
                loyaltyCardImagesSource = value;
                OnPropertyChanged(nameof(LoyaltyCardImagesSource));
            }
        }
        #endregion

        #region Private Members
        private readonly ISessionService sessionService;
        private readonly ICreditHandlerService creditHandlerService;
        /// <summary>
        /// Not readonly, because every Loaded replaces it with the activity the session returns.
        /// Cancel, Checkout, CashCheckout and Unloaded all act on the one fetched most recently.
        /// </summary>
        private ICheckoutActivity checkoutActivity;
        private readonly IShoppingCartService shoppingCartService;
        private readonly Service.Configuration.IConfigurationService configurationService;
        private readonly ILanguageService languageService;
        #endregion

        /// <summary>
        /// Only stores the services, builds the commands and applies the default button layout. No
        /// cart or session work happens until the view loads.
        /// </summary>
        public CheckoutViewModel(ISessionService sessionService, ICreditHandlerService creditHandlerService,
                                 IShoppingCartService shoppingCartService, ILanguageService languageService,
                                 Service.Configuration.IConfigurationService configuration)
        {
            this.sessionService = sessionService;
            this.creditHandlerService = creditHandlerService;
            this.shoppingCartService = shoppingCartService;
            this.languageService = languageService;
            configurationService = configuration;

            CheckoutCommand = new RelayCommand(Checkout);
            CancelCommand = new RelayCommand(Cancel);
            CashCheckoutCommand = new RelayCommand(CashCheckout);
            RoomCheckoutCommand = new RelayCommand(RoomCheckout);
            ShoppingWithStoredCardCommand = new RelayCommand(ShoppingWithStoredCard);
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);

            // Gives the initial layout: cancel visible, and checkout and cash hidden until Loaded
            // decides otherwise.
            resetButtons();
        }

        #region Command Methods
        private void Loaded()
        {
            // Totals and checkoutActivity must be set before the branches below, because
            // Checkout() may be called directly from them and uses checkoutActivity.
            Totals = shoppingCartService.GetShoppingCartTotal();

            checkoutActivity = sessionService.GetActivity<ICheckoutActivity>(true);
            // Each Loaded adds this handler, and only Unloaded removes it. A load without a
            // matching unload would leave the handler attached twice, so one error would raise two
            // dialogs.
            checkoutActivity.CardReadError += CheckoutActivity_CardReadError;

            // Trace of the branches. A total above 0 with a device-driven client and cash allowed
            // shows checkout and cash and hides cancel. Device-driven without cash starts card
            // checkout at once. Not device-driven but cash allowed reveals only the cash button. A
            // total of 0 or less starts Checkout immediately with no choice.
            if (Totals.Total > 0)
            {
                if (creditHandlerService.Client.DeviceDriven())
                {
                    // The allow-cash setting defaults to false when it is not configured, so cash
                    // options stay hidden unless they are switched on.
                    if (configurationService.GetValue(SettingNames.CREDITHANDLER_ALLOWCASHCHECKOUT, false))
                    {
                        CancelCheckoutVisibility = Visibility.Hidden;
                        CheckoutVisibility = Visibility.Visible;
                        CashCheckoutVisibility = Visibility.Visible;
                    }
                    else
                    {
                        Checkout();
                    }
                }
                else if (configurationService.GetValue(SettingNames.CREDITHANDLER_ALLOWCASHCHECKOUT, false))
                {
                    CashCheckoutVisibility = Visibility.Visible;
                }
            }
            else
            {
                Checkout();
            }

            // The stored-card login option is shown only for these two client types, and only when
            // STOREDVALUECARD_CHECKOUT_BY_LOGIN is true. Every other case collapses it, so it
            // never keeps a value from an earlier load.
            if (creditHandlerService.Client is VeCashCard || creditHandlerService.Client is Demo)
            {
                if (configurationService.GetValue(SettingNames.STOREDVALUECARD_CHECKOUT_BY_LOGIN, false))
                {
                    ShoppingWithStoredCardVisibility = Visibility.Visible;
                }
                else
                {
                    ShoppingWithStoredCardVisibility = Visibility.Collapsed;
                }
            }
            else
            {
                ShoppingWithStoredCardVisibility = Visibility.Collapsed;
            }

            // Only the room-charge client charges a hotel room.
            RoomCheckoutVisibility = creditHandlerService.Client is OperaHeartland ? Visibility.Visible : Visibility.Collapsed;

            CancelText = languageService.GetValue("CANCEL");
            TotalText = languageService.GetValue("TOTAL");
            PayWithCashText = languageService.GetValue("PAY_WITH_CASH");
            CheckoutText = languageService.GetValue("CHECKOUT");
            ShoppingWithStoredCardText = "OR LOGIN TO YOUR ACCOUNT TO PAY";

            // The theme defaults to Standard when unset. Every theme except GivingMachine gets the
            // standard message, the loyalty option and a client-specific image. GivingMachine gets
            // its own message, and the two loyalty visibilities are swapped.
            if (configurationService.GetValue<themeTypes>(SettingNames.THEME, themeTypes.Standard) != themeTypes.GivingMachine)
            {
                CheckoutMsgText = languageService.GetValue("CHECKOUT_MESSAGE");
                LoyaltyOptionVisible = Visibility.Visible;
                LoyaltyOptionNoVisible = Visibility.Collapsed;
                // The first matching client type wins. Clients matched by none of the checks get
                // the generic checkout loyalty image.
                if (creditHandlerService.Client is CastlesPay || creditHandlerService.Client is Heartland)
                {
                    LoyaltyCardImagesSource = "../Images/USConnect Checkout_LOYALTY 1.jpg";
                }
                else if (creditHandlerService.Client is MoreHeartland || creditHandlerService.Client is ELBENEX)
                {
                    LoyaltyCardImagesSource = "../Images/Cantaloupe Screen_LOYALTY 1.jpg";
                }
                else if (creditHandlerService.Client is Nayax)
                {
                    LoyaltyCardImagesSource = "../Images/Monyx Checkout_LOYALTY 1.jpg";
                }
                else if (creditHandlerService.Client is OneCard)
                {
                    LoyaltyCardImagesSource = "../Images/OneCard Checkout_LOYALTY.jpg";
                }
                else
                {
                    LoyaltyCardImagesSource = "../Images/Checkout Screen_LOYALTY.jpg";
                }
            }
            else
            {
                CheckoutMsgText = languageService.GetValue("CHECKOUT_MESSAGE_GIVINGMACHINE");
                LoyaltyOptionVisible = Visibility.Collapsed;
                LoyaltyOptionNoVisible = Visibility.Visible;
            }
        }

        private void CheckoutActivity_CardReadError(object sender, CardReadErrorTypes e)
        {
            // The dialog work runs through the application dispatcher, and Invoke holds the
            // raising thread until the dialog message has been sent.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var dialogMessageVM = App.Current.Services.GetService<DialogMessageViewModel>();
                // The error enum member's name is used as the language key. If the lookup returns
                // null, the fixed English text is shown instead.
                dialogMessageVM.DialogMessage = languageService.GetValue(e.ToString()) ?? "Unknown Card Read Error";
                // DialogMessageViewModel sends ReturnType as the target control when its timeout
                // fires, so the dialog leads back to the checkout control.
                dialogMessageVM.ReturnType = typeof(CheckoutControl);

                // This timeout of 3000 travels inside the window message. It is separate from the
                // DialogTimeout property on the dialog view model, which is left unset here.
                var dialogTimout = new DialogTimeoutMessage() { Timeout = 3000 };
                var dialogMsg = new DialogWindowMessage
                {
                    UserControlType = typeof(DialogMessageControl),
                    DialogTimeout = dialogTimout,
                    Notification = "CardReadError"
                };
                WeakReferenceMessenger.Default.Send(dialogMsg);
            });
        }

        private void Unloaded()
        {
            // Detaches from the activity fetched in the last Loaded, then restores the cancel-only
            // layout so the next showing starts from the default.
            checkoutActivity.CardReadError -= CheckoutActivity_CardReadError;
            resetButtons();
        }

        private void resetButtons()
        {
            CancelCheckoutVisibility = Visibility.Visible;
            CheckoutVisibility = Visibility.Hidden;
            CashCheckoutVisibility = Visibility.Hidden;
        }

        private void Cancel()
        {
            // The checkout activity is completed in the session first, and only then is the host
            // told to close checkout with "CancelCheckout".
            sessionService.Complete(checkoutActivity);
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CancelCheckout" });
        }

        private void Checkout()
        {
            // The activity's Checkout runs on a thread-pool task, so Loaded or the button handler
            // returns without waiting for it.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                checkoutActivity.Checkout();
            });
        }

        private void CashCheckout()
        {
            // The cash activity takes over the checkout activity's Transaction before the checkout
            // activity is completed, so the transaction is read while the activity is still
            // current in the session.
            var cashActivity = sessionService.GetActivity<ICashCheckoutActivity>(true);
            cashActivity.BeginTransaction(checkoutActivity.Transaction);
            sessionService.Complete(checkoutActivity);
            // Example: Total 5.00 with TieredDiscount 5.00 gives 0, so cash checkout completes at
            // once with no dialog. Total 5.00 with no discount opens the cash dialog with a
            // timeout of 60000 named "CashCheckout".
            if (Totals.Total - Totals.TieredDiscount == 0)
            {
                cashActivity.Checkout();
            }
            else
            {
                var msgType = new DialogWindowMessage
                {
                    UserControlType = typeof(CashCheckoutControl),
                    DialogTimeout = new DialogTimeoutMessage { Name = "CashCheckout", Timeout = 60000, Notification = "CashCheckout" },
                };
                WeakReferenceMessenger.Default.Send(msgType);
            }
        }

        /// <summary>
        /// The room number and last name are asked for; RoomChargeViewModel checks the reservation.
        /// </summary>
        private void RoomCheckout()
        {
            // Only the dialog is opened here. Unlike Cancel and CashCheckout, the checkout
            // activity is not completed at this point.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(RoomChargeControl), Notification = "RoomCharge" });
        }

        private void ShoppingWithStoredCard()
        {
            var vm = App.Current.Services.GetService<LogInAccountViewModel>();
            // The flag is set on the instance resolved from App.Current.Services before the
            // message is sent, so it is in place before the login control is shown.
            vm.isCheckout = true;
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(LogInAccountControl), Notification = "UserAccount" });
        }

        #endregion
    }
}
