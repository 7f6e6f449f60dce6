/*
 * Drives the welcome header and the cart summary on the kiosk's welcome area. Loaded subscribes to
 * cart collection changes and to WelcomeSectionMessage, and Unloaded removes both, so the two
 * calls must come in pairs. A WelcomeSectionMessage sets the header texts, the cart visibility and
 * how the two header rows share their height. Cart changes recompute the item count and total,
 * except under the freshCoolers theme. The commands send messenger messages that open the vend
 * dialog or switch the main content to the shopping cart.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Language;
using Service.ShoppingCart;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class WelcomeMessageViewModel : ObservableObject
    {
        #region ICommands
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand ShoppinCartCommand { get; private set; }
        public ICommand VendOpenCommand { get; private set; }
        #endregion
        string headerOnTheTop;
        public string HeaderOnTheTop
        {
            get => headerOnTheTop;
            set { headerOnTheTop = value; OnPropertyChanged(nameof(HeaderOnTheTop)); }
        }

        string headerOnTheBottom;
        public string HeaderOnTheBottom
        {
            get => headerOnTheBottom;
            set { headerOnTheBottom = value; OnPropertyChanged(nameof(HeaderOnTheBottom)); }
        }

        string yourCartText;
        public string YourCartText
        {
            get => yourCartText;
            set { yourCartText = value; OnPropertyChanged(nameof(YourCartText)); }
        }

        string cartQuantityText;
        public string CartQuantityText
        {
            get => cartQuantityText;
            set { cartQuantityText = value; OnPropertyChanged(nameof(CartQuantityText)); }
        }

        string cartAmountText;
        public string CartAmountText
        {
            get => cartAmountText;
            set { cartAmountText = value; OnPropertyChanged(nameof(CartAmountText)); }
        }

        GridLength welcomeHeaderRow;
        public GridLength WelcomeHeaderRow
        {
            get => welcomeHeaderRow;
            set { welcomeHeaderRow = value; OnPropertyChanged(nameof(WelcomeHeaderRow)); }
        }

        GridLength welcomeHeaderBottomRow;
        public GridLength WelcomeHeaderBottomRow
        {
            get => welcomeHeaderBottomRow;
            set { welcomeHeaderBottomRow = value; OnPropertyChanged(nameof(WelcomeHeaderBottomRow)); }
        }

        public Thickness gridMargin;
        public Thickness GridMargin
        {
            get => gridMargin;
            set { gridMargin = value; OnPropertyChanged(nameof(GridMargin)); }
        }

        Visibility cartDetailsVisibility;
        public Visibility CartDetailsVisibility
        {
            get => cartDetailsVisibility;
            set { cartDetailsVisibility = value; OnPropertyChanged(nameof(CartDetailsVisibility)); }
        }

        Visibility vendButtonVisibility;
        public Visibility VendButtonVisibility
        {
            get => vendButtonVisibility;
            set { vendButtonVisibility = value; OnPropertyChanged(nameof(VendButtonVisibility)); }
        }

        string clickAddText;
        public string ClickAddText
        {
            get => clickAddText;
            set { clickAddText = value; OnPropertyChanged(nameof(ClickAddText)); }
        }

         

        ILanguageService languageService;
        IShoppingCartService shoppingCartService;
        IConfigurationService configurationService;

        public WelcomeMessageViewModel(ILanguageService languageService, IShoppingCartService shoppingCartService, IConfigurationService configurationService)
        {
            this.languageService = languageService;
            this.shoppingCartService = shoppingCartService;
            this.configurationService = configurationService;

            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            VendOpenCommand = new RelayCommand(Vend);
            ShoppinCartCommand = new RelayCommand(ShoppinCart);

            // Nothing in this class sets the vend button to visible after this.
            VendButtonVisibility = Visibility.Collapsed;
        }

        private void Loaded()
        {
            // Each Loaded adds the handler again. Without an Unloaded in between, cart changes
            // would be handled twice, and the messenger would reject a second registration of the
            // same recipient for the same message type.
            shoppingCartService.ShoppingCart.CollectionChanged += ShoppingCart_CollectionChanged;
            WeakReferenceMessenger.Default.Register<WelcomeSectionMessage>(this, (r, m) =>
            {
                WelcomeSectionMessage(m);
            });
            ClickAddText = languageService.GetValue("CLICK_ADD");
        }

        /// <summary>
        /// The two header rows always share 1.7 stars. A non-blank bottom header splits them 1 to
        /// 0.7, while a blank or whitespace-only one gives the top row all 1.7.
        /// </summary>
        private void WelcomeSectionMessage(WelcomeSectionMessage m)
        {
            HeaderOnTheBottom = m.HeaderOnTheBottom;
            HeaderOnTheTop = m.HeaderOnTheTop;
            CartDetailsVisibility = m.CartVisibility;
            if (!string.IsNullOrEmpty(m.HeaderOnTheBottom.Trim()))
            {
                WelcomeHeaderRow = new GridLength(1, GridUnitType.Star);
                WelcomeHeaderBottomRow = new GridLength(.7, GridUnitType.Star);
            }
            else
            {
                WelcomeHeaderRow = new GridLength(1.7, GridUnitType.Star);
                WelcomeHeaderBottomRow = new GridLength(0, GridUnitType.Star);
            }
        }

        private void Vend()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(VendControl), Notification = "ShowVend" });
        }

        private void ShoppingCart_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The theme setting is read with primaryCanopy as its default. Under freshCoolers the
            // cart summary is never updated here.
            if (configurationService.GetValue(SettingNames.THEME, themeTypes.primaryCanopy) != themeTypes.freshCoolers)
            {
                ShoppingCartItems();
            }
        }

        /// <summary>
        /// Sums Quantity across the cart's sale items. For example, quantities 1 and 2 give 3,
        /// shown as "3 Items", while a count of 1 shows "1 Item". The "Items" and "Total:$" texts
        /// are fixed strings, not taken from languageService. A negative sum matches neither
        /// branch, so the visibility is left as it was.
        /// </summary>
        public void ShoppingCartItems()
        {
            var cartItems = shoppingCartService.GetShoppingCart().ToSaleItems();

            int cartCount = 0;
            foreach (var ci in cartItems)
            {
                cartCount += ci.Quantity;
            }

            if (cartCount > 0)
            {
                YourCartText = languageService.GetValue("CART_YOUR");
                CartQuantityText = cartCount > 1 ? cartCount.ToString() + " Items" : cartCount.ToString() + " Item";
                CartAmountText = string.Format("Total:${0}", shoppingCartService.GetShoppingCartTotal().Total);
                CartDetailsVisibility = Visibility.Visible;
            }
            else if (cartCount == 0)
            {
                CartDetailsVisibility = Visibility.Hidden;
            }
        }

        private void ShoppinCart()
        {
            // The hot buttons are made visible first, then the main content is switched to the
            // shopping cart control.
            WeakReferenceMessenger.Default.Send(new HotButtonsVisible { Visible = true, Notification = "HotButtonsVisible" });
            WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage { UserControlType = typeof(ShoppingCartControl), Notification = "SwitchCurrentViewContent" });
        }

        private void Unloaded()
        {
            // Undoes both subscriptions made in Loaded, so a later Loaded can register again
            // without a duplicate.
            WeakReferenceMessenger.Default.Unregister<WelcomeSectionMessage>(this);
            shoppingCartService.ShoppingCart.CollectionChanged -= ShoppingCart_CollectionChanged;
        }


    }
}
