/*
 * Drives the kiosk's shopping cart screen: when the shopping cart service reports a cart that can
 * check out it fills CartItems and the totals and shows the cart, and otherwise it hides the cart
 * and rotates home-screen image advertisements. Loaded subscribes to service events and messenger
 * messages and Unloaded removes them, so the two calls must be paired. Cart changes,
 * cancellations, removal confirmations, card read errors and advertisement updates arrive as
 * events and become UI updates or dialog requests sent through WeakReferenceMessenger. A
 * three-digit keypad path looks up planogram slots to show product info, adds all products for one
 * reserved selection, and opens the operator login after repeated deletes on empty input.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.Configuration;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Middleware;
using Service.Session;
using Service.ShoppingCart;
using Service.UdpMessage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Service.Configuration.Enums;
using DataModel.Repositories;
using DataModel;

namespace Ui.Kiosk
{
    /// <summary>
    /// Resolved from the application's service container. The constructor receives the services,
    /// while several collaborating view models are fetched from App.Current.Services when needed
    /// and have properties set on them before a dialog message is sent.
    /// </summary>
    public class ShoppingCartViewModel : ObservableObject
    {
        #region Private Fields
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        private ICreditHandlerService creditHandlerService;
        private IMiddlewareService middlewareService;
        private IShoppingCartService shoppingCartService;
        private ILanguageService languageService;
        private IConfigurationService configuration;
        private IUdpMessageService udpMessageService;
        private IEquipmentRepository equipmentRepository;
        private ISessionService sessionService;
        private IShoppingActivity shoppingActivity;
        /// <summary>
        /// Fetched once when this view model is created. ShowCart and HideCart set its
        /// VendButtonVisibility, so it has to be registered in the container before this class is
        /// constructed.
        /// </summary>
        private WelcomeMessageViewModel welcomeMessage = App.Current.Services.GetService<WelcomeMessageViewModel>();

        #region Text
        private string _welcomeText;

        private string cartHeaderText = string.Empty;
        private string checkoutText = string.Empty;
        private string tieredDiscountText = string.Empty;
        private string tieredDiscountSaveText = string.Empty;
        private decimal tieredDiscountAmount = 0m;
        private string qtyText = string.Empty;
        private string modfyText = string.Empty;
        private string descriptionText = string.Empty;
        private string priceText = string.Empty;
        private string cancelText = string.Empty;
        private string _selectionText;

        private string subtotalText = string.Empty;
        private decimal subtotalAmount = 0m;
        private string promotionalDiscountText = string.Empty;
        private decimal promotionalDiscountAmount = 0m;
        private string taxText = string.Empty;
        private decimal taxAmount = 0m;
        private string depositText = string.Empty;
        private decimal depositAmount = 0m;
        private string feeText = string.Empty;
        private decimal feeAmount = 0m;
        private string totalText = string.Empty;
        private string addMoreText = string.Empty;

        private Visibility advertisementVisibility = Visibility.Visible;
        private System.Windows.GridLength cartHeight;
        private System.Windows.GridLength depositRow;
        private System.Windows.GridLength feeRow;
        private System.Windows.GridLength promotionalRow;

        private Visibility cartVisibility;
        private Visibility vendButtonVisibility;
        private Visibility fullViewCartVisiblity;
        private Visibility singleLineItemVisibility;
        private decimal? _grandTotalValue;
        private Visibility givingMachineUIVisibility;
        private Visibility addMoreButtonVisibility;
        /// <summary>
        /// Starts as an empty total so bindings have an object before CalculateTotals replaces it
        /// with the service's figures.
        /// </summary>
        private ShoppingCartTotal totals = new ShoppingCartTotal();
        /// <summary>
        /// Left null until Loaded creates it. DisplayProducts, HideCart and CalculateTotals read it
        /// without a null check, which is why Loaded assigns it before calling DisplayProducts.
        /// </summary>
        private ObservableCollection<CartItemViewModel> _cartItems;
        private CartTotal[] _cartTotals;
        /// <summary>
        /// Host grid for the rotating advertisement. StartNextAdvertisement empties its children
        /// before CreateAdvertisementButton adds one button, so it holds at most one advertisement
        /// at a time.
        /// </summary>
        private Grid _advertisementContent;
        private System.Windows.GridLength tieredDiscountHeight;

        /// <summary>
        /// These three fields carry an age-restricted item between two calls. AgeRestriction stores
        /// the product, barcode and slot and opens the PIN dialog, and ReSendTheProduct later adds
        /// them to the cart.
        /// </summary>
        private DataModel.Product productToSend;
        private string scannedBarcodeToSend;
        private string shoppingCartAddImageSource;
        private string clickAddText;
        private int slotNumToSend;

        /// <summary>
        /// Home-screen image advertisements that are currently in date, rebuilt by
        /// LoadAdvertisements. It is null until the first load, which DisplayProducts performs
        /// before the first StartNextAdvertisement.
        /// </summary>
        private List<Advertisement> advertisements;
        /// <summary>
        /// Index of the next advertisement to show. It is post-incremented on each display and
        /// wrapped to 0 once it reaches the list count, so it stays valid when a reload shrinks the
        /// list.
        /// </summary>
        private int CurrentPromoIndex;
        /// <summary>
        /// Single-shot 3000 ms gap between advertisements. It is started after an advertisement's
        /// storyboard completes, or after an empty list or a failed load, and its Elapsed handler
        /// shows the next advertisement only while DisplayPromos is true.
        /// </summary>
        private System.Timers.Timer delayTimer;
        /// <summary>
        /// Created only for the Intox3 theme. Six seconds after the last keypad press it resets the
        /// entry to the selection prompt.
        /// </summary>
        private System.Timers.Timer? WaitTimer;
        /// <summary>
        /// Created only for the Intox3 theme. AutoReset stays at its default of true, so it would
        /// keep firing every 3000 ms, but its first tick calls ClearSelection, which stops it.
        /// </summary>
        private System.Timers.Timer? MessageTimer;
        /// <summary>
        /// True while the empty-cart advertisement rotation should run. DisplayProducts sets it
        /// from the cart state, and Unloaded clears it so a pending timer tick does not start
        /// another advertisement.
        /// </summary>
        private bool DisplayPromos;
        /// <summary>
        /// Compared with the parsed three-digit keypad entry in LookupSelection before any slot
        /// lookup.
        /// </summary>
        private int SelectedNumber = 777;
        /// <summary>
        /// The storyboard of the advertisement on screen. Story_Completed and the error path detach
        /// their handler from whichever storyboard this field holds at that moment.
        /// </summary>
        private Storyboard story;
        private IDeviceService deviceService;
        #endregion Private Fields

        #region Commands
        /// <summary>
        /// Counts Delete presses made while SelectionText is empty. Any other Delete resets it, and
        /// five in a row open the operator login.
        /// </summary>
        public System.Int32 clicks;

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand ReturnWelcome { get; private set; }
        public ICommand ButtonLeft_Click { get; private set; }
        public ICommand ButtonRight_Click { get; private set; }
        public ICommand ListBoxTest_Loaded { get; private set; }
        public ICommand ProductInfoCommand { get; private set; }
        public ICommand CheckoutCommand { get; private set; }
        public ICommand EmptyCartCommand { get; private set; }
        public ICommand AddProductCommand { get; private set; }
        public ICommand RemoveProductCommand { get; private set; }
        public ICommand AddCommand { get; private set; }
        public ICommand SelectPromoCommand { get; private set; }

        public ICommand VendOpenCommand { get; private set; }
        public ICommand SelectNumberCommand { get; private set; }
        public ICommand ClearCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        #endregion Commands
        #endregion Private Fields

        #region Public Properties
        /// <summary>
        /// Each property from here through SlotNumToSend, except ProductsList, stores its value and
        /// raises PropertyChanged on every set, even when the value is unchanged, so bound views
        /// refresh each time.
        /// </summary>
        public Visibility AdvertisementVisibility
        {
            get => advertisementVisibility;
            set
            {
                advertisementVisibility = value;
                OnPropertyChanged(nameof(AdvertisementVisibility));
            }
        }
        public Visibility CartVisibility
        {
            get => cartVisibility;
            set
            {
                cartVisibility = value;
                OnPropertyChanged(nameof(CartVisibility));
            }
        }
        public Visibility VendButtonVisibility
        {
            get => vendButtonVisibility;
            set
            {
                vendButtonVisibility = value;
                OnPropertyChanged(nameof(VendButtonVisibility));
            }
        }
        public Visibility FullViewCartVisiblity
        {
            get => fullViewCartVisiblity;
            set
            {
                fullViewCartVisiblity = value;
                OnPropertyChanged(nameof(FullViewCartVisiblity));
            }
        }
        public Visibility SingleLineItemVisibility
        {
            get => singleLineItemVisibility;
            set
            {
                singleLineItemVisibility = value;
                OnPropertyChanged(nameof(SingleLineItemVisibility));
            }
        }

        public Visibility GivingMachineUIVisibility
        {
            get => givingMachineUIVisibility;
            set
            {
                givingMachineUIVisibility = value;
                OnPropertyChanged(nameof(GivingMachineUIVisibility));
            }
        }

        public Visibility AddMoreButtonVisibility
        {
            get => addMoreButtonVisibility;
            set
            {
                addMoreButtonVisibility = value;
                OnPropertyChanged(nameof(AddMoreButtonVisibility));
            }
        }

        public ShoppingCartTotal Totals
        {
            get => totals;
            set
            {
                totals = value;
                OnPropertyChanged(nameof(Totals));
            }
        }
        public ObservableCollection<CartItemViewModel> CartItems
        {
            get => _cartItems;
            set
            {
                _cartItems = value;
                OnPropertyChanged(nameof(CartItems));
            }
        }
        public CartTotal[] CartTotals
        {
            get => _cartTotals;
            set
            {
                _cartTotals = value;
                OnPropertyChanged(nameof(CartTotals));
            }
        }
        public Grid AdvertisementContent
        {
            get => _advertisementContent;
            set
            {
                _advertisementContent = value;
                OnPropertyChanged(nameof(AdvertisementContent));
            }
        }
        public GridLength TieredDiscountHeight
        {
            get => tieredDiscountHeight;
            set
            {
                tieredDiscountHeight = value;
                OnPropertyChanged(nameof(TieredDiscountHeight));
            }
        }
        public decimal? GrandTotalValue
        {
            get => _grandTotalValue;
            set
            {
                _grandTotalValue = value;
                OnPropertyChanged(nameof(GrandTotalValue));
            }
        }

        public string? WelcomeText
        {
            get { return _welcomeText; }
            set { _welcomeText = value; OnPropertyChanged(nameof(WelcomeText)); }
        }

        #region Text

        public string CartHeaderText
        {
            get => cartHeaderText;
            set
            {
                cartHeaderText = value;
                OnPropertyChanged(nameof(CartHeaderText));
            }
        }
        public string CheckoutText
        {
            get => checkoutText;
            set
            {
                checkoutText = value;
                OnPropertyChanged(nameof(CheckoutText));
            }
        }
        public string TieredDiscountText
        {
            get => tieredDiscountText;
            set
            {
                tieredDiscountText = value;
                OnPropertyChanged(nameof(TieredDiscountText));
            }
        }
        public string TieredDiscountSaveText
        {
            get => tieredDiscountSaveText;
            set
            {
                tieredDiscountSaveText = value;
                OnPropertyChanged(nameof(TieredDiscountSaveText));
            }
        }
        public decimal TieredDiscountAmount
        {
            get => tieredDiscountAmount;
            set
            {
                tieredDiscountAmount = value;
                OnPropertyChanged(nameof(TieredDiscountAmount));
            }
        }
        public string QTYText
        {
            get => qtyText;
            set
            {
                qtyText = value;
                OnPropertyChanged(nameof(QTYText));
            }
        }
        public string ModifyText
        {
            get => modfyText;
            set
            {
                modfyText = value;
                OnPropertyChanged(nameof(ModifyText));
            }
        }
        public string DescriptionText
        {
            get => descriptionText;
            set
            {
                descriptionText = value;
                OnPropertyChanged(nameof(DescriptionText));
            }
        }
        public string PriceText
        {
            get => priceText;
            set
            {
                priceText = value;
                OnPropertyChanged(nameof(PriceText));
            }
        }
        /// <summary>
        /// Bound to the empty-cart button's label. GetText fills it from the CANCEL language key,
        /// and it is backed by the cancelText field.
        /// </summary>
        public string EmptyCardText
        {
            get => cancelText;
            set
            {
                cancelText = value;
                OnPropertyChanged(nameof(EmptyCardText));
            }
        }

        public string SelectionText
        {
            get => _selectionText;
            set
            {
                _selectionText = value;
                OnPropertyChanged(nameof(SelectionText));
            }
        }

        public string SubtotalText
        {
            get => subtotalText;
            set
            {
                subtotalText = value;
                OnPropertyChanged(nameof(SubtotalText));
            }
        }
        public decimal SubtotalAmount
        {
            get => subtotalAmount;
            set
            {
                subtotalAmount = value;
                OnPropertyChanged(nameof(SubtotalAmount));
            }
        }
        public string PromotionalDiscountText
        {
            get => promotionalDiscountText;
            set
            {
                promotionalDiscountText = value;
                OnPropertyChanged(nameof(PromotionalDiscountText));
            }
        }
        public decimal PromotionalDiscountAmount
        {
            get => promotionalDiscountAmount;
            set
            {
                promotionalDiscountAmount = value;
                OnPropertyChanged(nameof(PromotionalDiscountAmount));
            }
        }
        public string TaxText
        {
            get => taxText;
            set
            {
                taxText = value;
                OnPropertyChanged(nameof(TaxText));
            }
        }
        public decimal TaxAmount
        {
            get => taxAmount;
            set
            {
                taxAmount = value;
                OnPropertyChanged(nameof(TaxAmount));
            }
        }
        public string DepositText
        {
            get => depositText;
            set
            {
                depositText = value;
                OnPropertyChanged(nameof(DepositText));
            }
        }
        public decimal DepositAmount
        {
            get => depositAmount;
            set
            {
                depositAmount = value;
                OnPropertyChanged(nameof(DepositAmount));
            }
        }
        public string FeeText
        {
            get => feeText;
            set
            {
                feeText = value;
                OnPropertyChanged(nameof(FeeText));
            }
        }
        public decimal FeeAmount
        {
            get => feeAmount;
            set
            {
                feeAmount = value;
                OnPropertyChanged(nameof(FeeAmount));
            }
        }
        public string TotalText
        {
            get => totalText;
            set
            {
                totalText = value;
                OnPropertyChanged(nameof(TotalText));
            }
        }
        public string AddMoreText
        {
            get => addMoreText;
            set
            {
                addMoreText = value;
                OnPropertyChanged(nameof(AddMoreText));
            }
        }
        public GridLength CartHeight
        {
            get => cartHeight;
            set
            {
                cartHeight = value;
                OnPropertyChanged(nameof(CartHeight));
            }
        }
        public GridLength DepositRow
        {
            get => depositRow;
            set
            {
                depositRow = value;
                OnPropertyChanged(nameof(DepositRow));
            }
        }
        public GridLength FeeRow
        {
            get => feeRow;
            set
            {
                feeRow = value;
                OnPropertyChanged(nameof(FeeRow));
            }
        }
        public GridLength PromotionalRow
        {
            get => promotionalRow;
            set
            {
                promotionalRow = value;
                OnPropertyChanged(nameof(PromotionalRow));
            }
        }
        #endregion Text

        /// <summary>
        /// Filled from the repository on every Loaded. It is an auto-property with no change
        /// notification, so a binding keeps the value it read first.
        /// </summary>
        public List<Product> ProductsList { get; set; }
        public DataModel.Product ProductToSend
        {
            get => productToSend;
            set
            {
                productToSend = value;
                OnPropertyChanged(nameof(ProductToSend));
            }
        }
        public string ScannedBarcodeToSend
        {
            get => scannedBarcodeToSend;
            set
            {
                scannedBarcodeToSend = value;
                OnPropertyChanged(nameof(ScannedBarcodeToSend));
            }
        }

        public string ShoppingCartAddImageSource
        {
            get => shoppingCartAddImageSource;
            set
            {
                shoppingCartAddImageSource = value;
                OnPropertyChanged(nameof(ShoppingCartAddImageSource));
            }
        }
        public string ClickAddText
        {
            get => clickAddText;
            set
            {
                clickAddText = value;
                OnPropertyChanged(nameof(ClickAddText));
            }
        }
        public int SlotNumToSend
        {
            get => slotNumToSend;
            set
            {
                slotNumToSend = value;
                OnPropertyChanged(nameof(SlotNumToSend));
            }
        }
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// Stores the services and builds the commands but subscribes to nothing. Service events,
        /// the language message and the delay timer's handler are attached in Loaded, so that
        /// Unloaded can detach them again.
        /// </summary>
        public ShoppingCartViewModel(ISessionService sessionService, IEquipmentRepository equipmentRepository, ICreditHandlerService creditHandlerService, IMiddlewareService middlewareService, IShoppingCartService shoppingCartService, ILanguageService languageService, IConfigurationService configuration, IUdpMessageService udpMessageService, IDeviceService deviceService)
        {
            this.creditHandlerService = creditHandlerService;
            this.middlewareService = middlewareService;
            this.shoppingCartService = shoppingCartService;
            this.languageService = languageService;
            this.configuration = configuration;
            this.udpMessageService = udpMessageService;
            this.equipmentRepository = equipmentRepository;
            this.sessionService = sessionService;
            this.deviceService = deviceService;

            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            ProductInfoCommand = new RelayCommand<CartItemViewModel>(ProductDisplayInfo);
            CheckoutCommand = new RelayCommand(CheckOut);
            EmptyCartCommand = new RelayCommand(EmptyCart);
            AddProductCommand = new RelayCommand<CartItemViewModel>(AddProduct);
            RemoveProductCommand = new RelayCommand<CartItemViewModel>(RemoveProduct);
            AddCommand = new RelayCommand(ContinueShopping);
            // The parameter is the advertisement Id that CreateAdvertisementButton binds as each
            // button's CommandParameter.
            SelectPromoCommand = new RelayCommand<int>(SelectAdvertisement);
            VendOpenCommand = new RelayCommand(Vend);

            //Vending
            SelectNumberCommand = new RelayCommand<string>(OnSelectNumber);
            ClearCommand = new RelayCommand(OnClear);
            DeleteCommand = new RelayCommand(OnDelete);


            // With AutoReset false, each Start produces a single Elapsed event, so the rotation
            // advances only when something restarts the timer.
            delayTimer = new System.Timers.Timer();
            delayTimer.Interval = 3000;
            delayTimer.AutoReset = false;

            // Created here so StartNextAdvertisement and the view have a grid before any
            // advertisement exists.
            AdvertisementContent = new System.Windows.Controls.Grid();
            // A zero star height collapses the tiered discount row until CalculateTotals finds a
            // discount.
            this.TieredDiscountHeight = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
            this.TieredDiscountText = string.Empty;
            this.TieredDiscountSaveText = string.Empty;
            this.TieredDiscountAmount = 0m;

            if (SystemParameters.WorkArea.Width > 1000)
            {
                CartHeight = new System.Windows.GridLength(3, System.Windows.GridUnitType.Star);
            }
            else
            {
                CartHeight = new System.Windows.GridLength(3, System.Windows.GridUnitType.Star);
            }

            SelectionText = string.Empty;
            // The theme is read once here. With any other theme WaitTimer and MessageTimer stay
            // null, and the keypad handlers call them without a check, so those commands are only
            // usable with the Intox3 theme.
            if (configuration.GetValue(SettingNames.THEME, themeTypes.Standard) == themeTypes.Intox3)
            {
                WaitTimer = new System.Timers.Timer(6000);
                WaitTimer.AutoReset = false;
                WaitTimer.Elapsed += WaitTimer_Elapsed;

                MessageTimer = new System.Timers.Timer(3000);
                MessageTimer.Elapsed += MessageTimer_Elapsed;
            }
        }

        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Runs when the view loads. It reloads products, creates CartItems before DisplayProducts
        /// needs it, builds the first display and then subscribes to events. Each subscription here
        /// has a matching removal in Unloaded, and loading twice without an unload would attach
        /// every handler twice.
        /// </summary>
        private void Loaded()
        {
            ProductsList = equipmentRepository.GetProducts();
            CartItems = new ObservableCollection<CartItemViewModel>();

            GetText();

            DisplayProducts();

            // The activity is fetched before its CardReadError event is subscribed below. It is
            // kept in a field so Unloaded can unsubscribe from the same instance.
            shoppingActivity = sessionService.GetActivity<IShoppingActivity>(false);

            shoppingCartService.ShoppingCart.CollectionChanged += ShoppingCart_CollectionChanged;
            shoppingCartService.ShoppingCartCancelled += ShoppingCartService_ShoppingCartCancelled;
            shoppingCartService.ConfirmRemoval += ShoppingCartService_ConfirmRemoval;
            shoppingActivity.CardReadError += ShoppingActivity_CardReadError;
            middlewareService.AdvertisementUpdate += MiddlewareService_AdvertisementUpdate;
            delayTimer.Elapsed += DelayTimer_Elapsed;

            // The registration is keyed on this instance. Unloaded unregisters it; registering the
            // same recipient again for this message type without that would throw.
            WeakReferenceMessenger.Default.Register<ChangeLanguageMessage>(this, (r, m) =>
            {
                UpdateText(m);
            });

            // These messages tell other parts of the UI which elements to show while the cart
            // screen is up. The view-cart button is hidden here and shown again by Unloaded.
            WeakReferenceMessenger.Default.Send(new WelcomeTextVisible
            {
                Visible = true,
                Notification = "WelcomeTextVisible"
            });
            WeakReferenceMessenger.Default.Send(new HorizontalMenuVisible
            {
                Visible = true,
                Notification = "HorizontalMenuVisible"
            });

            WeakReferenceMessenger.Default.Send(new ViewCartButtonVisible
            {
                Visible = false
            });

            // The interpolation turns the application resource into a string, giving an empty
            // string when the resource is missing.
            ShoppingCartAddImageSource = $"{System.Windows.Application.Current.Resources["ShoppingCartAddImageSource"]}";

            // The single-line setting, which defaults to true, picks one of the two cart layouts.
            // DisplayProducts reads the same setting to decide whether to expand quantities into
            // separate rows.
            if (configuration.GetValue(SettingNames.SHOPPINGCART_SINGLE_LINE_ITEM, true))
            {
                FullViewCartVisiblity = System.Windows.Visibility.Collapsed;
                SingleLineItemVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                FullViewCartVisiblity = System.Windows.Visibility.Visible;
                SingleLineItemVisibility = System.Windows.Visibility.Collapsed;
            }

            // A mock UCB hides the vend button. A real one shows it only outside the Intox3 theme;
            // with Intox3, neither the vend button nor the header message is set here.
            if (deviceService.GetDevice<IUcb>() is MockUcb)
            {
                VendButtonVisibility = System.Windows.Visibility.Hidden;
                WeakReferenceMessenger.Default.Send(new HeaderVisible
                {
                    Visible = true,
                    Notification = "HeaderVisible"
                });
            }
            else
            {
                if (configuration.GetValue(SettingNames.THEME, themeTypes.Standard) != themeTypes.Intox3)
                {
                    VendButtonVisibility = System.Windows.Visibility.Visible;
                    WeakReferenceMessenger.Default.Send(new HeaderVisible
                    {
                        Visible = true,
                        Notification = "HeaderVisible"
                    });
                }
            }

        }
        /// <summary>
        /// Reverses Loaded. It stops the advertisement rotation, removes the delay timer handler
        /// and the messenger registration, and detaches every service event, so this view model no
        /// longer reacts to cart changes while off screen.
        /// </summary>
        private void Unloaded()
        {
            DisplayPromos = false;

            delayTimer.Elapsed -= DelayTimer_Elapsed;
            WeakReferenceMessenger.Default.Unregister<ChangeLanguageMessage>(this);

            // CartItems is null only before the first Loaded, so the view-cart button is shown
            // again whenever the screen has been loaded at least once.
            if (CartItems != null)
            {
                WeakReferenceMessenger.Default.Send(new ViewCartButtonVisible
                {
                    Visible = true
                });
            }

            shoppingCartService.ShoppingCart.CollectionChanged -= ShoppingCart_CollectionChanged;
            shoppingCartService.ShoppingCartCancelled -= ShoppingCartService_ShoppingCartCancelled;
            shoppingCartService.ConfirmRemoval -= ShoppingCartService_ConfirmRemoval;
            shoppingActivity.CardReadError -= ShoppingActivity_CardReadError;
            middlewareService.AdvertisementUpdate -= MiddlewareService_AdvertisementUpdate;
        }

        /// <summary>
        /// Requests the vend control as a dialog. No cart state changes here.
        /// </summary>
        private void Vend()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(VendControl),
                Notification = "ShowVend"
            });
        }

        /// <summary>
        /// Reloads every label from the language service and tells the welcome section which header
        /// to show. Callers set CartVisibility first, because the header choice here depends on it.
        /// </summary>
        private void GetText()
        {
            // Each resource lookup falls back to the key name itself, so the language service is
            // still asked for a key when the theme defines none.
            string welcomeTop = Application.Current.Resources["WELCOME_MESSAGE_TOP"] != null
                ? Application.Current.Resources["WELCOME_MESSAGE_TOP"].ToString()
                : "WELCOME_MESSAGE_TOP";
            string welcomeBottom = Application.Current.Resources["WELCOME_MESSAGE_BOTTOM"] != null
                ? Application.Current.Resources["WELCOME_MESSAGE_BOTTOM"].ToString()
                : "WELCOME_MESSAGE_BOTTOM";
            string checkout = Application.Current.Resources["CHECKOUT"] != null ? Application.Current.Resources["CHECKOUT"].ToString() : "CHECKOUT";

            //welcome and cart text
            this.CheckoutText = this.languageService.GetValue(checkout);
            this.QTYText = this.languageService.GetValue("QTY");
            this.ModifyText = this.languageService.GetValue("MODIFY");
            this.DescriptionText = this.languageService.GetValue("DESCRIPTION");
            this.PriceText = this.languageService.GetValue("PRICE");
            this.CheckoutText = this.languageService.GetValue("CHECKOUT");
            this.EmptyCardText = this.languageService.GetValue("CANCEL");
            this.TotalText = this.languageService.GetValue("TOTAL");

            this.CartHeaderText = this.languageService.GetValue("CART");
            this.SubtotalText = this.languageService.GetValue("SUBTOTAL");
            this.PromotionalDiscountText = this.languageService.GetValue("PROMOTIONAL_DISCOUNT");
            this.TaxText = this.languageService.GetValue("TAX");
            this.DepositText = this.languageService.GetValue("DEPOSIT");
            this.FeeText = this.languageService.GetValue("FEE");
            this.AddMoreText = this.languageService.GetValue("KEEP_SHOPPING");
            ClickAddText = this.languageService.GetValue("CLICK_ADD");

            // While the cart is hidden, the welcome lines come from theme resources, and only the
            // Orion and Sentinel themes show the bottom line. While the cart is visible, the fixed
            // YOUR_CART and PAY_GO keys are used.
            if (this.CartVisibility != Visibility.Visible)
            {
                if (configuration.GetValue(SettingNames.THEME) == themeTypes.Orion.ToString() || configuration.GetValue(SettingNames.THEME) == themeTypes.Sentinel.ToString())
                {
                    WeakReferenceMessenger.Default.Send(new WelcomeSectionMessage
                    {
                        HeaderOnTheTop = this.languageService.GetValue(welcomeTop),
                        HeaderOnTheBottom = this.languageService.GetValue(welcomeBottom),
                        CartVisibility = System.Windows.Visibility.Hidden
                    });
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new WelcomeSectionMessage
                    {
                        HeaderOnTheTop = this.languageService.GetValue(welcomeTop),
                        HeaderOnTheBottom = "",
                        CartVisibility = System.Windows.Visibility.Hidden
                    });
                }
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new WelcomeSectionMessage
                {
                    HeaderOnTheTop = this.languageService.GetValue("YOUR_CART"),
                    HeaderOnTheBottom = this.languageService.GetValue("PAY_GO"),
                    CartVisibility = System.Windows.Visibility.Hidden,
                });
            }
        }

        /// <summary>
        /// The cart collection can change off the UI thread, since AddAll adds items from a
        /// background task. Dispatcher.Invoke therefore runs the rebuild on the UI thread and
        /// blocks the caller until it finishes.
        /// </summary>
        private void ShoppingCart_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                DisplayProducts();
            });
        }

        private void ShoppingCartService_ShoppingCartCancelled(object sender, EventArgs e)
        {
            //If shopping cart gets cancelled, then empty the cart
            this.EmptyCart();
        }

        /// <summary>
        /// Reloads the filtered list on the UI thread. The advertisement on screen stays until the
        /// rotation reaches the next one.
        /// </summary>
        private void MiddlewareService_AdvertisementUpdate(object sender, EventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                LoadAdvertisements();
            });
        }

        /// <summary>
        /// Copies the item into a fresh ShoppingCartItem for the confirmation view model, then
        /// sends the dialog request on the DisplayRemoveConfirm token. Only recipients registered
        /// for that token receive it, whereas RemoveProduct sends the same kind of request without
        /// a token.
        /// </summary>
        private void ShoppingCartService_ConfirmRemoval(object sender, ShoppingCartItem item)
        {
            var vm = App.Current.Services.GetService<RemoveProductConfirmationViewModel>();
            vm.SelectedProduct = new ShoppingCartItem
            {
                Product = item.Product,
                Quantity = item.Quantity,
                ScannedBarcode = item.ScannedBarcode
            };
            var windowMessage = new DialogWindowMessage
            {
                UserControlType = typeof(RemoveProductConfirmationControl)
            };
            WeakReferenceMessenger.Default.Send(windowMessage, "DisplayRemoveConfirm");
        }

        /// <summary>
        /// Shows an error only when the cart can check out. The enum name is used as the language
        /// key, with a fixed English text when the lookup returns null, and the dialog returns to
        /// the checkout control after its 3000 timeout.
        /// </summary>
        private void ShoppingActivity_CardReadError(object sender, CardReadErrorTypes e)
        {
            if (shoppingCartService.CanCheckout())
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    var vm = App.Current.Services.GetService<DialogMessageViewModel>();
                    vm.DialogMessage = languageService.GetValue(e.ToString()) ?? "Unknown Card Read Error";
                    vm.ReturnType = typeof(CheckoutControl);

                    WeakReferenceMessenger.Default.Send(new DialogWindowMessage
                    {
                        UserControlType = typeof(DialogMessageControl),
                        DialogTimeout = new DialogTimeoutMessage { Timeout = 3000 },
                        Notification = "CardReadError"
                    });
                });
            }
        }

        /// <summary>
        /// Any language change re-reads all labels; the message content itself is not used.
        /// </summary>
        private void UpdateText(ChangeLanguageMessage msg)
        {
            this.GetText();
        }

        /// <summary>
        /// Timer events arrive on a thread-pool thread, so the next advertisement is built through
        /// the dispatcher. Application.Current is checked because it can be null during shutdown,
        /// and exceptions are logged so they do not escape the timer callback.
        /// </summary>
        private void DelayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (DisplayPromos)
            {
                try
                {
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            this.StartNextAdvertisement();
                        });
                    }
                }
                catch (Exception exc)
                {
                    logger.Error(exc, "An exception was thrown while attempting to display ads");
                }
            }
        }
        #endregion Public Methods

        #region Public Methods

        /// <summary>
        /// Show the cart panel and hide the advertisement panel
        /// </summary>
        public void ShowCart()
        {
            // These three assignments switch the layout to the cart view.
            CartVisibility = Visibility.Visible;
            AdvertisementVisibility = Visibility.Collapsed;
            GivingMachineUIVisibility = Visibility.Collapsed;

            // With Intox3, the add-more action moves to the horizontal menu view model, whose
            // small view-cart button is hidden while the cart itself is shown. Other themes show
            // this view's own add-more button.
            if (configuration.GetValue(SettingNames.THEME, themeTypes.Standard) == themeTypes.Intox3)
            {
                welcomeMessage.VendButtonVisibility = Visibility.Collapsed;
                AddMoreButtonVisibility = Visibility.Collapsed;
                var vm = App.Current.Services.GetService<HorizontalButtonMenuViewModel>();
                vm.VendAddMoreVisibility = Visibility.Visible;
                vm.ViewCartButtonSmall = Visibility.Collapsed;
            }
            else
            {
                AddMoreButtonVisibility = Visibility.Visible;
            }

            // GetText runs after CartVisibility is Visible, so it sends the YOUR_CART and PAY_GO
            // header.
            GetText();
        }
        /// <summary>
        /// Show the advertisement panel and hide the cart panel
        /// </summary>
        public void HideCart()
        {
            // CartVisibility is collapsed before GetText, so the welcome header is sent rather
            // than the cart header.
            CartVisibility = Visibility.Collapsed;
            GivingMachineUIVisibility = Visibility.Collapsed;
            GetText();

            // With Intox3, the giving machine panel takes the advertisement's place, and the small
            // view-cart button appears only when CartItems has rows. Other themes show the
            // advertisement panel.
            if (configuration.GetValue(SettingNames.THEME, themeTypes.Standard) == themeTypes.Intox3)
            {
                AdvertisementVisibility = Visibility.Collapsed;
                welcomeMessage.VendButtonVisibility = Visibility.Collapsed;
                GivingMachineUIVisibility = Visibility.Visible;
                var vm = App.Current.Services.GetService<HorizontalButtonMenuViewModel>();
                vm.VendAddMoreVisibility = Visibility.Collapsed;
                if (CartItems.Count > 0)
                {
                    vm.ViewCartButtonSmall = Visibility.Visible;
                }
            }
            else
            {
                AdvertisementVisibility = Visibility.Visible;
                welcomeMessage.VendButtonVisibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Rebuilds the screen from the cart service. With a cart that can check out, it replaces
        /// CartItems with freshly built rows and recomputes the totals; otherwise it switches to
        /// the advertisement rotation. It is called on load, on every cart change, and after add or
        /// empty.
        /// </summary>
        public void DisplayProducts()
        {
            CartItems.Clear();
            if (shoppingCartService.CanCheckout())
            {
                //clear the app timer and show the cart
                DisplayPromos = false;
                ShowCart();

                // A new collection replaces the cleared one, and the CartItems setter raises a
                // change notification so the view rebinds to it.
                CartItems = new ObservableCollection<CartItemViewModel>();
                foreach (var item in shoppingCartService.ShoppingCart)
                {
                    // Example: an item with Quantity 3 gives three rows when the single-line
                    // setting is on, which is its default, and one row when it is off. An item
                    // with Quantity 1 gives one row either way.
                    if (item.Quantity > 1 && configuration.GetValue(SettingNames.SHOPPINGCART_SINGLE_LINE_ITEM, true))
                    {
                        // using single line cart...display each item as single item

                        for (int i = 0; i < item.Quantity; i++)
                        {
                            ShoppingCartDesign(item, CartItems);
                        }
                    }
                    else
                    {
                        ShoppingCartDesign(item, CartItems);
                    }
                }

                var cart = shoppingCartService.GetShoppingCart();
                cart.GetShoppingCartTotal(configuration);
                CalculateTotals();
            }
            else
            {
                // When the cart cannot check out, this path re-enables the rotation, reloads the
                // advertisements and shows the first one at once. It also clears the
                // age-restriction PIN success flag on the login view model.
                DisplayPromos = true;

                //hide cart panel
                HideCart();

                LoadAdvertisements();
                StartNextAdvertisement();

                App.Current.Services.GetService<LogInViewModel>().isAgeRestrictionPinSuccess = false;
            }
        }

        /// <summary>
        /// Adds one row for the item and, when the cart has promotions, at most one promotion row,
        /// for the first promotion whose product code matches. The parameter shadows the CartItems
        /// property, so rows go to the collection the caller passes. The promotion row is skipped
        /// when Contains finds an equal row, which depends on how CartItemViewModel defines
        /// equality.
        /// </summary>
        private void ShoppingCartDesign(ShoppingCartItem item, ObservableCollection<CartItemViewModel> CartItems)
        {
            CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
            if (shoppingCartService.ShoppingCartPromotions.Any())
            {
                var promo = shoppingCartService.ShoppingCartPromotions.Where(x => x.Product.Code == item.Product.Code).FirstOrDefault();
                if (promo != null && !CartItems.Contains(new CartItemViewModel(promo, promo.SlotNumbers)))
                {

                    // A promotion other than an open discount also needs a row in the cart whose
                    // product code is one of the promotion's products. An open discount is added
                    // without that check.
                    if (promo.Promotion.PromotionTypeId != PromotionTypes.OpenDiscount)
                    {
                        //only show product promotion if its products of the promotion is in the cart
                        if (CartItems.Any(x => promo.Promotion.PromotionProducts.Any(y => y.ProductCode == x.Product.Code)))
                        {
                            CartItems.Add(new CartItemViewModel(promo, promo.SlotNumbers));
                        }
                    }
                    else
                    {
                        //show open discount
                        CartItems.Add(new CartItemViewModel(promo, promo.SlotNumbers));
                    }
                }
            }
        }

        /// <summary>
        /// Shows the product info dialog for a cart row. The 0 passed to SetProductInfo takes the
        /// place where LookupSelection passes the selected slot number.
        /// </summary>
        private void ProductDisplayInfo(CartItemViewModel item)
        {
            var vm = App.Current.Services.GetService<ProductInfoViewModel>();

            vm.SetProductInfo(item, 0);
            var duration = new DialogTimeoutMessage { Name="ProductInfo", Timeout = 30000 };
            var windowMessage = new DialogWindowMessage
            {
                UserControlType = typeof(ProductInfoControl),
                DialogTimeout = duration,
                Notification = "ShowProductInfo"
            };
            WeakReferenceMessenger.Default.Send(windowMessage);
        }


        /// <summary>
        /// Reads the totals from the shopping cart service, then sets the tiered discount texts and
        /// the row heights that show or hide each optional line. A row gets .05 or .09 star when
        /// its amount is positive and 0 star otherwise.
        /// </summary>
        private void CalculateTotals()
        {
            List<CartTotal> carttotal = new List<CartTotal>();
            Totals = this.shoppingCartService.GetShoppingCartTotal();

            if (Totals.TieredDiscount > 0)
            {
                this.TieredDiscountHeight = new System.Windows.GridLength(.05, System.Windows.GridUnitType.Star);
                IBillValidator? billValidator = deviceService.GetDevice<IBillValidator>();
                // The cash variant of the message is used only when cash checkout is enabled and
                // the bill validator is not a mock. Both formats receive the stored value name as
                // their only format argument.
                if(configuration.GetValue(SettingNames.CREDITHANDLER_ALLOWCASHCHECKOUT, false) && !(billValidator is MockBillValidator))
                {
                    this.TieredDiscountText = String.Format(languageService.GetValue("TIERED_DISCOUNT_CASH_MESSAGE"), creditHandlerService.GetStoredValueName());
                }
                else
                {
                    this.TieredDiscountText = String.Format(languageService.GetValue("TIERED_DISCOUNT_MESSAGE"), creditHandlerService.GetStoredValueName());
                }
                
                this.TieredDiscountSaveText = languageService.GetValue("TIERED_DISCOUNT_SAVE_MESSAGE");
                this.TieredDiscountAmount = Totals.TieredDiscount;
            }
            else
            {
                this.TieredDiscountHeight = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
                this.TieredDiscountText = string.Empty;
                this.TieredDiscountSaveText = string.Empty;
                this.TieredDiscountAmount = 0m;
            }

            // With no rows, the five amounts keep their previous values, and the row visibility
            // checks below use those values.
            if (CartItems.Any())
            {
                this.SubtotalAmount = totals.SubTotal;
                this.PromotionalDiscountAmount = totals.TotalDiscounts;
                this.TaxAmount = totals.TotalTaxes;
                this.DepositAmount = totals.TotalDeposits;
                this.FeeAmount = totals.TotalFees;
            }

            if (DepositAmount > 0)
            {
                this.DepositRow = new System.Windows.GridLength(.09, System.Windows.GridUnitType.Star);
            }
            else
            {
                DepositRow = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
            }
            if (PromotionalDiscountAmount > 0)
            {
                this.PromotionalRow = new System.Windows.GridLength(.09, System.Windows.GridUnitType.Star);
            }
            else
            {
                PromotionalRow = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
            }
            if (FeeAmount > 0)
            {
                this.FeeRow = new System.Windows.GridLength(.09, System.Windows.GridUnitType.Star);
            }
            else
            {
                FeeRow = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
            }
            // GrandTotalValue comes from the same totals object that was read at the top of this
            // method.
            this.GrandTotalValue = totals.Total;
            this.CartTotals = carttotal.ToArray();
        }

        /// <summary>
        /// Acts only while the shopping activity is focused. The slot passed to AddItem is the
        /// Value of the row's first SlotNumbers entry, or 0 when the row has none.
        /// </summary>
        private void AddProduct(CartItemViewModel item)
        {
            if (shoppingActivity.IsFocused)
            {
                var i = 0;

                if (item.SlotNumbers.Any())
                {
                    i = item.SlotNumbers.FirstOrDefault().Value;
                }

                shoppingCartService.AddItem(item.Product, item.ScannedBarcode, i);

                DisplayProducts();
            }
        }

        /// <summary>
        /// Acts only while the shopping activity is focused. A row with Quantity above 1 loses one
        /// unit at once, while the last unit needs confirmation: the item is copied into the
        /// confirmation view model before the dialog is requested. Example: Quantity 2 goes
        /// straight to 1, and Quantity 1 opens the dialog.
        /// </summary>
        private void RemoveProduct(CartItemViewModel item)
        {
            if (shoppingActivity.IsFocused)
            {
                if (item.Quantity > 1)
                {
                    this.shoppingCartService.RemoveItem(item.Product, true);
                    DisplayProducts();
                }
                else
                {
                    var vm = App.Current.Services.GetService<RemoveProductConfirmationViewModel>();
                    vm.SelectedProduct = new ShoppingCartItem
                    {
                        Product = item.Product,
                        Quantity = item.Quantity,
                        ScannedBarcode = item.ScannedBarcode
                    };
                    var windowMessage = new DialogWindowMessage
                    {
                        UserControlType = typeof(RemoveProductConfirmationControl),
                        Notification = "DisplayRemoveConfirm"
                    };
                    WeakReferenceMessenger.Default.Send(windowMessage);
                }
            }
        }

        /// <summary>
        /// With Intox3 and a transaction fee above zero, checkout first opens the tiered pricing
        /// choice with isAddingToCart set to false. Otherwise it opens the checkout dialog
        /// directly.
        /// </summary>
        private void CheckOut()
        {
            if (configuration.GetValue(SettingNames.THEME, themeTypes.Standard) == themeTypes.Intox3
                && configuration.GetValue(SettingNames.TRANSACTIONFEE, 0m) > 0m)
            {
                var vm = App.Current.Services.GetService<TieredPricingOptViewModel>();
                vm.isAddingToCart = false;
                var dialogWindowMessage = new DialogWindowMessage
                {
                    UserControlType = typeof(TieredPricingOptControl),
                    Notification = "TieredPricing"
                };
                WeakReferenceMessenger.Default.Send(dialogWindowMessage);
            }
            else
            {
                var dialogWindowMessage = new DialogWindowMessage
                {
                    UserControlType = typeof(CheckoutControl),
                    Notification = "Checkout"
                };
                WeakReferenceMessenger.Default.Send(dialogWindowMessage);
            }
        }


        /// <summary>
        /// Records the cancelled cart before clearing it. The sale items and total are read from
        /// the service first, sent over UDP and shown in the snapshot dialog, and only then is the
        /// service cart emptied and the screen rebuilt. Calling shoppingCartService.EmptyCart any
        /// earlier would leave the snapshot and the UDP message without items.
        /// </summary>
        public void EmptyCart()
        {
            SelectionText = string.Empty;
            App.Current.Services.GetService<LogInViewModel>().isAgeRestrictionPinSuccess = false;

            WeakReferenceMessenger.Default.Send(new ShoppingCartCancelledMessage
            {
                Notification = "TakeSnapShot"
            });

            var snapshotViewModel = App.Current.Services.GetService<ShowSnapshotViewModel>();

            var shoppingCartTotal = this.shoppingCartService.GetShoppingCart().GetShoppingCartTotal(configuration);

            Sale cancelledSale = new Sale
            {
                SaleItems = shoppingCartService.ToSaleItems(),
                GrandTotal = shoppingCartTotal.Total,
                TransactionDate = DateTime.Now
            };
            snapshotViewModel.CancelledSale = cancelledSale;

            // Compares the number of cart lines with the total number of slot entries across them.
            // Example: two lines with one slot entry each give 2 <= 2, so isVendProduct is false;
            // two lines where one has no entries give 2 > 1, so it is true.
            if (shoppingCartService.ShoppingCart.Count <= shoppingCartService.ShoppingCart.Sum(x => x.SlotNumbers.Count))
            {
                snapshotViewModel.isVendProduct = false;
            }
            else
            {
                snapshotViewModel.isVendProduct = true;
            }

            SendCancelledSaleMessage(cancelledSale);

            var eventMessage = new DialogWindowMessage
            {
                UserControlType = typeof(ShowSnapshotControl),
                DialogTimeout = new DialogTimeoutMessage { Name = "DisplaySnapShot", Timeout = 6000 },
                Notification = "TakeSnapshot"
            };
            WeakReferenceMessenger.Default.Send(eventMessage);

            shoppingCartService.EmptyCart();

            DisplayProducts();
        }

        /// <summary>
        /// Builds one SaleData flagged as cancelled, formats each sale item's price as currency in
        /// the current culture, and sends the result as a one-element list over UDP.
        /// </summary>
        private void SendCancelledSaleMessage(Sale sale)
        {
            var sd = new SaleData
            {
                Canceled = true,
                AddedProduct = false,
                IsScreenSaverOn = false,
                Processed = DateTime.Now,
                Products = new List<ProductData>()
            };


            foreach (var saleItem in sale.SaleItems)
            {
                sd.Products.Add(new ProductData
                {
                    Count = saleItem.Quantity,
                    Name = saleItem.ProductName,
                    Price = saleItem.Price.ToString("c"),
                    ProductCode = saleItem.ProductCode
                });
            }

            udpMessageService.SendMessage(new List<SaleData> { sd });


        }

        /// <summary>
        /// Switches the main content to product search without changing the cart.
        /// </summary>
        private void ContinueShopping()
        {
            WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage
            {
                UserControlType = typeof(ProductSearchControl),
                Notification = "SwitchCurrentViewContent"
            });
        }

        /// <summary>
        /// Keeps the product, barcode and slot for ReSendTheProduct, then opens the age restriction
        /// dialog through the dispatcher, so this method can be called from a thread other than the
        /// UI thread.
        /// </summary>
        public void AgeRestriction(Product product, string scannedBarcode, int slotNum)
        {
            ProductToSend = product;
            ScannedBarcodeToSend = scannedBarcode;
            SlotNumToSend = slotNum;

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var windowMessage = new DialogWindowMessage()
                {
                    UserControlType = typeof(AgeRestrictionsControl),
                    DialogTimeout = new DialogTimeoutMessage() { Name = "AgeRestrictionsControl", Timeout = 20000 },
                    Notification = "AgeRestrictionsControl"
                };
                WeakReferenceMessenger.Default.Send(windowMessage);
            });
        }

        /// <summary>
        /// After the right PIN the kept product goes into the cart itself: the shopping activity's
        /// AddItem would ask for the PIN again.
        /// </summary>
        public void ReSendTheProduct()
        {
            sessionService.GetActivity<IShoppingActivity>(true);
            shoppingCartService.AddItem(this.ProductToSend, this.ScannedBarcodeToSend, this.SlotNumToSend);
        }
        #endregion Public Methods

        #region Advertisements
        /// <summary>
        /// Keeps only image advertisements marked for the home screen whose date window contains
        /// the current time. A null start or end date leaves that side open, and the comparisons
        /// are strict, so an advertisement is excluded at exactly its start or end instant.
        /// </summary>
        private void LoadAdvertisements()
        {
            //reload all advertisements when 1st going to shopping cart
            advertisements = equipmentRepository.GetAdvertisements().Where(p => p.AdvertisementType == AdvertisementTypes.Image
                                                                && p.HomeScreen == true
                                                                && (p.StartDate == null || p.StartDate < DateTime.Now)
                                                                && (p.EndDate == null || p.EndDate > DateTime.Now)
                                                                ).ToList();
        }

        /// <summary>
        /// Shows one advertisement and advances the round-robin index. Example: with three
        /// advertisements and CurrentPromoIndex 3, the index wraps to 0, advertisement 0 is shown
        /// and the index becomes 1. With none, it reloads the list and restarts the 3000 ms delay
        /// timer, so it checks again every three seconds while DisplayPromos is true.
        /// </summary>
        private void StartNextAdvertisement()
        {
            _advertisementContent.Children.Clear();
            if (advertisements.Any())
            {
                if (CurrentPromoIndex >= advertisements.Count())
                {
                    CurrentPromoIndex = 0;
                }
                var currentAdvertisement = advertisements.ElementAtOrDefault(CurrentPromoIndex++);
                CreateAdvertisementButton(currentAdvertisement);
            }
            else
            {
                LoadAdvertisements();
                this.delayTimer.Start();
            }
        }

        /// <summary>
        /// Builds a button holding the advertisement's image and its optional title and dates,
        /// fades it in over one second, and starts a one-second fade-out at ten seconds. The
        /// storyboard's Completed event then restarts the delay timer, so one advertisement stays
        /// about eleven seconds, followed by a three-second gap.
        /// </summary>
        private void CreateAdvertisementButton(Advertisement currentAdvertisement)
        {
            try
            {
                BitmapImage _bi = new BitmapImage();
                _bi.BeginInit();
                // The image bytes are copied into a separate stream and rewound so the decoder
                // reads from the start. OnLoad decodes everything at EndInit, so the image does
                // not depend on the stream afterwards.
                _bi.StreamSource = new MemoryStream();
                _bi.CacheOption = BitmapCacheOption.OnLoad;
                _bi.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;

                using (var stream = new System.IO.MemoryStream(currentAdvertisement.DataFile.Data))
                {
                    stream.CopyTo(_bi.StreamSource);
                    _bi.StreamSource.Seek(0, System.IO.SeekOrigin.Begin);
                }

                _bi.EndInit();
                _bi.Freeze(); // turn this on to allow cross-thread operation
                var buttonStyle = App.Current.FindResource("MainMenuButton") as Style;
                var promoContentStyle = App.Current.FindResource("AdvertisementButtonTextBlock") as Style;

                // The grid has three columns weighted 1:2:1 and three rows weighted 4:1:1. The
                // image spans all columns in both layouts, and any text uses the two short rows.
                Grid content = new()
                {
                };
                content.ColumnDefinitions.Add(new()
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });
                content.ColumnDefinitions.Add(new()
                {
                    Width = new GridLength(2, GridUnitType.Star)
                });
                content.ColumnDefinitions.Add(new()
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });

                content.RowDefinitions.Add(new()
                {
                    Height = new GridLength(4, GridUnitType.Star)
                });
                content.RowDefinitions.Add(new()
                {
                    Height = new GridLength(1, GridUnitType.Star)
                });
                content.RowDefinitions.Add(new()
                {
                    Height = new GridLength(1, GridUnitType.Star)
                });

                Button btn = new()
                {
                    Style = buttonStyle,
                };
                // The command path is resolved against the DataContext the button inherits once it
                // sits in the view, while the parameter binds directly to this advertisement's Id
                // as its source.
                btn.SetBinding(Button.CommandProperty, new System.Windows.Data.Binding("SelectPromoCommand"));
                btn.SetBinding(Button.CommandParameterProperty, new System.Windows.Data.Binding { Source = currentAdvertisement.Id });
                Image image = new Image()
                {
                    Source = _bi,
                    Stretch = Stretch.Uniform,
                    Margin = new System.Windows.Thickness(10)
                };

                // Without a title, the button is made transparent and the image fills every row
                // and column.
                if (!currentAdvertisement.ShowTitle)
                {
                    btn.Margin = new System.Windows.Thickness(0, 0, 0, 0);
                    btn.Background = Brushes.Transparent;
                    btn.BorderBrush = Brushes.Transparent;

                    Grid.SetRowSpan(image, 3);
                    System.Windows.Controls.Grid.SetColumn(image, 0);
                    System.Windows.Controls.Grid.SetColumnSpan(image, 3);
                    content.Children.Add(image);
                }
                else
                {
                    Grid.SetColumn(image, 0);
                    Grid.SetColumnSpan(image, 3);
                    content.Children.Add(image);

                    TextBlock txt = new TextBlock()
                    {
                        Style = promoContentStyle,
                        Padding = new System.Windows.Thickness(10)
                    };
                    txt.Text = currentAdvertisement.Title;

                    Viewbox txtbox = new Viewbox()
                    {
                        Stretch = Stretch.Uniform,
                        StretchDirection = StretchDirection.DownOnly
                    };
                    txtbox.Child = txt;
                    // With a start date, the title takes row 1 and a validity line takes row 2.
                    // Without one, the title spans both rows.
                    if (currentAdvertisement.StartDate != null)
                    {
                        Grid.SetColumnSpan(txtbox, 3);
                        Grid.SetRow(txtbox, 1);
                        content.Children.Add(txtbox);

                        txt = new TextBlock()
                        {
                            Style = promoContentStyle,
                            Padding = new System.Windows.Thickness(10)
                        };

                        if (currentAdvertisement.EndDate != null)
                        {
                            // The localized text serves as the format string and receives the
                            // start date and the end date, both in short date form, as its two
                            // arguments.
                            txt.Text = string.Format($"{languageService.GetValue("OFFER_VALID_THROUGH")}", currentAdvertisement.StartDate.Value.ToShortDateString(), currentAdvertisement.EndDate.Value.ToShortDateString());
                        }
                        else
                        {
                            // Without an end date, the localized text is followed by a space and
                            // the short start date.
                            txt.Text = $"{languageService.GetValue("OFFER_VALID_STARTING")} {currentAdvertisement.StartDate.Value.ToShortDateString()}";
                        }
                        txtbox = new Viewbox()
                        {
                            Stretch = Stretch.Uniform,
                            StretchDirection = StretchDirection.DownOnly
                        };
                        txtbox.Child = txt;
                        Grid.SetColumnSpan(txtbox, 3);
                        Grid.SetRow(txtbox, 2);
                        content.Children.Add(txtbox);
                    }
                    else
                    {
                        Grid.SetColumnSpan(txtbox, 3);
                        Grid.SetRowSpan(txtbox, 2);
                        Grid.SetRow(txtbox, 1);
                        content.Children.Add(txtbox);
                    }

                }

                btn.Content = content;


                // A new storyboard replaces the previous one in the field on each cycle.
                story = new Storyboard();

                TimeSpan duration = TimeSpan.FromMilliseconds(1000);
                DoubleAnimation animationFirst = new DoubleAnimation()
                {
                    From = 0.0,
                    To = 1.0,
                    Duration = new Duration(duration)
                };
                DoubleAnimation animationLast = new DoubleAnimation()
                {
                    From = 1.0,
                    To = 0.0,
                    Duration = new Duration(duration),
                    BeginTime = TimeSpan.FromSeconds(10)
                };


                Storyboard.SetTarget(animationFirst, btn);
                Storyboard.SetTargetProperty(animationFirst, new PropertyPath(UIElement.OpacityProperty));
                story.Children.Add(animationFirst);
                story.Begin(btn);

                Storyboard.SetTarget(animationLast, btn);
                Storyboard.SetTargetProperty(animationLast, new PropertyPath(UIElement.OpacityProperty));
                story.Children.Add(animationLast);

                story.Completed += Story_Completed;
                story.Begin(btn);

                AdvertisementContent.Children.Add(btn);

            }
            catch (Exception e)
            {
                logger.Error(e, "An exception was thrown while attempting to load advertisement content");
                // On failure, the Completed handler is detached and the delay timer is started
                // directly, so the rotation moves on to the next advertisement after the usual
                // gap.
                if (story != null)
                {
                    story.Completed -= Story_Completed;
                }
                this.delayTimer.Start();
            }
        }

        /// <summary>
        /// Detaches itself first, so a later Completed on the same storyboard does nothing. It then
        /// starts the three-second gap before the next advertisement.
        /// </summary>
        private void Story_Completed(object sender, EventArgs e)
        {
            story.Completed -= Story_Completed;
            this.delayTimer.Start();
        }

        /// <summary>
        /// Finds the clicked advertisement by Id in the current list, which gives null if a reload
        /// removed it. The result is handed to the details view model before the details dialog is
        /// requested.
        /// </summary>
        private void SelectAdvertisement(int promoID)
        {
            var promo = advertisements.Where(x => x.Id == promoID).FirstOrDefault();

            var promoScreenViewModel = App.Current.Services.GetService<AdvertisementDetailsViewModel>();
            promoScreenViewModel.Promo = promo;

            var duration = new DialogTimeoutMessage { Timeout = 20000, Name = "PromoDetails" };

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(AdvertisementDetailsControl),
                DialogTimeout = duration,
                Notification = "DisplayPromo"
            });
        }
        #endregion Advertisements

        #region Product Selection
        /// <summary>
        /// Runs on a thread-pool thread six seconds after the last keypad press, because
        /// ResetWaitTimer restarts this single-shot timer on every press.
        /// </summary>
        private void WaitTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ClearSelection();
        }

        private void MessageTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ClearSelection();
        }

        /// <summary>
        /// Replaces the entry with the localized prompt, trimmed, and stops both timers. This is
        /// the common end state after a timeout, Clear, a completed slot lookup, AddAll and the
        /// invalid-message period.
        /// </summary>
        private void ClearSelection()
        {
            string item = Application.Current.Resources["SELECTION_ENTER"] != null
                ? Application.Current.Resources["SELECTION_ENTER"].ToString()
                : "SELECTION_ENTER";
            this.SelectionText = languageService.GetValue(item).Trim();
            MessageTimer.Stop();
            WaitTimer.Stop();
        }

        /// <summary>
        /// Appends one digit per press and looks the entry up once it reaches three characters.
        /// Example: presses 1, 2 and 3 build 123, wait 500 ms so the third digit can be seen, then
        /// parse to 123 and call LookupSelection. Text already longer than three characters is
        /// cleared first and MessageTimer is stopped, so a pending message is replaced by the new
        /// digit.
        /// </summary>
        private async void OnSelectNumber(string value)
        {
            if (SelectionText.Length > 3)
            {
                this.SelectionText = string.Empty;
                MessageTimer.Stop();
            }
            if (SelectionText.Length < 3)
            {
                SelectionText += value.ToString();
            }

            if (SelectionText.Length == 3)
            {
                await Task.Delay(500);
                // TryParse rejects entries that are not whole numbers; those show the
                // invalid-selection message instead.
                if (int.TryParse(SelectionText, out int s))
                {
                    LookupSelection(s);
                }
                else
                {
                    ShowInvalidSelection();
                }
            }

            // Every press restarts the six-second wait, including the press that completed a
            // lookup.
            ResetWaitTimer();
        }

        private void ResetWaitTimer()
        {
            WaitTimer.Stop();
            WaitTimer.Start();
        }

        private void OnClear()
        {
            ClearSelection();
        }

        /// <summary>
        /// The message stays until MessageTimer's first tick, 3000 ms later, calls ClearSelection.
        /// </summary>
        private void ShowInvalidSelection()
        {
            MessageTimer.Start();
            this.SelectionText = languageService.GetValue("SELECTION_INVALID");
        }

        private void ShowError()
        {
            MessageTimer.Start();
            this.SelectionText = languageService.GetValue("ERROR");
        }

        /// <summary>
        /// Removes the last character when there are at least two, clears to the prompt when
        /// exactly one remains, and counts presses on empty text. Example: 12 becomes 1 and clicks
        /// resets to 0; 1 clears the entry; five presses on empty text stop the wait timer and open
        /// the operator login.
        /// </summary>
        private void OnDelete()
        {
            if (SelectionText.Length > 1)
            {
                SelectionText = SelectionText.Remove(SelectionText.Length - 1, 1);
                clicks = 0;
            }
            else if (SelectionText.Length == 0)
            {
                clicks++;
            }
            else
            {
                ClearSelection();
                clicks = 0;
            }
            if (clicks >= 5)
            {
                WaitTimer!.Stop();
                clicks = 0;
                App.Current.Services.GetService<LogInViewModel>().OperatorMenuLogin = true;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage
                {
                    UserControlType = typeof(LogInControl),
                    Notification = "LogInControl"
                });
            }
        }

        /// <summary>
        /// Joins planogram slots that have a nonzero slot number to products by code, groups them
        /// by product code, and adds one unit of each product using its first matching slot. The
        /// adds run on a background task while the view switches to the cart at once, so the cart
        /// fills in after the switch, and ShoppingCart_CollectionChanged moves the resulting
        /// updates to the UI thread.
        /// </summary>
        public void AddAll()
        {
            var grp = (from pl in equipmentRepository.GetPlanogramSlots(true).Where(pl => pl.SlotNum != 0)
                       join p in equipmentRepository.GetProducts()
                       on pl.ProductCode equals p.Code
                       group new { Product = p, PlanogramSlot = pl } by p.Code into g
                       select g).ToList();
            Task ts = new Task(() =>
            {
                foreach (var g in grp)
                {
                    shoppingCartService.AddItem(g.First().Product, string.Empty, g.First().PlanogramSlot.SlotNum);
                }
            });
            ts.Start();
            WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage { UserControlType = typeof(ShoppingCartControl), Notification = "SwitchCurrentViewContent" });
            ClearSelection();
        }

        /// <summary>
        /// Maps a slot number to its planogram slot and product. It reuses the cart line for that
        /// product if there is one, or builds a one-unit line with no slot entries, and then shows
        /// its product info with the selection number. A slot whose product is missing only clears
        /// the entry, an unknown slot shows the invalid message, and any exception shows the error
        /// message and is logged.
        /// </summary>
        private void LookupSelection(int selection)
        {
            try
            {
                //This is for the "Add All for Testing"
                //777 is hard coded to add all products to the Cart. This helps when testing any Vending Machine so that all products can be added to the cart.
                if (selection == SelectedNumber)
                {
                    AddAll();
                    return;
                }
                //Get the slot selected
                var sel = equipmentRepository.GetPlanogramSlots(true).Where(x => x.SlotNum == selection).FirstOrDefault();

                if (sel != null)
                {
                    //verify valid product
                    var selectedProduct = equipmentRepository.GetProducts().Where(x => x.Code == sel.ProductCode).FirstOrDefault();
                    if (selectedProduct != null)
                    {
                        var selectedItem = shoppingCartService.ShoppingCart.Where(x => x.Product.Id == selectedProduct.Id).FirstOrDefault();

                        if (selectedItem == null)
                        {
                            //create an object for the Info selected
                            selectedItem = new ShoppingCartItem
                            {
                                Product = selectedProduct,
                                Quantity = 1,
                                ScannedBarcode = selectedProduct.Barcodes,
                                SlotNumbers = new Dictionary<int, int>()
                            };

                        }
                        CartItemViewModel item = new CartItemViewModel(selectedItem, selectedItem.SlotNumbers);
                        var duration = new DialogTimeoutMessage() { Name = "ProductInfo", Timeout = 30000 };
                        var vm = App.Current.Services.GetService<ProductInfoViewModel>();

                        vm.SetProductInfo(item, selection);
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage
                        {
                            UserControlType = typeof(ProductInfoControl),
                            DialogTimeout = duration,
                            Notification = "ShowProductInfo"
                        });
                    }
                    ClearSelection();
                }
                else
                {
                    //invalid selection

                    ShowInvalidSelection();
                }

            }
            catch (Exception e)
            {
                ShowError();
                logger.Error(e, "An exception was thrown while attempting to lookup a product selection");
            }
        }

        #endregion Product Selection
    }
}
