/*
 * Backs the kiosk's horizontal button bar. The constructor wires each command to a private handler
 * and reads icons from application resources. Loaded then fills the localized labels and picks
 * which bar layout and buttons show, based on resource flags, screen shape and settings. It also
 * subscribes to language, cart-button and cart-content changes, which Unloaded removes again, so
 * the view must call Loaded and Unloaded in pairs. The button handlers send messenger messages
 * that switch the main content or open a dialog, or call view models taken from the service
 * container.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using Service.Language;
using Service.ShoppingCart;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk;

public class HorizontalButtonMenuViewModel : ObservableObject
{
    private string addText;
    private string searchText;
    private string allProductsText;
    private string accountText;
    private string viewCartText;
    private string helpText;
    private string cartItemsCount;
    private string scanBelowText;
    private string questionCircleImageSource;
    private string productsImageSource;
    private string accountImageSource;
    private System.Windows.Media.ImageSource barcodeImage;
    private System.Windows.Media.ImageSource shoppingCartImageSource;
    private System.Windows.Media.ImageSource keypadImageSource;
    private Visibility searchVisibility;
    private Visibility allProductsVisibility;
    private Visibility accountVisibility;
    private Visibility helpVisibility;
    private Visibility barcodeImgVisibility;
    /// <summary>
    /// Two alternative view-cart buttons; every setter in this class leaves at most one of them
    /// Visible, and sometimes both Hidden.
    /// </summary>
    private Visibility viewCartButtonLarge;
    private Visibility viewCartButtonSmall;
    private Visibility cartCircleVisibility;
    /// <summary>
    /// Three alternative bar layouts; after HorizontalButtonsStyle runs, exactly one of them is
    /// Visible.
    /// </summary>
    private Visibility potraitHorizontalButtonsVisibility;
    private Visibility potrait365HorizontalButtonsVisibility;
    private Visibility landscapeHorizontalButtonsVisibility;
    private Visibility vendAddMoreVisibility;
    /// <summary>
    /// Loaded replaces this with a new empty collection each time the view loads.
    /// </summary>
    private ObservableCollection<CartItemViewModel> _cartItems;
    private readonly ILanguageService languageService;
    private readonly IShoppingCartService shoppingCartService;
    private readonly IConfigurationService configurationService;
    private readonly IDeviceService deviceService;
    private List<SaleItem> Sales;

    public ICommand ViewLoadedCommand { get; private set; }
    public ICommand ViewUnloadedCommand { get; private set; }
    public ICommand ViewCartCommand { get; private set; }
    public ICommand UserAccountCommand { get; private set; }
    public ICommand AllProductsCommand { get; private set; }
    public ICommand HelpCommand { get; private set; }
    public ICommand VendAddMoreCommand { get; private set; }

    public string AddText { get => addText; set { addText = value; OnPropertyChanged(nameof(AddText)); } }

    public string SearchText { get => searchText; set { searchText = value; OnPropertyChanged(nameof(SearchText)); } }

    public string AllProductsText { get => allProductsText; set { allProductsText = value; OnPropertyChanged(nameof(AllProductsText)); } }

    public string AccountText
    {
        get => accountText; set
        {
            accountText = value;
            OnPropertyChanged(nameof(AccountText));
        }
    }

    public string ViewCartText { get => viewCartText; set { viewCartText = value; OnPropertyChanged(nameof(ViewCartText)); } }

    public string HelpText { get => helpText; set { helpText = value; OnPropertyChanged(nameof(HelpText)); } }

    public string CartItemsCount { get => cartItemsCount; set { cartItemsCount = value; OnPropertyChanged(nameof(CartItemsCount)); } }

    public string ScanBelowText { get => scanBelowText; set { scanBelowText = value; OnPropertyChanged(nameof(ScanBelowText)); } }

    public string QuestionCircleImageSource { get => questionCircleImageSource; set { questionCircleImageSource = value; OnPropertyChanged(nameof(QuestionCircleImageSource)); } }
    public string ProductsImageSource { get => productsImageSource; set { productsImageSource = value; OnPropertyChanged(nameof(ProductsImageSource)); } }
    public string AccountImageSource { get => accountImageSource; set { accountImageSource = value; OnPropertyChanged(nameof(AccountImageSource)); } }

    public System.Windows.Media.ImageSource BarcodeImage { get => barcodeImage; set { barcodeImage = value; OnPropertyChanged(nameof(BarcodeImage)); } }

    public System.Windows.Media.ImageSource ShoppingCartImageSource { get => shoppingCartImageSource; set { shoppingCartImageSource = value; OnPropertyChanged(nameof(ShoppingCartImageSource)); } }

    public System.Windows.Media.ImageSource KeypadImageSource { get => keypadImageSource; set { keypadImageSource = value; OnPropertyChanged(nameof(KeypadImageSource)); } }

    public Visibility SearchVisibility { get => searchVisibility; set { searchVisibility = value; OnPropertyChanged(nameof(SearchVisibility)); } }

    public Visibility AllProductsVisibility { get => allProductsVisibility; set { allProductsVisibility = value; OnPropertyChanged(nameof(AllProductsVisibility)); } }

    public Visibility AccountVisibility { get => accountVisibility; set { accountVisibility = value; OnPropertyChanged(nameof(AccountVisibility)); } }

    public Visibility HelpVisibility { get => helpVisibility; set { helpVisibility = value; OnPropertyChanged(nameof(HelpVisibility)); } }

    public Visibility BarcodeImgVisibility { get => barcodeImgVisibility; set { barcodeImgVisibility = value; OnPropertyChanged(nameof(BarcodeImgVisibility)); } }

    public Visibility ViewCartButtonLarge { get => viewCartButtonLarge; set { viewCartButtonLarge = value; OnPropertyChanged(nameof(ViewCartButtonLarge)); } }
    public Visibility ViewCartButtonSmall { get => viewCartButtonSmall; set { viewCartButtonSmall = value; OnPropertyChanged(nameof(ViewCartButtonSmall)); } }

    public Visibility CartCircleVisibility { get => cartCircleVisibility; set { cartCircleVisibility = value; OnPropertyChanged(nameof(CartCircleVisibility)); } }

    public Visibility PotraitHorizontalButtonsVisibility { get => potraitHorizontalButtonsVisibility; set { potraitHorizontalButtonsVisibility = value; OnPropertyChanged(nameof(PotraitHorizontalButtonsVisibility)); } }
    public Visibility Potrait365HorizontalButtonsVisibility { get => potrait365HorizontalButtonsVisibility; set { potrait365HorizontalButtonsVisibility = value; OnPropertyChanged(nameof(Potrait365HorizontalButtonsVisibility)); } }
    public Visibility LandscapeHorizontalButtonsVisibility { get => landscapeHorizontalButtonsVisibility; set { landscapeHorizontalButtonsVisibility = value; OnPropertyChanged(nameof(LandscapeHorizontalButtonsVisibility)); } }
    public Visibility VendAddMoreVisibility { get => vendAddMoreVisibility; set { vendAddMoreVisibility = value; OnPropertyChanged(nameof(VendAddMoreVisibility)); } }

    public ObservableCollection<CartItemViewModel> CartItems { get => _cartItems; set { _cartItems = value; OnPropertyChanged(nameof(CartItems)); } }

    /// <summary>
    /// Commands and icons are set once per instance. Labels and visibilities wait for Loaded, so
    /// they reflect the language, screen and configuration at load time.
    /// </summary>
    public HorizontalButtonMenuViewModel(ILanguageService languageService, IShoppingCartService shoppingCartService, IConfigurationService configurationService, IDeviceService deviceService)
    {
        this.languageService = languageService;
        this.shoppingCartService = shoppingCartService;
        this.configurationService = configurationService;
        this.deviceService = deviceService;

        ViewLoadedCommand = new RelayCommand(Loaded);
        ViewUnloadedCommand = new RelayCommand(Unloaded);
        ViewCartCommand = new RelayCommand(ViewCart);
        UserAccountCommand = new RelayCommand(UserAccount);
        AllProductsCommand = new RelayCommand(AllProducts);
        HelpCommand = new RelayCommand(Help);
        VendAddMoreCommand = new RelayCommand(Vend);

        // Formatting with "{0}" turns a missing (null) resource into an empty string rather than
        // null, and any other resource object into its ToString text.
        QuestionCircleImageSource = string.Format("{0}", System.Windows.Application.Current.Resources["QuestionCircleImageSource"]);
        ProductsImageSource = string.Format("{0}", System.Windows.Application.Current.Resources["ProductsImageSource"]);
        AccountImageSource = string.Format("{0}", System.Windows.Application.Current.Resources["AccountImage"]);
        // These are direct casts: a missing resource gives null, while a resource of another type
        // throws InvalidCastException.
        BarcodeImage = (System.Windows.Media.ImageSource)System.Windows.Application.Current.Resources["BarcodeImage"];
        ShoppingCartImageSource = (System.Windows.Media.ImageSource)System.Windows.Application.Current.Resources["ShoppingCartImageSource"];
        KeypadImageSource = (System.Windows.Media.ImageSource)System.Windows.Application.Current.Resources["KeypadImageSource"];
    }

    /// <summary>
    /// Order matters here: labels first, then subscriptions and the layout. The theme check can
    /// return early, before the cart-button message and cart changes are subscribed.
    /// </summary>
    private void Loaded()
    {
        GetText();
        bool mobilepay = false;
        // The count badge stays hidden until a cart change reports a positive total; Hidden keeps
        // its layout space, unlike Collapsed.
        CartCircleVisibility = Visibility.Hidden;

        // The toolkit's Register throws if this recipient is already registered for the same
        // message type, so a second Loaded without an Unloaded in between fails here.
        WeakReferenceMessenger.Default.Register<ChangeLanguageMessage>(this, (r, m) =>
        {
            UpdateText(m);
        });
        CartItems = new ObservableCollection<CartItemViewModel>();

        HorizontalButtonsStyle();

        IUcb ucb = deviceService.GetDevice<IUcb>();
        if (ucb is MockUcb)
        {
            mobilepay = false;
        }

        // A flag is on only if its resource's text is exactly "True", as a bool true resource
        // gives. A missing resource (null through ?.) or any other text, "true" included,
        // collapses the button.
        bool accountvisibility = System.Windows.Application.Current.Resources["ACCOUNT_VISIBILITY"]?.ToString() == "True";
        bool allproductvisibility = System.Windows.Application.Current.Resources["ALLPRODUCTS_VISIBILITY"]?.ToString() == "True";
        bool barcodeVisibility = System.Windows.Application.Current.Resources["BARCODE_VISIBILITY"]?.ToString() == "True";
        bool helpvisibility = System.Windows.Application.Current.Resources["HELP_VISIBILITY"]?.ToString() == "True";
        AllProductsVisibility = allproductvisibility ? Visibility.Visible : Visibility.Collapsed;
        AccountVisibility = accountvisibility ? Visibility.Visible : Visibility.Collapsed;
        BarcodeImgVisibility = barcodeVisibility ? Visibility.Visible : Visibility.Collapsed;
        HelpVisibility = helpvisibility ? Visibility.Visible : Visibility.Collapsed;
        VendAddMoreVisibility = mobilepay ? Visibility.Visible : Visibility.Collapsed;

        // Under the LANLETOR theme both cart buttons are hidden and the method returns. The
        // cart-button message and cart changes are then never subscribed, so the count badge stays
        // hidden.
        themeTypes theme = configurationService.GetValue(SettingNames.THEME, themeTypes.DEFAULT);
        if (theme == themeTypes.LANLETOR)
        {
            ViewCartButtonSmall = Visibility.Hidden;
            ViewCartButtonLarge = Visibility.Hidden;
            return;
        }

        // Makes the first choice between the small and large cart button for the current screen.
        ShoppingCartButtonVisibility();
        // The cart screen hides the view-cart button while it is shown and gives it back when it closes.
        WeakReferenceMessenger.Default.Register<ViewCartButtonVisible>(this, (r, m) =>
        {
            if (m.Visible)
            {
                ShoppingCartButtonVisibility();
            }
            else
            {
                // A false message hides both buttons; a later true message, or a positive cart
                // total, restores one of them.
                ViewCartButtonSmall = ViewCartButtonLarge = Visibility.Hidden;
            }
        });

        // Unloaded removes this same handler; without that, the shared cart would keep this
        // instance reachable and updating.
        shoppingCartService.ShoppingCart.CollectionChanged += ShoppingCart_CollectionChanged;
    }

    /// <summary>
    /// Recomputes the total from the whole cart on every change instead of reading the event
    /// arguments, so adds, removes and resets all give the same result. Example: lines with
    /// quantities 2 and 3 set the text "5" and show the badge.
    /// </summary>
    private void ShoppingCart_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        var list = shoppingCartService.GetShoppingCart().ToSaleItems();
        int quantity = 0;
        foreach (var item in list)
        {
            quantity += item.Quantity;
        }

        if (quantity > 0)
        {
            CartItemsCount = quantity.ToString();
            CartCircleVisibility = Visibility.Visible;
            // A positive total also re-runs the button choice. This brings the cart button back
            // even if a ViewCartButtonVisible(false) message had hidden it.
            ShoppingCartButtonVisibility();
        }
        else if (quantity == 0)
        {
            // A zero total clears the text and hides the badge. A negative total matches neither
            // branch and leaves both as they were.
            CartItemsCount = string.Empty;
            CartCircleVisibility = Visibility.Hidden;
        }
    }

    /// <summary>
    /// A work area wider than tall (for example 1920x1040) shows only the landscape bar. Otherwise
    /// SCANNER_POSITION, which defaults to true, picks the standard portrait bar, and false picks
    /// the 365 variant. The unused bars end up Collapsed or Hidden, and Hidden still keeps its
    /// space.
    /// </summary>
    private void HorizontalButtonsStyle()
    {
        if (System.Windows.SystemParameters.WorkArea.Width > System.Windows.SystemParameters.WorkArea.Height)
        {
            PotraitHorizontalButtonsVisibility = Visibility.Hidden;
            Potrait365HorizontalButtonsVisibility = Visibility.Hidden;
            LandscapeHorizontalButtonsVisibility = Visibility.Visible;
            return;
        }

        if (!configurationService.GetValue(SettingNames.SCANNER_POSITION, true))
        {
            Potrait365HorizontalButtonsVisibility = Visibility.Visible;
            PotraitHorizontalButtonsVisibility = Visibility.Collapsed;
        }
        else
        {
            Potrait365HorizontalButtonsVisibility = Visibility.Collapsed;
            PotraitHorizontalButtonsVisibility = Visibility.Visible;
        }
        LandscapeHorizontalButtonsVisibility = Visibility.Hidden;
    }

    /// <summary>
    /// Traced: landscape 1366x768 takes the first branch and shows the large button; landscape
    /// 1920x1080 falls through and, with width 1920 at least 1080, also shows the large one.
    /// Portrait 768x1366 shows the small one and portrait 1080x1920 the large one. So the small
    /// button appears only when the area is not wider than tall and narrower than 1080.
    /// </summary>
    private void ShoppingCartButtonVisibility()
    {
        if (System.Windows.SystemParameters.WorkArea.Width > System.Windows.SystemParameters.WorkArea.Height)
        {
            if (SystemParameters.WorkArea.Width < 1080 || SystemParameters.WorkArea.Height < 1080)
            {
                ViewCartButtonSmall = Visibility.Hidden;
                ViewCartButtonLarge = Visibility.Visible;
                return;
            }
        }

        if (SystemParameters.WorkArea.Width < 1080)
        {
            ViewCartButtonSmall = Visibility.Visible;
            ViewCartButtonLarge = Visibility.Hidden;
        }
        else
        {
            ViewCartButtonSmall = Visibility.Hidden;
            ViewCartButtonLarge = Visibility.Visible;
        }
    }

    /// <summary>
    /// Reads all seven labels afresh on every call, which lets a language change refresh them by
    /// calling this again.
    /// </summary>
    private void GetText()
    {
        SearchText = languageService.GetValue("SEARCH");
        AllProductsText = languageService.GetValue("ALL_PRODUCTS");
        AccountText = languageService.GetValue("ACCOUNT");
        AddText = languageService.GetValue("ADD");
        HelpText = languageService.GetValue("HELP");
        ViewCartText = languageService.GetValue("VIEW_CART");
        ScanBelowText = languageService.GetValue("SCAN_BELOW");
    }

    /// <summary>
    /// Takes the cart view model from the service container; GetService returns null for an
    /// unregistered type, and the call then throws.
    /// </summary>
    private void Vend()
    {
        App.Current.Services.GetService<ShoppingCartViewModel>().HideCart();
    }

    /// <summary>
    /// The message contents are not used; the labels are simply re-read from the language service.
    /// </summary>
    private void UpdateText(ChangeLanguageMessage msg)
    {
        GetText();
    }
    /// <summary>
    /// Undoes the two messenger registrations and the cart subscription made in Loaded. Removing an
    /// event handler that was never added is a no-op, so the LANLETOR early return does no harm
    /// here.
    /// </summary>
    private void Unloaded()
    {
        WeakReferenceMessenger.Default.Unregister<ChangeLanguageMessage>(this);
        WeakReferenceMessenger.Default.Unregister<ViewCartButtonVisible>(this);
        shoppingCartService.ShoppingCart.CollectionChanged -= ShoppingCart_CollectionChanged;
    }
    /// <summary>
    /// Receivers can tell this request apart from the plain content switches by its notification
    /// text.
    /// </summary>
    private void ViewCart()
    {
        WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage()
        {
            UserControlType = typeof(ShoppingCartControl),
            Notification = "SwitchCurrentViewContent-Vend"
        });
    }
    /// <summary>
    /// Sends two messages in order: first switch the main content to the cart control, then request
    /// the account dialog over it.
    /// </summary>
    private void UserAccount()
    {
        WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage()
        {
            UserControlType = typeof(ShoppingCartControl),
            Notification = "SwitchCurrentViewContent"
        });

        WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
        {
            UserControlType = typeof(StoredValueManageUserInputControl),
            Notification = "UserAccount"
        });
    }
    /// <summary>
    /// The flag is set on the container's help view model before the message goes out. The
    /// messenger delivers synchronously, so the flag is already in place when receivers handle the
    /// dialog request, which carries a timeout value of 15000.
    /// </summary>
    private void Help()
    {
        App.Current.Services.GetService<HelpViewModel>().CompanyInfo = true;
        WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
        {
            UserControlType = typeof(HelpControl),
            DialogTimeout = new DialogTimeoutMessage() { Timeout = 15000 }
        });
    }
    private void AllProducts()
    {
        WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage()
        {
            UserControlType = typeof(ProductSearchControl),
            Notification = "SwitchCurrentViewContent"
        });
    }
}
