/*
 * Checks how ShoppingCartService prices a cart: totals, taxes and deposits, each promotion type,
 * the quantity and amount limits, which slot a unit vends from, and the split into sale items.
 * Every test stores its products and promotions in a fresh SQLite store before NewCart builds the
 * configuration and services and starts the cart. The test then adds units one call at a time and
 * reads the totals back. The last two tests follow the cart's lines into a stored sale and into
 * the credit handler's tiered pricing.
 */
using System;
using System.Linq;
using DataModel;
using DataModel.Repositories;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.Middleware;
using Service.ShoppingCart;
using Service.TemperatureMonitor;
using Xunit;

namespace Kiosk.Tests
{
    public class ShoppingCartTests
    {
        private readonly IEquipmentRepository repository = TestDatabase.NewRepository();

        private IConfigurationService configuration;

        /// <summary>
        /// The middleware and credit handler are built only as dependencies of the cart and are not
        /// started here.
        /// </summary>
        private ShoppingCartService NewCart(params (string Name, string Value)[] settings)
        {
            configuration = ServicesTests.NewConfiguration(repository, settings);
            IDeviceService devices = new DeviceService();
            var creditHandlerService = new CreditHandlerService(devices, configuration, repository);
            var temperatureMonitorService = new TemperatureMonitorService(devices, configuration, repository);
            IMiddlewareService middlewareService = new MiddlewareService(devices, temperatureMonitorService, creditHandlerService, configuration, repository, 19);
            var cart = new ShoppingCartService(configuration, middlewareService, creditHandlerService, repository);
            cart.Start();
            return cart;
        }

        private Product AddProduct(string code, decimal price, decimal deposit = 0m, decimal taxRate = 0m, string category = null)
        {
            // The product is read back so tests add the stored row to the cart.
            repository.UpsertProduct(new Product { Code = code, Name = code, Price = price, Deposit = deposit, TaxRate1 = taxRate, Category = category });
            return repository.GetProduct(code);
        }

        private void AddPromotion(int code, PromotionTypes type, decimal? adjustment, string categories, params (string Code, bool Adjust)[] products)
        {
            // The promotion runs every day from midnight to 23:59:59, so it is in force whenever
            // the test runs; Adjust is set per product.
            repository.UpsertPromos(new Promotion
            {
                PromotionCode = code,
                PromotionTypeId = type,
                Title = type.ToString(),
                Adjustment = adjustment,
                Days = "monday,tuesday,wednesday,thursday,friday,saturday,sunday",
                StartTime = "00:00:00",
                EndTime = "23:59:59",
                Categories = categories,
                LastUpdated = DateTime.Now,
                PromotionProducts = products.Select(p => new PromotionProduct { ProductCode = p.Code, Adjust = p.Adjust }).ToList()
            });
        }

        private static void Add(ShoppingCartService cart, Product product, int units)
        {
            // Each unit is a separate AddItem call.
            for (int i = 0; i < units; i++)
            {
                cart.AddItem(product);
            }
        }

        [Fact]
        public void AddAndRemove_GiveTotalsTaxesAndDeposit()
        {
            var a = AddProduct("A", 2.00m, deposit: 0.10m, taxRate: 0.07m);
            var b = AddProduct("B", 1.00m, taxRate: 0.05m);
            var cart = NewCart();

            Add(cart, a, 2);
            cart.AddItem(b);
            cart.RemoveItem(a);
            // After one A is removed the cart holds one A and one B. Prices are 3.00 and the
            // deposit 0.10, with tax 0.14 on A and 0.05 on B, making 0.19 and a total of 3.29; the
            // deposit is not taxed here.
            var total = cart.GetShoppingCartTotal();

            Assert.Equal(2, total.TotalItems);
            Assert.Equal(0.10m, total.TotalDeposits);
            Assert.Equal(0.19m, total.TotalTaxes);
            Assert.Equal(3.29m, total.Total);
        }

        [Fact]
        public void XPercentOffY_TakesTheAdjustmentOffEveryUnit()
        {
            var a = AddProduct("A", 2.00m, deposit: 0.10m, taxRate: 0.07m);
            AddPromotion(1, PromotionTypes.XPercentOffY, 50m, null, ("A", false));
            var cart = NewCart();

            // Half of 2.10 comes off each unit: 3 × 1.05 plus 7 % tax.
            Add(cart, a, 3);

            Assert.Equal(3.37m, cart.GetShoppingCartTotal().Total);
        }

        [Fact]
        public void XYoffY_GivesOneFreeUnitPerPair()
        {
            var a = AddProduct("A", 1.00m);
            AddPromotion(2, PromotionTypes.XYoffY, null, null, ("A", false));
            var cart = NewCart();

            Add(cart, a, 5);

            // Five units make two pairs, each with one free unit, so three are paid for at 1.00.
            Assert.Equal(3.00m, cart.GetShoppingCartTotal().Total);
        }

        [Fact]
        public void XPercentOffEveryY_TakesAdjustmentOffOneUnitPerPair()
        {
            var a = AddProduct("A", 3.00m);
            AddPromotion(3, PromotionTypes.XPercentOffEveryY, 50m, null, ("A", false));
            var cart = NewCart();

            Add(cart, a, 4);

            // Four units at 3.00 make two pairs; half of one unit in each, 1.50 twice, comes off
            // 12.00.
            Assert.Equal(9.00m, cart.GetShoppingCartTotal().Total);
        }

        [Fact]
        public void ComboDiscount_BringsTheComboToItsPrice()
        {
            var a = AddProduct("A", 2.00m);
            var b = AddProduct("B", 2.00m);
            AddPromotion(4, PromotionTypes.ComboDiscount, 3.00m, null, ("A", false), ("B", true));
            var cart = NewCart();

            cart.AddItem(a);
            cart.AddItem(b);

            // A and B together cost 4.00, and the combo price is 3.00.
            Assert.Equal(3.00m, cart.GetShoppingCartTotal().Total);
        }

        [Fact]
        public void CategoryBasedDiscount_TakesPercentOffTheCategoryOnly()
        {
            var a = AddProduct("A", 2.00m, category: "Snacks");
            var b = AddProduct("B", 1.00m, category: "Drinks");
            AddPromotion(5, PromotionTypes.CategoryBasedDiscount, 10m, "Snacks", ("A", false));
            var cart = NewCart();

            Add(cart, a, 2);
            cart.AddItem(b);

            // Ten percent off the two Snacks units takes 0.40 off 4.00, and the Drinks unit stays
            // at 1.00.
            Assert.Equal(4.60m, cart.GetShoppingCartTotal().Total);
        }

        [Fact]
        public void CategoryBasedDiscount_KeepsItsOwnEntry_BesideAnotherPromotionOnTheSameProduct()
        {
            var a = AddProduct("A", 2.00m, category: "Snacks");
            var b = AddProduct("B", 2.00m);
            AddPromotion(4, PromotionTypes.ComboDiscount, 3.00m, null, ("A", true), ("B", false));
            AddPromotion(5, PromotionTypes.CategoryBasedDiscount, 10m, "Snacks", ("A", false));
            var cart = NewCart();

            // The combo takes 1.00 off one A; the category takes 0.20 off each of the other two.
            Add(cart, a, 3);
            cart.AddItem(b);

            Assert.Equal(6.60m, cart.GetShoppingCartTotal().Total);
        }

        [Fact]
        public void RemovedUnit_NoLongerVends()
        {
            var a = AddProduct("A", 1.00m);
            var cart = NewCart();

            cart.AddItem(a, slotNum: 11);
            cart.AddItem(a, slotNum: 12);
            // Removing a unit drops the most recently added slot: first 12, then 13, leaving only
            // 11.
            cart.RemoveItem(a);
            cart.AddItem(a, slotNum: 13);
            cart.RemoveItem(a);

            var line = cart.ShoppingCart.Single();
            Assert.Equal(1, line.Quantity);
            Assert.Equal(new[] { 11 }, line.SlotNumbers.Values);
        }

        [Fact]
        public void MaxQuantity_RefusesTheUnit()
        {
            var a = AddProduct("A", 1.00m);
            var cart = NewCart((SettingNames.SHOPPINGCART_MAXQUANTITY, "2"));

            cart.AddItem(a, slotNum: 11);
            cart.AddItem(a, slotNum: 12);
            // The third unit would go past the limit of 2, so neither its quantity nor slot 13 is
            // recorded.
            cart.AddItem(a, slotNum: 13);

            var line = cart.ShoppingCart.Single();
            Assert.Equal(2, line.Quantity);
            Assert.Equal(new[] { 11, 12 }, line.SlotNumbers.Values);
        }

        [Fact]
        public void MaxAmount_RefusesTheUnit()
        {
            var a = AddProduct("A", 2.00m);
            var cart = NewCart((SettingNames.SHOPPINGCART_MAXAMOUNT, "3.00"));

            // A second unit would bring the cart to 4.00, above the 3.00 limit, so only one is
            // kept.
            Add(cart, a, 2);

            Assert.Equal(1, cart.ShoppingCart.Single().Quantity);
        }

        [Fact]
        public void ToSaleItems_SplitsOffThePromotionLine_AndTheSaleIsStoredWithBoth()
        {
            var a = AddProduct("A", 1.00m);
            AddPromotion(77, PromotionTypes.XYoffY, null, null, ("A", false));
            var cart = NewCart();

            Add(cart, a, 3);
            // Three units under the pair promotion give one free unit. It becomes its own line
            // with PromotionId 77 and a 1.00 discount.
            var items = cart.ToSaleItems();

            var promo = items.Single(x => x.PromotionId == 77);
            Assert.Equal(1, promo.Quantity);
            Assert.Equal(1.00m, promo.Discount);
            Assert.Equal(2, items.Single(x => x.PromotionId != 77).Quantity);

            // The checkout stores the sale with the cart's lines, and uploads what is stored.
            repository.UpsertSale(new Sale { TransactionDate = DateTime.Now, PaymentTypeId = PaymentTypes.CreditCard, SaleItems = items });
            // The line without a promotion stores PromotionId 0, so ordering puts it first.
            var stored = repository.GetAllPendingSales().Single().SaleItems.OrderBy(x => x.PromotionId);
            Assert.Equal(new[] { (2, 0M, 0), (1, 1.00M, 77) }, stored.Select(x => (x.Quantity, x.Discount, x.PromotionId)));
        }

        [Fact]
        public void TieredFee_ShownByTheCart_IsWhatTheCreditHandlerCharges()
        {
            var a = AddProduct("A", 2.00m);
            var cart = NewCart(
                (SettingNames.TIEREDPRICING_TIEREDPRICINGTYPE, "CASHLESS_ONLY"),
                (SettingNames.TIEREDPRICING_TIEREDPRICINGFEETYPE, "FIXED"),
                (SettingNames.TIEREDPRICING_TIEREDPRICINGFEE, "0.25"));

            cart.AddItem(a);
            // The sale pays in cash, which CASHLESS_ONLY prices higher, so the fixed 0.25 fee
            // applies.
            var transaction = new TransactionData { TransactionType = TransactionType.Purchase, Sale = new Sale { PaymentTypeId = PaymentTypes.Cash, SaleItems = cart.ToSaleItems() } };
            transaction.ApplyTieredPricing(configuration);

            Assert.Equal(2.25m, cart.GetShoppingCartTotal().Total);
            // Both read 2.00 plus the 0.25 fee, so the total the cart shows is what the credit
            // handler charges.
            Assert.Equal(2.25m, transaction.GetSaleTotal().Total);
        }
    }
}
