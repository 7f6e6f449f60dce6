/*
 * Keeps an in-memory cart of products, enforces configured amount and quantity limits as items are
 * added, derives promotion discounts from the cart contents, and prices the cart for checkout.
 * After Start, every change to the ShoppingCart collection rebuilds ShoppingCartPromotions through
 * UpdateCartPromos. That rebuild uses the promotion list that UpdatePromos loads at Start and
 * reloads whenever the middleware raises PromotionUpdate. AddItem and RemoveItem change a line's
 * Quantity and then write the line back into the collection, which is what triggers that rebuild.
 * GetShoppingCartTotal and ToSaleItems both read the cart together with ShoppingCartPromotions, so
 * they see promotions as of the last cart change.
 */
namespace Service.ShoppingCart
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using DataModel;
    using DataModel.Repositories;
    using Service.Configuration;
    using Service.CreditHandler;
    using Service.Middleware;
    using Service.Configuration.Enums;

    /// <summary>
    /// The shopping cart service class
    /// </summary>
    public class ShoppingCartService : IShoppingCartService
    {
        /// <summary>
        /// Prefix for the informational add and remove log lines; the error messages spell the name
        /// out themselves.
        /// </summary>
        private const string SERVICE_NAME = "Shopping Cart Service";
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private IConfigurationService configurationService = null;
        private IMiddlewareService middlewareService = null;
        private ICreditHandlerService creditHandlerService = null;
        private IEquipmentRepository equipmentRepository = null;
        /// <summary>
        /// Promotion definitions from the equipment repository; empty until Start calls
        /// UpdatePromos, and replaced as a whole on each reload rather than merged.
        /// </summary>
        private List<Promotion> promotions = null;
        /// <summary>
        /// Name of the last product passed to AddItem, set even when a limit check then rolls that
        /// add back.
        /// </summary>
        public string ProductName;

        /// <summary>
        /// The shopping cart cancelled event.
        /// </summary>
        public event EventHandler ShoppingCartCancelled;

        /// <summary>
        /// The shopping cart maximum amount exceeded event.
        /// </summary>
        public event EventHandler<string> ShoppingCartMaxAmountExceeded;

        /// <summary>
        /// The shopping cart maximum quantity exceeded event.
        /// </summary>
        public event EventHandler<string> ShoppingCartMaxQuantityExceeded;

        /// <summary>
        /// The event raised when something wants to remove the item and potentially empty the cart. This will essentially "Ask" if the consumer is sure
        /// </summary>
        public event EventHandler<ShoppingCartItem> ConfirmRemoval;
        /// <summary>
        /// The service started event.
        /// </summary>
        public event EventHandler ServiceStarted;

        /// <summary>
        /// The live cart, one line per product Id with a Quantity. Start subscribes to the instance
        /// held at that moment, so a collection assigned through this setter afterwards gets no
        /// promotion recalculation.
        /// </summary>
        public ObservableCollection<ShoppingCartItem> ShoppingCart { get; set; }

        /// <summary>
        /// Filled by UpdateCartPromos: each entry holds a promotion, a copy of the discounted
        /// product whose Discount is the per-application discount, and in Quantity how many times
        /// the promotion applied.
        /// </summary>
        public List<ShoppingCartItem> ShoppingCartPromotions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShoppingCartService"/> class.
        /// </summary>
        /// <param name="configuration">The configuration value.</param>
        /// <param name="middlewareService">The middleware service value.</param>
        /// <param name="creditHandlerService">The credit handler service value.</param>
        /// <param name="equipmentRepository">The equipment repository value.</param>
        public ShoppingCartService(
            IConfigurationService configuration,
            IMiddlewareService middlewareService,
            ICreditHandlerService creditHandlerService,
            IEquipmentRepository equipmentRepository)
        {
            // Both collections exist from construction, so the cart can be read and filled before
            // Start, though promotion recalculation is only wired up there.
            ShoppingCart = new ObservableCollection<ShoppingCartItem>();
            ShoppingCartPromotions = new List<ShoppingCartItem>();

            this.configurationService = configuration;
            this.middlewareService = middlewareService;
            this.creditHandlerService = creditHandlerService;
            this.equipmentRepository = equipmentRepository;
            this.promotions = new List<Promotion>();
        }

        /// <summary>
        /// Starts the service.
        /// </summary>
        public void Start()
        {
            // Promotions are loaded before the collection handler is attached, so the first cart
            // change after Start already sees them.
            UpdatePromos();

            // A middleware promotion update only reloads the list; the cart's promotion entries
            // are not rebuilt until the cart next changes.
            this.middlewareService.PromotionUpdate += MiddlewareService_PromotionUpdate;
            // From here on every Add, Remove, Replace or Clear on the cart reruns
            // UpdateCartPromos, which rebuilds ShoppingCartPromotions from scratch.
            ShoppingCart.CollectionChanged += ShoppingCart_CollectionChanged;
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        private void ShoppingCart_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateCartPromos();
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        public void Stop()
        {
            // Only the middleware subscription is removed; the cart's CollectionChanged handler
            // stays attached, so the Clear in EmptyCart still runs one recalculation over an empty
            // cart.
            this.middlewareService.PromotionUpdate -= MiddlewareService_PromotionUpdate;
            EmptyCart();
        }

        /// <summary>
        /// Gets the shopping cart
        /// </summary>
        /// <returns>The shopping cart</returns>
        public List<ShoppingCartItem> GetShoppingCart()
        {
            // Returns a new list holding the same item objects, so callers can enumerate it while
            // the cart changes, but edits to an item's fields still reach the cart.
            return this.ShoppingCart.ToList();
        }

        /// <summary>
        /// Validates if the user can checkout
        /// </summary>
        /// <returns>True or false</returns>
        public bool CanCheckout()
        {
            // Checkout needs at least one cart line; RemoveItem only decrements lines above one,
            // so a line it leaves in place holds at least one unit.
            return this.ShoppingCart.Any();
        }

        private void MiddlewareService_PromotionUpdate(object sender, EventArgs e)
        {
            UpdatePromos();
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="product">The product.</param>
        public void AddItem(Product product, string scannedBarcode = null, int slotNum = 0)
        {
            if (product != null)
            {
                // Lines are matched on Product.Id, while promotions and sale items match on
                // Product.Code; two products sharing a Code but not an Id make two separate lines.
                var item = this.ShoppingCart.Where(i => i.Product.Id == product.Id).FirstOrDefault();
                ProductName = product.Name;

                if (item == null)
                {
                    // Slot numbers are keyed by unit position within the line, starting at 1; a
                    // slotNum of 0 records nothing, so that unit has no vend slot.
                    Dictionary<int, int> addSlot = new Dictionary<int, int>();
                    if (slotNum != 0)
                    {
                        addSlot.Add(1, slotNum);
                    }
                    // Adding the new line raises CollectionChanged, so promotions are rebuilt
                    // before the limits below are checked.
                    this.ShoppingCart.Add(item = new ShoppingCartItem
                    {
                        Product = product,
                        Quantity = 1,
                        ScannedBarcode = scannedBarcode,
                        SlotNumbers = addSlot
                    });
                }
                else
                {
                    item.Quantity++;
                    if (slotNum != 0)
                    {
                        // The key is the new quantity. RemoveItem drops the removed unit's
                        // entry, so the key is free.
                        item.SlotNumbers.Add(item.Quantity, slotNum);
                    }
                    // ObservableCollection reports only changes to the collection, not to an
                    // item's fields, so writing the same line back at its index raises a Replace
                    // notification and UpdateCartPromos runs for the new quantity.
                    this.ShoppingCart[this.ShoppingCart.IndexOf(item)] = item;
                }

                // A limit of zero, which is also the default when the setting is absent, turns
                // that check off.
                var maxAmount = this.configurationService.GetValue(Configuration.Enums.SettingNames.SHOPPINGCART_MAXAMOUNT, decimal.Zero);
                var maxQty = this.configurationService.GetValue(Configuration.Enums.SettingNames.SHOPPINGCART_MAXQUANTITY, decimal.Zero);

                // The amount limit is checked first, and when it trips the quantity limit is not
                // looked at. The total comes from the GetShoppingCartTotal extension on a snapshot
                // list, not from this class's own method of that name.
                if (maxAmount > decimal.Zero && GetShoppingCart().GetShoppingCartTotal(configurationService).Total > maxAmount)
                {
                    // The rollback passes confirm false so no ConfirmRemoval is raised; it takes
                    // one unit off, or removes a new line outright, and if that empties the cart
                    // ShoppingCartCancelled fires before the limit event.
                    RemoveItem(product, false);
                    this.ShoppingCartMaxAmountExceeded?.Invoke(this, "Adding item causes cart to exceed maximum amount of " + maxAmount.ToString("c"));
                }
                else if (maxQty > decimal.Zero)
                {
                    // Counts units across all lines. For example, with a limit of 5 and lines of 3
                    // and 2 units, adding another unit gives 6, so that unit is rolled back.
                    if ((decimal)GetShoppingCart().Sum(x => x.Quantity) > maxQty)
                    {
                        RemoveItem(product, false);
                        this.ShoppingCartMaxQuantityExceeded?.Invoke(this, string.Format("Adding item causes cart to exceed maximum quantity of {0}", maxQty));
                    }
                    else
                    {
                        logger.Info($"{SERVICE_NAME} - Added ({product?.Name} x 1) to the cart, the current quantity in cart is: {item.Quantity}");
                    }
                }
                else
                {
                    logger.Info($"{SERVICE_NAME} - Added ({product?.Name} x 1) to the cart, the current quantity in cart is: {item.Quantity}");
                }
            }
            else
            {
                logger.Error($"Shopping Cart Service - Attempted to add NULL product to cart");
            }
        }

        /// <summary>
        /// Removes the item.
        /// </summary>
        /// <param name="product">The product.</param>
        public void RemoveItem(Product product, bool confirm = true)
        {
            if (product != null)
            {
                // Matching is again by Product.Id, so any product object carrying the same Id
                // removes from the existing line.
                var item = this.ShoppingCart.Where(i => i.Product.Id == product.Id).FirstOrDefault();
                if (item != null)
                {
                    if (item.Quantity <= 1)
                    {
                        // A last unit is removed only when confirm is false; with confirm true the
                        // line is left as it is and ConfirmRemoval hands it to the consumer, which
                        // must call again with confirm false to remove it.
                        if (!confirm)
                        {
                            this.ShoppingCart.Remove(item);
                            if (this.ShoppingCart.Count == 0)
                            {
                                logger.Warn($"Last item from cart removed - firing Cancelled event");
                                // The cancel event fires only through this path; RemoveAllItem and
                                // EmptyCart can empty the cart without raising it.
                                ShoppingCartCancelled?.Invoke(this, EventArgs.Empty);
                            }
                        }
                        else
                        {
                            ConfirmRemoval?.Invoke(this, item);
                        }

                    }
                    else
                    {
                        // The last unit's slot entry goes with it, so the vend stays one slot per unit.
                        item.SlotNumbers.Remove(item.Quantity);
                        item.Quantity--;
                        // Same write-back as in AddItem, so promotions are rebuilt for the lower
                        // quantity.
                        this.ShoppingCart[this.ShoppingCart.IndexOf(item)] = item;
                    }
                }

                // Logged on every non-null call, including when no line matched, where the
                // quantity prints empty, and when only a confirmation was requested.
                logger.Info($"{SERVICE_NAME} - Removed ({product?.Name} x 1) from the cart, the current quantity is {item?.Quantity}");
            }
            else
            {
                logger.Error($"Shopping Cart Service - Attempted to remove NULL product from cart");
            }
        }

        /// <summary>
        /// Removes all quantity of the item.
        /// </summary>
        /// <param name="product">The product.</param>
        public void RemoveAllItem(Product product)
        {
            // Takes the whole line regardless of Quantity, slot numbers included, with no
            // confirmation and no cancel event even if the cart becomes empty. The product is
            // dereferenced inside the lookup, so a null product throws once the cart has any line.
            var item = this.ShoppingCart.Where(i => i.Product.Id == product.Id).FirstOrDefault();
            if (item != null)
            {
                this.ShoppingCart.Remove(item);
                logger.Info("Shopping Cart Service - Removed all quantity of " + product?.Name + " from the cart");
            }
            else
            {
                logger.Error($"Shopping Cart Service - Attempted to remove non-existant product from cart");
            }
        }

        /// <summary>
        /// Empty cart
        /// </summary>
        public void EmptyCart()
        {
            // Clear raises a Reset notification, so after Start UpdateCartPromos runs once on the
            // empty cart before the explicit clear of the promotion list below.
            this.ShoppingCart.Clear();
            // Clearing here also covers a service that was never started, where no handler ran.
            ShoppingCartPromotions.Clear();
            logger.Info($"Shopping Cart Service - ShoppingCart has been emptied");
        }

        /// <summary>
        /// Gets if has vends
        /// </summary>
        /// <returns></returns>
        public bool HasVends()
        {
            // A vend exists when any line has a slot number above zero; lines added without a slot
            // carry an empty map and do not count.
            return ShoppingCart.Any(x => x.SlotNumbers.Any(y => y.Value > 0));
        }

        /// <summary>
        /// Updates the promotions.
        /// </summary>
        public void UpdatePromos()
        {
            // Replaces the list reference; UpdateCartPromos enumerates whatever list is current
            // when it starts.
            promotions = this.equipmentRepository.GetPromos();
        }

        /// <summary>
        /// Determines whether the specified promotion is active.
        /// </summary>
        /// <param name="promotion">The promotion.</param>
        /// <returns></returns>
        public bool IsPromoActive(Promotion promotion)
        {
            // Starts as active, so an exception inside the try, such as from a null Days or a null
            // promotion, is logged and the promotion is still treated as active.
            var isValid = true;

            try
            {
                var now = DateTime.Now;
                // Lower-cased day name taken from the DayOfWeek enum, for example "friday", later
                // matched as a substring of Days.
                var currentDay = now.DayOfWeek.ToString().ToLower();
                // A missing start or end date leaves that side of the date range open.
                var startDate = !promotion.StartDate.HasValue ? DateTime.MinValue : promotion.StartDate.Value;
                var endDate = !promotion.EndDate.HasValue ? DateTime.MaxValue : promotion.EndDate.Value;

                // startTime supplies today's date for the text built below; both values are then
                // overwritten by the TryParse calls whether or not those succeed.
                var startTime = DateTime.Today;
                var endTime = DateTime.Today.AddDays(1).AddSeconds(-1);

                // The time is parsed as today's date followed by the stored time text, such as
                // "08:00". If the text fails to parse, TryParse sets the output to
                // DateTime.MinValue.
                DateTime.TryParse(startTime.ToString("yyyy-MM-dd") + " " + promotion.StartTime, out startTime);
                // The end time takes its date from startTime after the first parse, so a StartTime
                // that failed to parse puts the end in year 1 and the promotion is inactive; an
                // EndTime that fails to parse is DateTime.MinValue, with the same result.
                DateTime.TryParse(startTime.ToString("yyyy-MM-dd") + " " + promotion.EndTime, out endTime);

                // Days is free text compared by substring, so any text containing the day name in
                // any case matches, for example "Monday,Friday" on a Friday.
                var promoDays = promotion.Days.ToLower();

                // All five checks must pass; the date bounds are compared with the full current
                // time, so an end date at midnight ends the promotion at the start of that day.
                if (startDate > now || endDate < now || !promoDays.Contains(currentDay) || startTime > now || endTime < now)
                {
                    isValid = false;
                }

            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred");
            }

            return isValid;
        }

        /// <summary>
        /// Updates the cart promos.
        /// </summary>
        public void UpdateCartPromos()
        {
            try
            {
                // Pool of units not yet claimed by a promotion, keyed by Product.Code. Two lines
                // with the same Code make ToDictionary throw; the catch below runs before the
                // Clear, so the previous ShoppingCartPromotions stays in place.
                var shoppingCartItems = this.ShoppingCart.ToDictionary(x => x.Product.Code, x => x.Quantity);
                ShoppingCartPromotions.Clear();
                var itemsAdjusted = false;

                // Promotions are applied in list order and draw on the same pool, so a unit
                // claimed by an earlier promotion is not available to a later one.
                foreach (var promotion in promotions)
                {
                    var isValid = IsPromoActive(promotion);
                    // Inactive promotions are skipped, and once the pool is empty no further
                    // promotion can apply.
                    if (isValid && shoppingCartItems.Any())
                    {
                        // Each pass applies the promotion once and removes the units it used from
                        // the pool; the loop stops on the first pass that applies nothing or when
                        // the pool is empty. Every applying pass removes at least one unit, so the
                        // loop always ends.
                        do
                        {
                            itemsAdjusted = false;
                            Product adjustedproduct = null;
                            string code = string.Empty;

                            switch ((PromotionTypes)promotion.PromotionTypeId)
                            {
                                case PromotionTypes.XPercentOffY:
                                    // Only the first listed promotion product is used.
                                    // GetCartPromoProduct returns a detached copy, so setting its
                                    // Discount leaves the cart's own product untouched.
                                    code = promotion.PromotionProducts.FirstOrDefault().ProductCode;
                                    if (!string.IsNullOrEmpty(code) && shoppingCartItems.ContainsKey(code))
                                    {
                                        adjustedproduct = GetCartPromoProduct(code);
                                        var price = adjustedproduct.Price + adjustedproduct.Deposit + adjustedproduct.Fee - adjustedproduct.Discount;
                                        Trace.WriteLine($"Product Total Price {price.ToString("c")}");
                                        // The percentage applies to each matched unit's net price
                                        // and is capped at that price. For example, with Price
                                        // 2.00, Deposit 0.10, Fee 0, Discount 0 and Adjustment 50,
                                        // the discount is 1.05.
                                        adjustedproduct.Discount = Math.Min(price, price * ((promotion.Adjustment ?? decimal.Zero) / 100m));
                                        Trace.WriteLine($"Final Adjustment Price: {adjustedproduct.Price.ToString("c")}");
                                        // One unit is claimed per pass, so a line of 3 units
                                        // yields one promotion entry with Quantity 3.
                                        if (shoppingCartItems[code] == 1)
                                        {
                                            shoppingCartItems.Remove(code);
                                        }
                                        else
                                        {
                                            shoppingCartItems[code]--;
                                        }
                                        itemsAdjusted = true;
                                    }
                                    break;
                                case PromotionTypes.XYoffY:
                                    code = promotion.PromotionProducts.FirstOrDefault().ProductCode;
                                    // Needs two unclaimed units of the product for each
                                    // application.
                                    if (!string.IsNullOrEmpty(code) && shoppingCartItems.ContainsKey(code) && shoppingCartItems[code] >= 2)
                                    {
                                        adjustedproduct = GetCartPromoProduct(code);
                                        var price = adjustedproduct.Price + adjustedproduct.Deposit + adjustedproduct.Fee - adjustedproduct.Discount;
                                        Trace.WriteLine($"Product Total Price {price.ToString("c")}");
                                        var tempadjust = price * ((promotion.Adjustment ?? decimal.Zero) / 100m);
                                        Trace.WriteLine($"Is Adjustment {tempadjust.ToString("c")} >  Product {price.ToString("c")}?");
                                        // The whole net price of one unit becomes the discount for
                                        // each pair claimed, so Adjustment does not change the
                                        // amount and tempadjust is only traced. For example, 5
                                        // units at 1.50 give two passes, an entry with Quantity 2
                                        // worth 3.00 off, and one unit left in the pool.
                                        adjustedproduct.Discount = price;
                                        Trace.WriteLine($"Final Adjustment Price: {tempadjust.ToString("c")}");
                                        if (shoppingCartItems[code] == 2)
                                        {
                                            shoppingCartItems.Remove(code);
                                        }
                                        else
                                        {
                                            shoppingCartItems[code] -= 2;
                                        }
                                        itemsAdjusted = true;
                                    }
                                    break;
                                case PromotionTypes.XPercentOffEveryY:
                                    code = promotion.PromotionProducts.FirstOrDefault().ProductCode;
                                    if (!string.IsNullOrEmpty(code) && shoppingCartItems.ContainsKey(code) && shoppingCartItems[code] >= 2)
                                    {
                                        adjustedproduct = GetCartPromoProduct(code);
                                        var price = adjustedproduct.Price + adjustedproduct.Deposit + adjustedproduct.Fee - adjustedproduct.Discount;
                                        Trace.WriteLine($"Product Total Price {price.ToString("c")}");
                                        var tempadjust = price * ((promotion.Adjustment ?? decimal.Zero) / 100m);
                                        Trace.WriteLine($"Is Adjustment {tempadjust.ToString("c")} >  Product {price.ToString("c")}?");
                                        // A percentage of one unit's net price, capped at that
                                        // price, applied once per pair. For example, a price of
                                        // 1.50 and Adjustment 20 give 0.30 off per pair.
                                        var adjustment = tempadjust > price ? price : tempadjust;
                                        adjustedproduct.Discount = adjustment;
                                        Trace.WriteLine($"Final Adjustment Price: {tempadjust.ToString("c")}");
                                        if (shoppingCartItems[code] == 2)
                                        {
                                            shoppingCartItems.Remove(code);
                                        }
                                        else
                                        {
                                            shoppingCartItems[code] -= 2;
                                        }
                                        itemsAdjusted = true;
                                    }
                                    break;
                                case PromotionTypes.ComboDiscount:
                                    var allitemscontained = true;
                                    // Applies only while every promotion product's code still has
                                    // an unclaimed unit in the pool.
                                    promotion.PromotionProducts.ForEach(x => allitemscontained = allitemscontained && shoppingCartItems.ContainsKey(x.ProductCode));
                                    if (allitemscontained)
                                    {
                                        // The combined price sums one unit of each matching cart
                                        // line, read from the cart rather than the pool, so larger
                                        // line quantities do not enlarge it.
                                        var adjustedproducts = this.ShoppingCart.Where(x => promotion.PromotionProducts.Select(y => y.ProductCode).Contains(x.Product.Code)).Select(x => x.Product).ToList();
                                        var price = adjustedproducts.Sum(x => x.Price + x.Deposit + x.Fee - x.Discount);
                                        Trace.WriteLine($"Products: {adjustedproducts.Count} = Product Total Price {price.ToString("c")}");
                                        // The discount lands on the first promotion product
                                        // flagged Adjust; if none is flagged, the null result
                                        // throws and the rebuild stops in the catch below.
                                        adjustedproduct = GetCartPromoProduct(promotion.PromotionProducts.Where(x => x.Adjust).FirstOrDefault().ProductCode);
                                        var adjustedPrice = adjustedproduct.Price + adjustedproduct.Deposit + adjustedproduct.Fee - adjustedproduct.Discount;
                                        var tempadjust = price - (promotion.Adjustment ?? decimal.Zero);
                                        Trace.WriteLine($"Is Adjustment {tempadjust.ToString("c")} >  Product {adjustedPrice.ToString("c")}?");
                                        // Adjustment acts as the combo's target price: the
                                        // discount is how far the combined price exceeds it,
                                        // capped at the flagged product's own net price. For
                                        // example, products at 1.00 and 2.00 with Adjustment 2.50
                                        // give 0.50 off the flagged product.
                                        adjustedproduct.Discount = tempadjust > adjustedPrice ? adjustedPrice : tempadjust;
                                        Trace.WriteLine($"Final Adjustment Price: {tempadjust.ToString("c")}");
                                        // Each combo application claims one unit of every
                                        // promotion product, so the loop repeats while all of them
                                        // still have units.
                                        promotion.PromotionProducts.ForEach(x => {
                                            if (shoppingCartItems[x.ProductCode] == 1)
                                            {
                                                shoppingCartItems.Remove(x.ProductCode);
                                            }
                                            else
                                            {
                                                shoppingCartItems[x.ProductCode]--;
                                            }
                                        });
                                        itemsAdjusted = true;
                                    }
                                    break;
                                case PromotionTypes.CategoryBasedDiscount:

                                    // A category list of "*" matches any product, taking whichever
                                    // code the pool enumerates first; one unit is claimed per
                                    // pass.
                                    if (promotion.Categories == "*")
                                    {
                                        code = shoppingCartItems.First().Key;
                                        adjustedproduct = GetCartPromoProduct(code);
                                        var price = adjustedproduct.Price + adjustedproduct.Deposit + adjustedproduct.Fee - adjustedproduct.Discount;
                                        Trace.WriteLine($"Product Total Price {price.ToString("c")}");
                                        var tempadjust = price * ((promotion.Adjustment ?? decimal.Zero) / 100m);
                                        Trace.WriteLine($"Is Adjustment {tempadjust.ToString("c")} >  Product {price.ToString("c")}?");
                                        var adjustment = tempadjust > price ? price : tempadjust;
                                        adjustedproduct.Discount = adjustment;
                                        // Rounded to two decimals with the default midpoint rule,
                                        // half to even, unlike the half-away-from-zero rounding
                                        // used for totals.
                                        adjustedproduct.Discount = Math.Round(adjustedproduct.Discount, 2);
                                        Trace.WriteLine($"Final Adjustment Price: {tempadjust.ToString("c")}");

                                        if (shoppingCartItems[code] == 1)
                                        {
                                            shoppingCartItems.Remove(code);
                                        }
                                        else
                                        {
                                            shoppingCartItems[code]--;
                                        }
                                        itemsAdjusted = true;
                                    }
                                    else
                                    {
                                        // Categories are split on commas without trimming and
                                        // compared exactly, case included, so "Snacks, Drinks"
                                        // yields " Drinks", which a Category of "Drinks" does not
                                        // match.
                                        var categoryList = promotion.Categories.Split(',');
                                        var products = new List<Product>();

                                        // A copy is made for every code still in the pool, and the
                                        // first copy whose Category is listed is discounted.
                                        foreach (var product in shoppingCartItems.ToList())
                                        {
                                            code = product.Key;
                                            adjustedproduct = GetCartPromoProduct(code);
                                            products.Add(adjustedproduct);
                                        }

                                        // When no remaining product is in a listed category,
                                        // nothing is applied and the loop ends for this promotion.
                                        if (products.Where(x => categoryList.Contains(x.Category)).Any())
                                        {
                                            adjustedproduct = products.Where(x => categoryList.Contains(x.Category)).FirstOrDefault();
                                            var price = adjustedproduct.Price + adjustedproduct.Deposit + adjustedproduct.Fee - adjustedproduct.Discount;
                                            Trace.WriteLine($"Product Total Price {price.ToString("c")}");
                                            var tempadjust = price * ((promotion.Adjustment ?? decimal.Zero) / 100m);
                                            Trace.WriteLine($"Is Adjustment {tempadjust.ToString("c")} >  Product {price.ToString("c")}?");
                                            var adjustment = tempadjust > price ? price : tempadjust;
                                            adjustedproduct.Discount = adjustment;
                                            adjustedproduct.Discount = Math.Round(adjustedproduct.Discount, 2);
                                            Trace.WriteLine($"Final Adjustment Price: {tempadjust.ToString("c")}");

                                            if (shoppingCartItems[adjustedproduct.Code] == 1)
                                            {
                                                shoppingCartItems.Remove(adjustedproduct.Code);
                                            }
                                            else
                                            {
                                                shoppingCartItems[adjustedproduct.Code]--;
                                            }
                                            itemsAdjusted = true;
                                        }

                                    }

                                    break;
                            }

                            if (itemsAdjusted)
                            {
                                // Looked up by promotion Id alone, which is enough for every type
                                // except CategoryBasedDiscount, where one promotion can discount
                                // several products.
                                var shoppingCartPromo = ShoppingCartPromotions.Where(x => x.Promotion.Id == promotion.Id).FirstOrDefault();

                                // Quantity counts applications, not units; for the two pair-based
                                // types one application covers two units.
                                if (shoppingCartPromo == null)
                                {
                                    ShoppingCartPromotions.Add(new ShoppingCartItem
                                    {
                                        Quantity = 1,
                                        Promotion = promotion,
                                        Product = adjustedproduct
                                    });
                                }
                                else
                                {
                                    // Category promotions keep one entry per product code, each
                                    // with its own product copy and Discount.
                                    if (promotion.PromotionTypeId == PromotionTypes.CategoryBasedDiscount)
                                    {
                                        // The lookup matches on this promotion and the product
                                        // code, so another promotion's entry is left alone.
                                        if (ShoppingCartPromotions.Where(x => x.Promotion.Id == promotion.Id && x.Product.Code == adjustedproduct.Code).Any())
                                        {
                                            ShoppingCartPromotions.Where(x => x.Promotion.Id == promotion.Id && x.Product.Code == adjustedproduct.Code).First().Quantity++;
                                        }
                                        else
                                        {
                                            ShoppingCartPromotions.Add(new ShoppingCartItem
                                            {
                                                Quantity = 1,
                                                Promotion = promotion,
                                                Product = adjustedproduct
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // The product copy from the first application is kept;
                                        // later applications of these types compute the same
                                        // per-application Discount from the same cart line, so
                                        // only Quantity rises.
                                        shoppingCartPromo.Quantity++;
                                    }
                                }
                            }

                        } while (itemsAdjusted && shoppingCartItems.Any());
                    }
                }
            }
            catch (Exception e)
            {
                // A failure is logged and leaves ShoppingCartPromotions with whatever entries were
                // added before it, and totals then use those.
                logger.Error(e, "An unhandled Exception has occured");
            }

        }

        /// <summary>
        /// Gets the cart promo product.
        /// </summary>
        /// <param name="productCode">The product code.</param>
        /// <returns></returns>
        public Product GetCartPromoProduct(string productCode)
        {
            // Null when no cart line carries the code.
            Product promoProduct = null;

            try
            {
                // Builds a new Product from the first cart line with this code, so promotion code
                // can overwrite Discount without touching the cart; fields not copied here, Id
                // among them, keep their defaults on the copy.
                promoProduct = this.ShoppingCart.Where(x => x.Product.Code == productCode).Select(x => new Product
                {
                    Name = x.Product.Name,
                    Code = x.Product.Code,
                    Deposit = x.Product.Deposit,
                    Discount = x.Product.Discount,
                    Fee = x.Product.Fee,
                    Price = x.Product.Price,
                    TaxRate1 = x.Product.TaxRate1,
                    TaxRate2 = x.Product.TaxRate2,
                    TaxRate3 = x.Product.TaxRate3,
                    TaxRate4 = x.Product.TaxRate4,
                    Category = x.Product.Category,
                    CategoryCode = x.Product.CategoryCode
                }).FirstOrDefault();

            }
            catch (Exception e)
            {
                logger.Error(e, "An unhandled exception has occurred");
            }

            return promoProduct;
        }

        /// <summary>
        /// The get shopping cart total method.
        /// </summary>
        /// <returns>The <see cref="ShoppingCartTotal"/> Model.</returns>
        public ShoppingCartTotal GetShoppingCartTotal()
        {
            var result = new ShoppingCartTotal();
            var tieredFee = this.configurationService.GetValue(Configuration.Enums.SettingNames.TIEREDPRICING_TIEREDPRICINGFEE, decimal.Zero);
            // Missing tiered settings default to no fee, a fixed-value fee type and the default
            // pricing type, and a zero fee keeps every tiered branch below off.
            var tieredFeeType = this.configurationService.GetValue(Configuration.Enums.SettingNames.TIEREDPRICING_TIEREDPRICINGFEETYPE, tieredPricingFeeTypes.Value);
            var tieredPricingType = this.configurationService.GetValue(Configuration.Enums.SettingNames.TIEREDPRICING_TIEREDPRICINGTYPE, default(tieredPricingTypes));

            // An empty cart returns the new ShoppingCartTotal unchanged, and promotion entries are
            // not read.
            if (this.ShoppingCart.Any())
            {
                result.TotalItems = this.ShoppingCart.Sum(x => x.Quantity);
                // Per-unit net price is Price plus Fee plus Deposit minus the product's own
                // Discount, times Quantity; promotion discounts are then subtracted once per
                // application.
                result.TotalProducts = this.ShoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount + x.Product.Deposit) * x.Quantity);
                result.TotalProducts += this.ShoppingCartPromotions.Sum(x => -x.Product.Discount * x.Quantity);
                // SubTotal is bare Price times Quantity, without fees, deposits or discounts.
                result.SubTotal = this.ShoppingCart.Sum(x => x.Product.Price * x.Quantity);
                result.TotalDiscounts = this.ShoppingCart.Sum(x => x.Product.Discount * x.Quantity);
                // TotalDiscounts covers the products' own discounts and every promotion
                // application.
                result.TotalDiscounts += this.ShoppingCartPromotions.Sum(x => x.Product.Discount * x.Quantity);
                result.TotalFees = this.ShoppingCart.Sum(x => x.Product.Fee * x.Quantity);
                result.TotalDeposits = this.ShoppingCart.Sum(x => x.Product.Deposit * x.Quantity);
                // Each of the four tax rates is used as a multiplier on Price plus Fee minus
                // Discount, so deposits are untaxed, and each promotion lowers the base by its
                // discount less the deposit. For example, Price 2.00, Deposit 0.10, TaxRate1 0.05
                // and a promotion Discount of 1.05 give 0.10 minus 0.0475, so 0.0525, rounded
                // later to 0.05.
                result.TotalTaxes = this.ShoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount) * x.Product.TaxRate1 * x.Quantity);
                result.TotalTaxes -= this.ShoppingCartPromotions.Sum(x => (x.Product.Discount - x.Product.Deposit) * x.Product.TaxRate1 * x.Quantity);

                result.TotalTaxes += this.ShoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount) * x.Product.TaxRate2 * x.Quantity);
                result.TotalTaxes -= this.ShoppingCartPromotions.Sum(x => (x.Product.Discount - x.Product.Deposit) * x.Product.TaxRate2 * x.Quantity);

                result.TotalTaxes += this.ShoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount) * x.Product.TaxRate3 * x.Quantity);
                result.TotalTaxes -= this.ShoppingCartPromotions.Sum(x => (x.Product.Discount - x.Product.Deposit) * x.Product.TaxRate3 * x.Quantity);

                result.TotalTaxes += this.ShoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount) * x.Product.TaxRate4 * x.Quantity);
                result.TotalTaxes -= this.ShoppingCartPromotions.Sum(x => (x.Product.Discount - x.Product.Deposit) * x.Product.TaxRate4 * x.Quantity);

                // Promotion reductions can exceed the cart tax, so the tax is floored at zero
                // before any tiered-fee tax is added.
                if (result.TotalTaxes < decimal.Zero)
                {
                    result.TotalTaxes = decimal.Zero;
                }

                // Total starts as the promotion-adjusted product total; tiered fees and taxes are
                // added below.
                result.Total = result.TotalProducts;

                // Tiered pricing
                if (result.Total > 0)
                {
                    // Only the Tiered pricing type changes Total, TotalFees and TotalTaxes.
                    if (tieredFee > 0 && tieredPricingType == tieredPricingTypes.Tiered)
                    {
                        // Tiered pricing fee
                        if (tieredFeeType == tieredPricingFeeTypes.Value)
                        {
                            foreach (var item in this.ShoppingCart)
                            {
                                // The value fee is added once per cart line, not per unit, and
                                // only for lines whose own Discount plus the fee stays within
                                // Price plus Fee.
                                if ((item.Product.Discount + tieredFee <= (item.Product.Price + item.Product.Fee)))
                                {
                                    result.TieredFee += tieredFee;
                                }
                            }

                            // Fee tax is computed for every line and multiplied by Quantity,
                            // without the eligibility test above. For example, a 0.25 fee on a
                            // line of 3 units adds 0.25 to TieredFee but 0.75 times the line's
                            // summed rates to TieredFeeTaxes.
                            this.ShoppingCart.ToList().ForEach(x => result.TieredFeeTaxes += (tieredFee * x.Product.TaxRate1 * x.Quantity) + (tieredFee * x.Product.TaxRate2 * x.Quantity) + (tieredFee * x.Product.TaxRate3 * x.Quantity) + (tieredFee * x.Product.TaxRate4 * x.Quantity));

                            result.TotalFees += result.TieredFee;
                            result.TotalTaxes += result.TieredFeeTaxes;
                            result.Total += result.TieredFee;
                        }
                        else if (tieredFeeType == tieredPricingFeeTypes.Percentage)
                        {
                            foreach (var item in this.ShoppingCart)
                            {
                                // The percentage fee is rounded per line to cents, half away from
                                // zero; for example 10 percent of 1.25 is 0.125, which becomes
                                // 0.13.
                                var tempFee = Math.Round(item.Product.Price * (tieredFee / 100m), 2, MidpointRounding.AwayFromZero);

                                if (item.Product.Discount + tempFee <= (item.Product.Price + item.Product.Fee))
                                {
                                    result.TieredFee += tempFee;

                                }
                            }

                            // The matching tax uses the unrounded percentage of Price for every
                            // line and unit, again without the eligibility test.
                            this.ShoppingCart.ToList().ForEach(x => result.TieredFeeTaxes += (x.Product.Price * (tieredFee / 100) * x.Product.TaxRate1 * x.Quantity) + (x.Product.Price * (tieredFee / 100) * x.Product.TaxRate2 * x.Quantity) + (x.Product.Price * (tieredFee / 100) * x.Product.TaxRate3 * x.Quantity) + (x.Product.Price * (tieredFee / 100) * x.Product.TaxRate4 * x.Quantity));

                            result.TotalFees += result.TieredFee;
                            result.TotalTaxes += result.TieredFeeTaxes;
                            result.Total += result.TieredFee;
                        }
                    }
                    else if (tieredFee > 0 && tieredPricingType == tieredPricingTypes.Flat && creditHandlerService.Client.DeviceDriven() == false)
                    {
                        // Flat pricing, when the credit client is not device-driven, only fills
                        // TieredDiscount by the same per-line rules; Total, TotalFees and
                        // TotalTaxes are left as they are.
                        if (tieredFeeType == tieredPricingFeeTypes.Value)
                        {
                            foreach (var item in this.ShoppingCart)
                            {
                                if ((item.Product.Discount + tieredFee <= (item.Product.Price + item.Product.Fee)))
                                {
                                    result.TieredDiscount += tieredFee;
                                }
                            }
                        }

                        if (tieredFeeType == tieredPricingFeeTypes.Percentage)
                        {
                            foreach (var item in this.ShoppingCart)
                            {
                                // Dividing the decimal fee by the int 100 is still decimal
                                // division, so this matches the 100m form used above.
                                var tempFee = Math.Round(item.Product.Price * (tieredFee / 100), 2, MidpointRounding.AwayFromZero);

                                if (item.Product.Discount + tempFee <= (item.Product.Price + item.Product.Fee))
                                {
                                    result.TieredDiscount += tempFee;
                                }
                            }
                        }
                    }
                }

                // Taxes, including any tiered-fee tax, are rounded once here, half away from zero,
                // and only then added to Total.
                result.TotalTaxes = Math.Round(result.TotalTaxes, 2, MidpointRounding.AwayFromZero);

                result.Total += result.TotalTaxes;
            }

            return result;
        }

        /// <summary>
        /// Converts shopping cart items to sale items
        /// </summary>
        /// <returns></returns>
        public List<SaleItem> ToSaleItems()
        {
            // Promotion lines come first in the result, followed by whatever plain cart lines
            // remain.
            var result = new List<SaleItem>();

            try
            {
                var cartItems = new List<SaleItem>();
                // One sale item per cart line from the ToSaleItem extension; these are trimmed
                // below as promotion entries claim their units.
                this.ShoppingCart.ToList().ForEach(x => cartItems.Add(x.ToSaleItem()));
                ShoppingCartItem tempcartItem = null;
                SaleItem promoItem = null;
                SaleItem cartsaleItem = null;

                foreach (var shoppingCartPromo in ShoppingCartPromotions)
                {
                    // The sale item is rebuilt from the cart line with the same code rather than
                    // from the stored copy, which carries only the fields GetCartPromoProduct
                    // copies.
                    tempcartItem = this.ShoppingCart.Where(x => x.Product.Code == shoppingCartPromo.Product.Code).FirstOrDefault();
                    promoItem = tempcartItem.ToSaleItem();
                    promoItem.Quantity = shoppingCartPromo.Quantity;
                    promoItem.PromotionId = shoppingCartPromo.Promotion.PromotionCode;
                    // Quantity is the number of applications, and the promotion discount is added
                    // on top of the line's own Discount. A pair promotion applied twice to 4 units
                    // thus yields a promotion line of 2 units and a plain line of 2.
                    promoItem.Discount += shoppingCartPromo.Product.Discount;
                    result.Add(promoItem);

                    cartsaleItem = cartItems.Where(x => x.ProductCode == promoItem.ProductCode).FirstOrDefault();

                    // The plain line loses as many units as the promotion line took, or is dropped
                    // when that takes all of them. A later entry for a code whose plain line is
                    // already gone finds null and throws into the catch.
                    if (promoItem.Quantity < cartsaleItem.Quantity)
                    {
                        cartsaleItem.Quantity -= promoItem.Quantity;
                    }
                    else
                    {
                        cartItems.Remove(cartsaleItem);
                    }
                }

                if (cartItems.Any())
                {
                    result.AddRange(cartItems);
                }
            }
            catch (Exception e)
            {
                // On failure the promotion lines built so far are returned, and the remaining
                // plain lines are not added.
                logger.Error(e, "An unhandled exception has occurred");
            }

            return result;
        }
    }
}
