/*
 * Backs the product detail dialog. SetProductInfo loads a chosen cart item's price, slot and
 * nutritional image, and the SelectedProduct setter refreshes the barcode label on every
 * assignment. ViewLoaded subscribes to the cart's CollectionChanged event, fills the localized
 * labels and picks one of two layouts from the Theme setting; ViewUnloaded removes the
 * subscription. When the cart changes, SelectedProduct is rebuilt on the UI thread from the
 * matching cart entry. Add and remove act through the shopping cart service, while AddToCart and
 * Checkout add through the session's shopping activity and then send messenger messages that show
 * the cart and open the next dialog. SelectedProduct must be set before any cart event or command
 * runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.ShoppingCart;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Ui.Kiosk
{
    public class ProductInfoViewModel : ObservableObject
    {
        #region Properties
        private CartItemViewModel _selectedProduct;
        /// <summary>
        /// ShoppingCartItem to be bound to display all the information about the product.
        /// </summary>
        public CartItemViewModel SelectedProduct
        {
            get
            {
                return _selectedProduct;
            }
            // ShowBarcodes runs before PropertyChanged and reads SelectedProduct.Product, so the
            // value assigned here must not be null.
            set
            {
                _selectedProduct = value;
                ShowBarcodes();
                OnPropertyChanged("SelectedProduct");
            }
        }

        /// <summary>
        /// Holds one of three forms: an empty string when the product has no barcodes, the literal
        /// "VIEW" while barcodes are hidden, or the comma list with a space after each comma once
        /// they are revealed.
        /// </summary>
        private string _productBarcodes;
        /// <summary>
        /// Label of barcodes for the current product
        /// </summary>
        public string ProductBarcodes
        {
            get
            {
                return _productBarcodes;
            }
            set
            {
                _productBarcodes = value;
                OnPropertyChanged("ProductBarcodes");
            }
        }

        private string _qtyText;
        /// <summary>
        /// Text label for the amount of product in the cart, localized.
        /// </summary>
        public string QTYText
        {
            get
            {
                return _qtyText;
            }
            set
            {
                _qtyText = value;
                OnPropertyChanged("QTYText");
            }
        }

        private string _productBarcodesText;
        /// <summary>
        ///  ProductBarcodes total label, localized.
        /// </summary>
        public string ProductBarcodesText
        {
            get
            {
                return _productBarcodesText;
            }
            set
            {
                _productBarcodesText = value;
                OnPropertyChanged("ProductBarcodesText");
            }
        }

        private string productPrice;
        /// <summary>
        /// Price of the selected product
        /// </summary>
        public string ProductPrice
        {
            get
            {
                return productPrice;
            }
            set
            {
                productPrice = value;
                OnPropertyChanged("ProductPrice");
            }
        }

        private string priceText;
        /// <summary>
        /// Price label, localized.
        /// </summary>
        public string PriceText
        {
            get
            {
                return priceText;
            }
            set
            {
                priceText = value;
                OnPropertyChanged("PriceText");
            }
        }

        private string _taxRateText;
        /// <summary>
        /// Tax rate label, localized.
        /// </summary>
        public string TaxRateText
        {
            get
            {
                return _taxRateText;
            }
            set
            {
                _taxRateText = value;
                OnPropertyChanged("TaxRateText");
            }
        }

        private string _depositText;
        /// <summary>
        /// Deposit label, localized.
        /// </summary>
        public string DepositText
        {
            get
            {
                return _depositText;
            }
            set
            {
                _depositText = value;
                OnPropertyChanged("DepositText");
            }
        }

        private string _discountText;
        /// @@Full ProductInfo screen only@@
        /// Discount text label, localized.
        /// </summary>
        public string DiscountText
        {
            get
            {
                return _discountText;
            }
            set
            {
                _discountText = value;
                OnPropertyChanged("DiscountText");
            }
        }

        private string _feeText;
        /// <summary>
        /// Fee text label, localized.
        /// </summary>
        public string FeeText
        {
            get
            {
                return _feeText;
            }
            set
            {
                _feeText = value;
                OnPropertyChanged("FeeText");
            }
        }

        private string _doneText;
        /// <summary>
        /// Done text label, localized
        /// </summary>
        public string DoneText
        {
            get
            {
                return _doneText;
            }
            set
            {
                _doneText = value;
                OnPropertyChanged("DoneText");
            }
        }

        private string _goBackText;
        /// <summary>
        ///  Back Button text label, localized.
        /// </summary>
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

        private string _checkoutText;
        /// <summary>
        ///  Checkout button text label, localized.
        /// </summary>
        public string CheckoutText
        {
            get
            {
                return _checkoutText;
            }
            set
            {
                _checkoutText = value;
                OnPropertyChanged("CheckoutText");
            }
        }

        private string _addToCartText;
        /// <summary>
        ///  Add to cart button text label, localized.
        /// </summary>
        public string AddToCartText
        {
            get
            {
                return _addToCartText;
            }
            set
            {
                _addToCartText = value;
                OnPropertyChanged("AddToCartText");
            }
        }

        /// <summary>
        /// Set by SetProductInfo and passed to the shopping activity by AddToCart and Checkout.
        /// Checkout also copies it to the tiered pricing view model.
        /// </summary>
        private int slotNum;
        /// <summary>
        /// The value to bind to the quantity of items being dropped. Defaults to 1.
        /// </summary>
        public int SlotNum
        {
            get
            {
                return slotNum;
            }
            set
            {
                slotNum = value;
                OnPropertyChanged("SlotNum");
            }
        }

        private System.Windows.Media.ImageSource _nutritionalImage;
        /// <summary>
        /// Image of the selected product.
        /// </summary>
        public System.Windows.Media.ImageSource NutritionalImage
        {
            get
            {
                return _nutritionalImage;
            }
            set
            {
                _nutritionalImage = value;
                OnPropertyChanged("NutritionalImage");
            }
        }

        /// <summary>
        /// ViewLoaded assigns the NoCamera.jpg placeholder, and nothing else in this class changes
        /// it.
        /// </summary>
        private System.Windows.Media.ImageSource productImagePath;
        /// @@Giving Machine only@@
        /// Image of the Product.
        /// </summary>
        public System.Windows.Media.ImageSource ProductImagePath
        {
            get
            {
                return productImagePath;
            }
            set
            {
                productImagePath = value;
                OnPropertyChanged("ProductImagePath");
            }
        }

        /// <summary>
        /// ViewLoaded always sets this and GivingMachineProductVisibility to opposite values, so
        /// exactly one of the two layouts is visible.
        /// </summary>
        private Visibility regularProductInfoVisibility;
        /// @@Full ProductInfo screen only@@
        /// Visibility toggle for full product screen view.
        /// </summary>
        public Visibility RegularProductInfoVisibility
        {
            get
            {
                return regularProductInfoVisibility;
            }
            set
            {
                regularProductInfoVisibility = value;
                OnPropertyChanged("RegularProductInfoVisibility");
            }
        }

        private Visibility givingMachineProductVisibility;
        /// @@Giving Machine ProductInfo screen only@@
        /// Visibility toggle for Giving machine product view.
        /// </summary>
        public Visibility GivingMachineProductVisibility
        {
            get
            {
                return givingMachineProductVisibility;
            }
            set
            {
                givingMachineProductVisibility = value;
                OnPropertyChanged("GivingMachineProductVisibility");
            }
        }

        private Visibility _productBarcodesVisibility;
        /// <summary>
        /// Visibility toggle for Giving machine product view.
        /// </summary>
        public Visibility ProductBarcodesVisibility
        {
            get
            {
                return _productBarcodesVisibility;
            }
            set
            {
                _productBarcodesVisibility = value;
                OnPropertyChanged("ProductBarcodesVisibility");
            }
        }

        /// <summary>
        /// ViewLoaded hides this. SetProductInfo shows it when no nutritional image is found, but
        /// does not hide it again when one is found.
        /// </summary>
        private Visibility _imageNotFoundVisibility;
        public Visibility ImageNotFoundVisibility
        {
            get
            {
                return _imageNotFoundVisibility;
            }
            set
            {
                _imageNotFoundVisibility = value;
                OnPropertyChanged("ImageNotFoundVisibility");
            }
        }

        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Its ShoppingCart collection is the source of CollectionChanged events, and
        /// GetShoppingCart is used to look up the refreshed entry for the selected product.
        /// </summary>
        private readonly IShoppingCartService shoppingCartService;
        private readonly Service.Language.ILanguageService languageService;
        private readonly IEquipmentRepository equipmentRepository;
        private readonly Service.Configuration.IConfigurationService configurationService;
        private List<ProductImage> ProductsImages;
        private readonly Service.Session.ISessionService sessionService;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new 
        /// </summary>
        /// <param name="shoppingCartService">Shopping cart what is updated with the current product</param>
        /// <param name="lngSvc">Language Service for retrieving localized labels</param>
        /// <param name="equipmentRepository">Repository to access current verions of products and their nutritional information</param>
        /// <param name="configurationService">For retrieving local and central setting information</param>
        public ProductInfoViewModel(IShoppingCartService shoppingCartService, Service.Language.ILanguageService lngSvc, IEquipmentRepository equipmentRepository, IConfigurationService configurationService, Service.Session.ISessionService sessionService)
        {
            // Only stores services and builds commands. The labels and layout visibility are left
            // unset until ViewLoaded runs.
            this.shoppingCartService = shoppingCartService;
            languageService = lngSvc;
            this.equipmentRepository = equipmentRepository;
            this.configurationService = configurationService;
            this.sessionService = sessionService;
            AddProductCommand = new RelayCommand<DataModel.Product>(AddProduct);
            RemoveProductCommand = new RelayCommand<DataModel.Product>(RemoveProduct);
            CancelDialogCommand = new RelayCommand<object>(CancelDialog);
            ToggleBarcodesCommand = new RelayCommand(ToggleBarcodes);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            AddToCartCommand = new RelayCommand(AddToCart);
            CheckoutCommand = new RelayCommand(Checkout);
        }
        #endregion

        #region Commands
        public ICommand AddProductCommand { get; private set; }
        public ICommand RemoveProductCommand { get; private set; }
        public ICommand CancelDialogCommand { get; private set; }

        public ICommand ToggleBarcodesCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand ShowNutriInfoCommand { get; private set; }
        public ICommand AddToCartCommand { get; private set; }
        public ICommand CheckoutCommand { get; private set; }


        #endregion

        #region ViewLoadedCommand

        /// <summary>
        /// Unsubscribes from the shopping cart collection change event.
        /// </summary>
        private void ViewUnloaded()
        {
            // Pairs with the subscription in ViewLoaded. Without it, the cart collection keeps a
            // reference to this view model and the handler keeps running after the view is gone.
            shoppingCartService.ShoppingCart.CollectionChanged -= ShoppingCart_CollectionChanged;
        }

        /// <summary>
        /// Subscribes to the shopping cart collection change event.
        /// </summary>
        private void ViewLoaded()
        {
            // Each load adds one handler. A second load without an unload in between would make
            // every cart change run the handler twice.
            shoppingCartService.ShoppingCart.CollectionChanged += ShoppingCart_CollectionChanged;
            QTYText = this.languageService.GetValue("QTY");
            ProductBarcodesText = this.languageService.GetValue("PRODUCT_BARCODES");
            PriceText = this.languageService.GetValue("PRICE");
            TaxRateText = this.languageService.GetValue("TAXRATE");
            DepositText = this.languageService.GetValue("DEPOSIT");
            DiscountText = this.languageService.GetValue("DISCOUNT");
            FeeText = this.languageService.GetValue("FEE");
            DoneText = this.languageService.GetValue("DONE");
            AddToCartText = this.languageService.GetValue("ADD_TO_CART");
            GoBackText = this.languageService.GetValue("GO_BACK");
            var checkoutObj = Application.Current.Resources["CHECKOUT"];
            // If the application resources define CHECKOUT, that entry's string value becomes the
            // language key to look up; otherwise the literal "CHECKOUT" is used as the key.
            var checkout = checkoutObj != null ? Application.Current.Resources["CHECKOUT"].ToString() : "CHECKOUT";
            CheckoutText = this.languageService.GetValue(checkout);

            ProductImagePath = new BitmapImage(new Uri("../Images/NoCamera.jpg", UriKind.Relative));
            ImageNotFoundVisibility = Visibility.Hidden;

            // Falls back to themeTypes.Snack when Theme is not configured, so the regular layout
            // is the default.
            if (configurationService.GetValue("Theme", themeTypes.Snack) == themeTypes.GivingMachine)
            {
                RegularProductInfoVisibility = Visibility.Hidden;
                GivingMachineProductVisibility = Visibility.Visible;
            }
            else
            {
                RegularProductInfoVisibility = Visibility.Visible;
                GivingMachineProductVisibility = Visibility.Hidden;
            }
        }

        private void ProductInfoViewModel_ServicesRestarted(object sender, EventArgs e)
        {
            shoppingCartService.ShoppingCart.CollectionChanged += ShoppingCart_CollectionChanged;
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Toggled by ToggleBarcodes. ShowBarcodes resets it to false when a product has no
        /// barcodes. Between two products that both have barcodes, the last state carries over.
        /// </summary>
        private bool barcodesShown = false;
        /// <summary>
        /// Hides or reveals the product barcodes.
        /// </summary>
        private void ToggleBarcodes()
        {
            // Example: barcodes "111,222" start as "VIEW". The first toggle shows "111, 222" and
            // the second shows "VIEW" again.
            barcodesShown = !barcodesShown;
            ShowBarcodes();
        }

        /// <summary>
        /// Used to close the product info dialog, but return to the product information
        /// page, not the product list view.
        /// </summary>
        private void CancelDialog(object obj)
        {
            // Sends CloseDialog with no control type, so only the dialog closes and the content
            // underneath stays as it was.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = null, Notification = "CloseDialog" });
        }


        /// <summary>
        /// Decreases the quantity of the current item.
        /// </summary>
        private void RemoveProduct(DataModel.Product product)
        {
            // Acts on SelectedProduct.Product rather than the command parameter.
            shoppingCartService.RemoveItem(SelectedProduct.Product, true);
        }

        /// <summary>
        /// Increases the quantity of the current item.
        /// </summary>
        private void AddProduct(DataModel.Product product)
        {
            // Passes along the barcode that was scanned for this cart item, together with the
            // selected product.
            shoppingCartService.AddItem(SelectedProduct.Product, SelectedProduct.ScannedBarcode);
        }

        /// <summary>
        /// Collection change event handler, when the shopping cart changes, if selected item is in the 
        /// shopping cart, save quantity.
        /// </summary>
        private void ShoppingCart_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Dispatcher.Invoke runs the update on the UI thread and blocks the thread raising the
            // event until it finishes, since the bound properties must change on the UI thread.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Matches on Product.Id and takes the first entry found. If the product is no
                // longer in the cart, SelectedProduct is left unchanged.
                var item = shoppingCartService.GetShoppingCart().Where(i => SelectedProduct.Product.Id == i.Product.Id).FirstOrDefault();

                if (item != null)
                {
                    // Builds a new wrapper rather than changing the old one. The setter then
                    // re-runs ShowBarcodes and notifies the bindings, so the displayed quantity
                    // refreshes.
                    SelectedProduct = new CartItemViewModel(item, item.SlotNumbers);
                }
            }));

        }

        #endregion

        #region Shopping cart methods
        private void AddToCart()
        {
            if (SelectedProduct != null)
            {
                // The item is added with an empty barcode string and the current SlotNum. The
                // content view then switches to the cart and a ViewShoppingCart dialog message
                // follows.
                sessionService.GetActivity<IShoppingActivity>().AddItem(SelectedProduct.Product, "", SlotNum);
                WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage() { UserControlType = typeof(ShoppingCartControl), Notification = "SwitchCurrentViewContent" });
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = null, Notification = "ViewShoppingCart" });
            }
            else
            {
                logger.Warn("Shopping Cart Item was null, unable to add to cart!");
                // The message text is set on the DialogMessageViewModel from the service provider
                // before the dialog message is sent, so the dialog shows this error text. The
                // dialog message carries a timeout of 3000.
                App.Current.Services.GetService<DialogMessageViewModel>().DialogMessage = languageService.GetValue("ADD_TO_CART_ERROR");
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(DialogMessageControl), DialogTimeout = new DialogTimeoutMessage() { Timeout = 3000 }, Notification = "ErrorAddingProduct" });
            }
        }

        private void Checkout()
        {
            // Tiered pricing is offered only on the GivingMachine theme when the transaction fee
            // is above zero. Example: a Snack theme with a fee of 1.50, or a GivingMachine theme
            // with a fee of 0, both go to the plain checkout dialog.
            if (configurationService.GetValue(SettingNames.THEME, themeTypes.Snack) == themeTypes.GivingMachine
                && configurationService.GetValue(SettingNames.TRANSACTIONFEE, decimal.Zero) > decimal.Zero)
            {
                sessionService.GetActivity<IShoppingActivity>().AddItem(SelectedProduct.Product, "", SlotNum);
                // The pricing view model's slot, cart item and adding flag are filled before the
                // TieredPricing message is sent, so the dialog opens with this product.
                TieredPricingOptViewModel pricingControl = App.Current.Services.GetService<TieredPricingOptViewModel>();
                pricingControl.SlotNum = SlotNum;
                pricingControl.CartItem = SelectedProduct;
                pricingControl.isAddingToCart = true;
                WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage() { UserControlType = typeof(ShoppingCartControl), Notification = "SwitchCurrentViewContent" });
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(TieredPricingOptControl), Notification = "TieredPricing" });
            }
            else
            {
                sessionService.GetActivity<IShoppingActivity>().AddItem(SelectedProduct.Product, "", SlotNum);
                WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage() { UserControlType = typeof(ShoppingCartControl), Notification = "SwitchCurrentViewContent" });
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(CheckoutControl), Notification = "Checkout" });
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Formats and sets the appropriate properties on the VM based on the current product.
        /// </summary>
        public void SetProductInfo(CartItemViewModel item, int slotNum = 0)
        {
            // Formats the price with the current culture's currency format; for example, 2.5 under
            // en-US becomes "$2.50".
            ProductPrice = item.Product.Price.ToString("c");

            // Assigning SelectedProduct also runs ShowBarcodes, so the barcode label matches the
            // new product.
            SelectedProduct = item;

            SlotNum = slotNum;

            // A caller-supplied non-zero slot is kept. With the default 0, the value of the item's
            // first slot entry is used instead; with no slots, SlotNum stays 0.
            if (item.SlotNumbers.Any() && slotNum == 0)
            {
                SlotNum = item.SlotNumbers.FirstOrDefault().Value;
            }

            try
            {
                // The image type is matched against the enum member's name as a string, and the
                // product against its code; only the first match is used.
                var image = equipmentRepository.GetProductImages().Where(x => x.ImageType == ImageTypes.NutritionalImage.ToString() && x.ProductCode == item.Product.Code).FirstOrDefault();
                if (image != null)
                {
                    using (MemoryStream memoryStream = new MemoryStream(image.DataFile.Data))
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.StreamSource = memoryStream;
                        // OnLoad decodes the whole image during EndInit, which lets the memory
                        // stream be disposed at the end of the using block while the bitmap stays
                        // usable.
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        //IgnoreColorProfile is to account for monitors with non sRGB profile like wide gamut
                        bitmapImage.CreateOptions= BitmapCreateOptions.IgnoreColorProfile;
                        bitmapImage.EndInit();
                        NutritionalImage = bitmapImage;
                    }
                }
                else
                {
                    // Clearing the image prevents the previous product's nutritional image from
                    // showing for a product that has none.
                    NutritionalImage = null;
                    ImageNotFoundVisibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                // On an exception only a log entry is written; NutritionalImage and
                // ImageNotFoundVisibility keep whatever values they had before.
                logger.Error(ex, $"An exception was thrown while attempting to load the nutritional product image for product {item.Product.Name}");
            }
        }

        /// <summary>
        /// With no product or an empty barcode string, the label collapses and barcodesShown resets
        /// to false. Otherwise the label is shown, either as "VIEW" or as the full list, depending
        /// on barcodesShown.
        /// </summary>
        private void ShowBarcodes()
        {
            if (SelectedProduct.Product == null || string.IsNullOrEmpty(SelectedProduct.Product.Barcodes))
            {
                ProductBarcodesVisibility = Visibility.Collapsed;
                barcodesShown = false;
                ProductBarcodes = string.Empty;
                return;
            }

            ProductBarcodesVisibility = Visibility.Visible;
            ProductBarcodes = barcodesShown
                ? SelectedProduct.Product.Barcodes.Replace(",", ", ")
                : "VIEW";
        }
        #endregion
    }
}
