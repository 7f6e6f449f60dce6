/*
 * Asks the customer whether to cover a card transaction fee and then rebuilds the cart to match
 * the answer. Loaded works out the fee text from the TRANSACTIONFEE percentage setting (default 0)
 * and takes the checkout activity from the session. Yes and No record the choice and call
 * Continue, which copies the cart lines into CartItems, sets or lowers each product's Fee, empties
 * the cart, re-adds the products through the shopping activity and then sends the Checkout
 * navigation message. Callers set the isAddingToCart field before the buttons are used; it picks
 * which rebuild path runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Language;
using Service.Session;
using Service.ShoppingCart;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class TieredPricingOptViewModel : ObservableObject
    {
		#region Properties

		/// <summary>
		/// Gets the ViewLoadedCommand
		/// </summary>
		public ICommand ViewLoadedCommand { get; private set; }

		/// <summary>
		/// Gets the ViewUnloadedCommand
		/// </summary>
		public ICommand ViewUnloadedCommand { get; private set; }

		public ICommand YesClicked { get; private set; }

		public ICommand NoClicked { get; private set; }

		private string transactionFee;

		/// <summary>
		/// Gets or sets the transaction fee
		/// </summary>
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

		/// <summary>
		/// Gets or sets the No button text
		/// </summary>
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

		/// <summary>
		/// Gets or sets the Yes button text
		/// </summary>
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

		/// <summary>
		/// Gets or sets the slot number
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

		private CartItemViewModel _cartItem;
		/// <summary>
		/// Gets and Sets the quantity for the CartItemViewModel
		/// </summary>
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

		/// <summary>
		/// isAddingToCart is never set in this class; the other two flags are set only by Yes and
		/// No, and each resets the other.
		/// </summary>
		public bool isAddingToCart;
		public bool isYesClicked;
		public bool isNoClicked;

		private ShoppingCartTotal totals;

		/// <summary>
		/// Gets the calculated totals
		/// </summary>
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

		/// <summary>
		/// Gets the language service
		/// </summary>
		private ILanguageService languageService;

		/// <summary>
		/// Gets the session service
		/// </summary>
		private ISessionService sessionService;

		/// <summary>
		/// Gets the configuration service
		/// </summary>
		private IConfigurationService configurationService;

		/// <summary>
		/// Gets the sshopping cart service
		/// </summary>
		private IShoppingCartService shoppingCartService;

		/// <summary>
		/// The session activity
		/// </summary>
		private ICheckoutActivity checkoutActivity;

		#endregion

		public TieredPricingOptViewModel(
			ILanguageService languageService,
			ISessionService sessionService,
			IConfigurationService configurationService,
			IShoppingCartService shoppingCartService)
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

		#region Methods

		private void Loaded()
		{
			if (shoppingCartService.ShoppingCart.Count > 0)
			{
				// The fee is the percentage of each line's price times quantity. For price 10.00,
				// quantity 2 and a setting of 3, the line adds 10.00 × 2 × 3 / 100 = 0.60, shown
				// as "0.60".
				decimal fee = 0;
				foreach (var item in shoppingCartService.GetShoppingCart())
				{
					var itemFee = item.Product.Price * item.Quantity * configurationService.GetValue(SettingNames.TRANSACTIONFEE, 0.0M) / 100;
					fee += itemFee;
				}
				TransactionFee = string.Format(languageService.GetValue("TRANSACTION_FEE_COVER"), fee.ToString("0.00"));
			}
			else
			{
				// With an empty cart the fee comes from CartItem's price alone, without quantity,
				// so CartItem must be set before the view loads.
				TransactionFee = string.Format(languageService.GetValue("TRANSACTION_FEE_COVER"), (CartItem.Product.Price * configurationService.GetValue(SettingNames.TRANSACTIONFEE, 0.0M) / 100).ToString("0.00"));
			}

			YesText = languageService.GetValue("YES");
			NoText = languageService.GetValue("NO");

			// Clears any choice from an earlier showing, because the same instance may be loaded
			// again.
			isYesClicked = false;
			isNoClicked = false;

			// Get the session activity
			checkoutActivity = sessionService.GetActivity<ICheckoutActivity>(true);
		}

		/// <summary>
		/// Releases nothing; the checkout activity taken in Loaded stays referenced.
		/// </summary>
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

		private void Continue()
		{
			if (isAddingToCart)
			{
				if (isYesClicked)
				{
					// With more than one cart line, every line gets price × quantity × rate / 100
					// as its Fee. Its product is then re-added once per unit.
					if (shoppingCartService.GetShoppingCart().Count > 1)
					{
						// CartItems is filled before EmptyCart so the wrapped cart lines are still
						// available when the products are re-added.
						CartItems = new ObservableCollection<CartItemViewModel>();
						foreach (var item in shoppingCartService.GetShoppingCart())
						{
							var fee = item.Product.Price * item.Quantity * configurationService.GetValue(SettingNames.TRANSACTIONFEE, 0.0M) / 100;
							item.Product.Fee = fee;
							CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
						}
						shoppingCartService.EmptyCart();

						var activity = sessionService.GetActivity<IShoppingActivity>(true);
						foreach (var item in CartItems)
						{
							for (int i = 1; i <= item.Quantity; i++)
							{
								activity.AddItem(item.Product, null, item.SlotNumbers.FirstOrDefault().Value);
							}
						}

						WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(CheckoutControl), Notification = "Checkout" });
					}
					else
					{
						// With one line or none, only lines whose Product is the same object as
						// CartItem.Product are kept. The fee uses CartItem's quantity, and each
						// kept line is re-added once. Any other lines are gone after EmptyCart.
						CartItems = new ObservableCollection<CartItemViewModel>();
						foreach (var item in shoppingCartService.GetShoppingCart())
						{
							// The object casts force a reference comparison, so any == overload on
							// the product type is not used.
							if ((object)item.Product == (object)CartItem.Product)
							{
								var fee = CartItem.Product.Price * CartItem.Quantity * configurationService.GetValue(SettingNames.TRANSACTIONFEE, 0.0M) / 100;
								CartItem.Product.Fee = fee;
								CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
							}
						}
						shoppingCartService.EmptyCart();

						var activity = sessionService.GetActivity<IShoppingActivity>(true);
						foreach (var item in CartItems)
						{
							activity.AddItem(item.Product, null, item.SlotNumbers.FirstOrDefault().Value);
						}

						WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(CheckoutControl), Notification = "Checkout" });
					}
				}
				else if (isNoClicked)
				{
					// Declining while adding to the cart leaves the cart and fees as they are and
					// goes straight to checkout.
					WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(CheckoutControl), Notification = "Checkout" });
				}
			}
			else
			{
				if (isYesClicked)
				{
					CartItems = new ObservableCollection<CartItemViewModel>();
					foreach (var item in shoppingCartService.GetShoppingCart())
					{
						// On this path the fee is per unit, without quantity. For price 10.00 and
						// a setting of 3, Fee becomes 0.30.
						var fee = item.Product.Price * configurationService.GetValue(SettingNames.TRANSACTIONFEE, 0.0M) / 100;
						item.Product.Fee = fee;
						if (item.Quantity > 1)
						{
							// Adds one entry per unit. For quantity 3, i is checked at 1, 2 and 3,
							// giving three entries, and each entry is re-added once below.
							int i = 1;
							while (i <= item.Quantity)
							{
								i++;
								CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
							}
						}
						else
						{
							CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
						}

					}
					shoppingCartService.EmptyCart();

					var activity = sessionService.GetActivity<IShoppingActivity>(true);
					foreach (var item in CartItems)
					{
						activity.AddItem(item.Product, null, item.SlotNumbers.FirstOrDefault().Value);
					}

					WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(CheckoutControl), Notification = "Checkout" });
				}
				else if (isNoClicked)
				{
					CartItems = new ObservableCollection<CartItemViewModel>();
					foreach (var item in shoppingCartService.GetShoppingCart())
					{
						// Declining here removes one per-unit fee, and only from a product whose
						// Fee is above zero. For example, a Fee of 0.30 with price 10.00 and a
						// setting of 3 becomes 0.00.
						var removeFee = item.Product.Price * configurationService.GetValue(SettingNames.TRANSACTIONFEE, 0.0M) / 100;
						if (item.Product.Fee > 0)
						{
							item.Product.Fee -= removeFee;
						}

						// Unlike the Yes path, this adds one entry per cart line, so the loop
						// below re-adds each product Quantity times to keep the unit count.
						CartItems.Add(new CartItemViewModel(item, item.SlotNumbers));
					}
					shoppingCartService.EmptyCart();

					var activity = sessionService.GetActivity<IShoppingActivity>(true);
					foreach (var item in CartItems)
					{
						if (item.Quantity > 1)
						{
							int i = 1;
							while (i <= item.Quantity)
							{
								i++;
								activity.AddItem(item.Product, null, item.SlotNumbers.FirstOrDefault().Value);
							}
						}
						else
						{
							activity.AddItem(item.Product, null, item.SlotNumbers.FirstOrDefault().Value);
						}
					}

					WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { UserControlType = typeof(CheckoutControl), Notification = "Checkout" });
				}
			}
		}

		#endregion
	}
}
