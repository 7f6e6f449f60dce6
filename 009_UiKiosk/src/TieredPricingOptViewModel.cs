/*
 * Asks the shopper whether to cover the transaction fee, showing the fee amount on load, then
 * applies the answer by rebuilding the cart before checkout. Loaded computes the displayed amount
 * from the cart and the TRANSACTIONFEE percentage setting. Yes and No set a pair of flags and call
 * Continue, which picks one of five paths from those flags and isAddingToCart. Each path that
 * changes fees snapshots the cart into CartItems, empties the cart and re-adds products through
 * the session's shopping activity. Every path reached from Yes or No then requests the checkout
 * control.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Language;
using Service.ShoppingCart;
using Service.Session;

namespace Ui.Kiosk
{
    public class TieredPricingOptViewModel : ObservableObject
    {
        #region Observed Property
        private string transactionFee;
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand YesClicked { get; private set; }
        public ICommand NoClicked { get; private set; }
        public string TransactionFee
        {
            get
            {
                return transactionFee;
            }
            set
            {
                transactionFee = value;
                OnPropertyChanged("TransactionFee");
            }
        }

        private string noText;
        public string NoText
        {
            get
            {
                return noText;
            }
            set
            {
                noText = value;
                OnPropertyChanged("NoText");
            }
        }

        private string yesText;
        public string YesText
        {
            get
            {
                return yesText;
            }
            set
            {
                yesText = value;
                OnPropertyChanged("YesText");
            }
        }

        private int slotNum;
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

        private CartItemViewModel _cartItem;
        public CartItemViewModel CartItem
        {
            get
            {
                return _cartItem;
            }
            set
            {
                _cartItem = value;
                OnPropertyChanged("CartItem");
            }
        }


        private ObservableCollection<CartItemViewModel> _cartItems;
        public ObservableCollection<CartItemViewModel> CartItems
        {
            get
            {
                return _cartItems;
            }
            set
            {
                _cartItems = value;
                OnPropertyChanged("CartItems");
            }
        }

        private ShoppingCartTotal totals;
        public ShoppingCartTotal Totals
        {
            get
            {
                return totals;
            }
            set
            {
                totals = value;
                OnPropertyChanged("Totals");
            }
        }

        #endregion

        #region Services

        private ILanguageService languageService;
        private ISessionService sessionService;
        private IConfigurationService configurationService;
        private IShoppingCartService shoppingCartService;
        private ICheckoutActivity checkoutActivity;

        #endregion
        /// <summary>
        /// Set by a caller before the choice is made. True selects the whole-line fee rules in
        /// Continue; false selects the per-unit rules.
        /// </summary>
        public bool isAddingToCart = false;
        /// <summary>
        /// Cleared in Loaded and set as a pair by Yes and No, so exactly one of the two is true
        /// when Continue runs from a button.
        /// </summary>
        public bool isYesClicked = false;
        public bool isNoClicked = false;

        #region Constructor
        public TieredPricingOptViewModel(ILanguageService languageService, ISessionService sessionService, IConfigurationService configurationService, IShoppingCartService shoppingCartService)
        {
            this.sessionService = sessionService;
            this.languageService = languageService;
            this.configurationService = configurationService;
            this.shoppingCartService = shoppingCartService;
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            NoClicked = new RelayCommand(No);
            YesClicked = new RelayCommand(Yes);
        }
        #endregion

        /// <summary>
        /// The fee is Price × Quantity × TRANSACTIONFEE ÷ 100, summed over the lines. For lines of
        /// 2.00 × 3 and 1.00 × 2 at a setting of 5, that is 0.30 + 0.10 = 0.40, shown as "0.40". A
        /// missing setting counts as zero.
        /// </summary>
        private void Loaded()
        {
            if(this.shoppingCartService.ShoppingCart.Count > 0)
            {
                decimal totalFee = default(decimal);

                foreach (var item in this.shoppingCartService.GetShoppingCart())
                {
                    decimal originalFee = (((item.Product.Price) * item.Quantity) * configurationService.GetValue(SettingNames.TRANSACTIONFEE, decimal.Zero) / 100);
                    totalFee += originalFee;

                }

                // The language entry is used as a format string whose single argument is the
                // amount formatted with two decimals.
                TransactionFee = String.Format(languageService.GetValue("TRANSACTION_FEE_COVER"), totalFee.ToString("0.00"));
            }
            else
            {
                // With an empty cart the fee comes from CartItem's price alone, without a
                // quantity, so CartItem must be set before loading in that case.
                TransactionFee = String.Format(languageService.GetValue("TRANSACTION_FEE_COVER"), ((CartItem.Product.Price) * (configurationService.GetValue(SettingNames.TRANSACTIONFEE, decimal.Zero)) / 100).ToString("0.00"));
            }
            
            YesText = languageService.GetValue("YES");

            NoText = languageService.GetValue("NO");
            
            // Cleared on each load so a choice from an earlier visit does not carry into Continue.
            isYesClicked = false;
            isNoClicked = false;

            checkoutActivity = sessionService.GetActivity<ICheckoutActivity>(true);
        }

        private void Unloaded()
        {
        }

        private void Yes()
        {
            isYesClicked = true;
            isNoClicked = false;

            Continue();
        }

        private void No()
        {
            isYesClicked = false;
            isNoClicked = true;

            Continue();
        }

        /// <summary>
        /// The fee-changing paths build CartItems from the cart before calling EmptyCart, because
        /// after that the rebuild reads only from CartItems.
        /// </summary>
        private void Continue()
        {
            if (isAddingToCart)
            {
                if (isYesClicked)
                {
                    // With more than one line, every line is kept and gets a fee of Price ×
                    // Quantity × rate ÷ 100. For example, 2.00 × 3 at a rate of 5 gives 0.30.
                    if(this.shoppingCartService.GetShoppingCart().Count > 1)
                    {
                        CartItems = new ObservableCollection<CartItemViewModel>();

                        foreach(ShoppingCartItem item in this.shoppingCartService.GetShoppingCart())
                        {
                            decimal updatedFee = (((item.Product.Price) * (item.Quantity)) * configurationService.GetValue(SettingNames.TRANSACTIONFEE, decimal.Zero) / 100);
                            item.Product.Fee = updatedFee;
                            CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
                        }

                       
                        this.shoppingCartService.EmptyCart();

                        IShoppingActivity shoppingActivity = sessionService.GetActivity<IShoppingActivity>(true);
                        foreach(CartItemViewModel cartItemViewModel in CartItems)
                        {
                            // Each line is re-added Quantity times, using only its first slot number.
                            for (int i = 1; i <= cartItemViewModel.Quantity; i++)
                            {
                                shoppingActivity.AddItem(cartItemViewModel.Product, null, cartItemViewModel.SlotNumbers.FirstOrDefault().Value);
                            }
                        }

                        WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
                        {
                            UserControlType = typeof(CheckoutControl),
                            Notification = "Checkout"
                        });
                    }
                    else
                    {
                        // With one line or none, only lines whose Product is == CartItem.Product
                        // are kept, and the fee comes from CartItem's price and quantity. Other
                        // lines are removed by EmptyCart and not re-added. Each kept line is added
                        // once.
                        CartItems = new ObservableCollection<CartItemViewModel>();
                        foreach (ShoppingCartItem item in this.shoppingCartService.GetShoppingCart())
                        {
                            if(item.Product == CartItem.Product)
                            {
                                decimal updatedFee = (((CartItem.Product.Price) * (CartItem.Quantity)) * configurationService.GetValue(SettingNames.TRANSACTIONFEE, decimal.Zero) / 100);
                                CartItem.Product.Fee = updatedFee;
                                CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
                            }
                        }

                        this.shoppingCartService.EmptyCart();

                        IShoppingActivity shoppingActivity = sessionService.GetActivity<IShoppingActivity>(true);
                        foreach (CartItemViewModel cartItemViewModel in CartItems)
                        {
                            shoppingActivity.AddItem(cartItemViewModel.Product, null, cartItemViewModel.SlotNumbers.FirstOrDefault().Value);
                        }

                        WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
                        {
                            UserControlType = typeof(CheckoutControl),
                            Notification = "Checkout"
                        });

                    }

                }
                else if (isNoClicked)
                {
                    // Declining while adding leaves the cart and its fees unchanged and goes
                    // straight to checkout.
                    WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
                    {
                        UserControlType = typeof(CheckoutControl),
                        Notification = "Checkout"
                    });
                }
            }
            else
            {
                // When not adding, the fee is per unit: Price × rate ÷ 100, with no quantity. Each
                // line becomes one view model per unit, and each view model is re-added once, so
                // quantity 3 gives three AddItem calls. A quantity of 1 or less gives exactly one.
                if (isYesClicked)
                {
                    CartItems = new ObservableCollection<CartItemViewModel>();

                    foreach (ShoppingCartItem item in this.shoppingCartService.GetShoppingCart())
                    {
                        decimal updatedFee = (((item.Product.Price)) * configurationService.GetValue(SettingNames.TRANSACTIONFEE, decimal.Zero) / 100);

                        item.Product.Fee = updatedFee;

                        if (item.Quantity > 1)
                        {
                            for (int i = 1; i <= item.Quantity; i++)
                            {
                                CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
                            }
                        }
                        else
                        {
                            CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
                        }
                    }

                    this.shoppingCartService.EmptyCart();

                    IShoppingActivity shoppingActivity = sessionService.GetActivity<IShoppingActivity>(true);
                    foreach (CartItemViewModel cartItemViewModel in CartItems)
                    {
                        shoppingActivity.AddItem(cartItemViewModel.Product, null, cartItemViewModel.SlotNumbers.FirstOrDefault().Value);
                    }

                    WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
                    {
                        UserControlType = typeof(CheckoutControl),
                        Notification = "Checkout"
                    });

                }
                else if (isNoClicked)
                {
                    // Declining removes one per-unit fee from any positive Fee. With Fee 0.30 and
                    // Price 2.00 at a rate of 5, 0.30 − 0.10 leaves 0.20. A zero or negative Fee
                    // is left unchanged.
                    CartItems = new ObservableCollection<CartItemViewModel>();
                    foreach (ShoppingCartItem item in this.shoppingCartService.GetShoppingCart())
                    {
                        decimal updatedFee = (((item.Product.Price) ) * configurationService.GetValue(SettingNames.TRANSACTIONFEE, decimal.Zero) / 100);

                        if(item.Product.Fee > decimal.Zero)
                        {
                            item.Product.Fee = item.Product.Fee - updatedFee;
                        }
                        
                        CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
                    }

                    this.shoppingCartService.EmptyCart();

                    IShoppingActivity shoppingActivity = sessionService.GetActivity<IShoppingActivity>(true);
                    foreach (CartItemViewModel cartItemViewModel in CartItems)
                    {
                        
                        // Here each line keeps a single view model and is re-added Quantity times,
                        // or once when Quantity is 1 or less.
                        if(cartItemViewModel.Quantity > 1)
                        {
                            for(int i = 1; i <= cartItemViewModel.Quantity; i++)
                            {
                                shoppingActivity.AddItem(cartItemViewModel.Product, null, cartItemViewModel.SlotNumbers.FirstOrDefault().Value);
                            }
                            
                        } else
                        {
                            shoppingActivity.AddItem(cartItemViewModel.Product, null, cartItemViewModel.SlotNumbers.FirstOrDefault().Value);
                        }
                    }


                    WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
                    {
                        UserControlType = typeof(CheckoutControl),
                        Notification = "Checkout"
                    }); ;
                }
            }
        }
    }
}
