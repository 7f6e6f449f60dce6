/*
 * Converts cart lines into sale records and computes cart totals from each line's product price,
 * fee, discount, deposit and up to four tax rates, each multiplied by quantity. Tiered pricing
 * settings read from configuration either add an extra fee with its tax or record a discount.
 * Taxes are accumulated unrounded and rounded once to two places before being added to Total.
 */
using DataModel;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Service.ShoppingCart
{
    public static class ShoppingCartExtension
    {
        /// <summary>
        /// Maps each line to one SaleItem, copying the quantity and barcode from the line and the
        /// price, fee, discount, deposit and tax fields from its Product.
        /// </summary>
        public static List<SaleItem> ToSaleItems(this List<ShoppingCartItem> shoppingCart)
        {
            return shoppingCart.Select(x => new SaleItem()
            {
                Quantity = x.Quantity,
                ScannedBarcode = x.ScannedBarcode,
                Deposit = x.Product.Deposit,
                Discount = x.Product.Discount,
                Fee = x.Product.Fee,
                Price = x.Product.Price,
                ProductCode = x.Product.Code,
                ProductName = x.Product.Name,
                Tax1 = x.Product.Tax1,
                TaxRate1 = x.Product.TaxRate1,
                TaxId1 = x.Product.TaxID1,
                Tax2 = x.Product.Tax2,
                TaxRate2 = x.Product.TaxRate2,
                TaxId2 = x.Product.TaxID2,
                Tax3 = x.Product.Tax3,
                TaxRate3 = x.Product.TaxRate3,
                TaxId3 = x.Product.TaxID3,
                Tax4 = x.Product.Tax4,
                TaxRate4 = x.Product.TaxRate4,
                TaxId4 = x.Product.TaxID4,
            }).ToList();
        }

        public static ShoppingCartTotal GetShoppingCartTotal(this List<ShoppingCartItem> shoppingCart, IConfigurationService configuration)
        {
            ShoppingCartTotal total = new ShoppingCartTotal();

            // A fee of zero, which is the default, turns both tiered branches off; the fee type
            // defaults to PER_TIER.
            decimal tieredPricingFee = configuration.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGFEE,decimal.Zero);
            tieredPricingFeeTypes tieredPricingFeeType = configuration.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGFEETYPE, tieredPricingFeeTypes.PER_TIER);
            tieredPricingTypes tieredPricingType = configuration.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGTYPE, default(tieredPricingTypes));

            // An empty cart returns a total with every field left at zero.
            if (shoppingCart.Any())
            {
                total.TotalItems = shoppingCart.Sum(x => x.Quantity);
                // The net per-unit amount is price plus fee minus discount; for example, price 10,
                // fee 1, discount 2 and quantity 3 give 27, while SubTotal below gives 30.
                total.TotalProducts = shoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount) * x.Quantity);
                total.SubTotal = shoppingCart.Sum(x => (x.Product.Price) * x.Quantity);
                total.TotalDiscounts = shoppingCart.Sum(x => x.Product.Discount * x.Quantity);
                total.TotalFees = shoppingCart.Sum(x => x.Product.Fee * x.Quantity);
                total.TotalDeposits = shoppingCart.Sum(x => x.Product.Deposit * x.Quantity);

                // Each rate is a fraction applied to the net amount: with the 27 above and
                // TaxRate1 0.1 this adds 2.7, and the four rates are summed separately.
                total.TotalTaxes = shoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount) * x.Product.TaxRate1 * x.Quantity);
                total.TotalTaxes += shoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount) * x.Product.TaxRate2 * x.Quantity);
                total.TotalTaxes += shoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount) * x.Product.TaxRate3 * x.Quantity);
                total.TotalTaxes += shoppingCart.Sum(x => (x.Product.Price + x.Product.Fee - x.Product.Discount) * x.Product.TaxRate4 * x.Quantity);

                // Taxes are added at the end, after rounding, so Total here holds only products
                // plus deposits.
                total.Total = total.TotalProducts + total.TotalDeposits;

                #region Tiered Pricing fees

                if (tieredPricingFee > decimal.Zero && tieredPricingType == tieredPricingTypes.TIERED_FEE)
                {
                    if (tieredPricingFeeType == tieredPricingFeeTypes.PER_TIER)
                    {
                        // This is a flat fee per unit: a fee of 0.5 on a line of quantity 3 adds
                        // 1.5, taxed at the product's summed rates (0.15 at a single rate of 0.1).
                        total.TieredFee = shoppingCart.Sum(x => tieredPricingFee * x.Quantity);
                        shoppingCart.ForEach((x) => { total.TieredFeeTaxes += tieredPricingFee * x.Product.TaxRate1 * x.Quantity + tieredPricingFee * x.Product.TaxRate2 * x.Quantity + tieredPricingFee * x.Product.TaxRate3 * x.Quantity + tieredPricingFee * x.Product.TaxRate4 * x.Quantity; });
                        total.TotalFees += total.TieredFee;
                        total.TotalTaxes += total.TieredFeeTaxes;
                        total.Total += total.TieredFee;
                    }
                    if (tieredPricingFeeType == tieredPricingFeeTypes.PERCENTAL)
                    {

                        // The fee is a percentage of price, rounded per line to two places away
                        // from zero; a fee of 5 on price 10 and quantity 3 gives 1.5. Its taxes
                        // are not rounded until TotalTaxes is.
                        total.TieredFee = shoppingCart.Sum(x => Math.Round(x.Product.Price * (tieredPricingFee / 100) * x.Quantity, 2, MidpointRounding.AwayFromZero));
                        shoppingCart.ForEach((x) => { total.TieredFeeTaxes += x.Product.Price * (tieredPricingFee / 100) * x.Product.TaxRate1 * x.Quantity + x.Product.Price * (tieredPricingFee / 100) * x.Product.TaxRate2 * x.Quantity + x.Product.Price * (tieredPricingFee / 100) * x.Product.TaxRate3 * x.Quantity + x.Product.Price * (tieredPricingFee / 100) * x.Product.TaxRate4 * x.Quantity; });
                        total.TotalFees += total.TieredFee;
                        total.TotalTaxes += total.TieredFeeTaxes;
                        total.Total += total.TieredFee;
                    }
                }

                #endregion Tiered Pricing fees

                #region Tiered pricing discounts
                // The discount is stored only in TieredDiscount; Total and TotalTaxes are not
                // reduced by it here.
                if (tieredPricingFee > decimal.Zero && tieredPricingType == tieredPricingTypes.TIERED_DISCOUNT)
                {
                    if (tieredPricingFeeType == tieredPricingFeeTypes.PER_TIER)
                    {
                        total.TieredDiscount = shoppingCart.Sum(x => tieredPricingFee * x.Quantity);
                    }
                    if (tieredPricingFeeType == tieredPricingFeeTypes.PERCENTAL)
                    {
                        total.TieredDiscount = shoppingCart.Sum(x => x.Product.Price * (tieredPricingFee / 100) * x.Quantity);
                    }
                }
                #endregion Tiered pricing discounts

                // Taxes are rounded once, after all tax sources are added, so 2.345 becomes 2.35
                // rather than 2.34.
                total.TotalTaxes = Math.Round(total.TotalTaxes, 2, MidpointRounding.AwayFromZero);
                total.Total += total.TotalTaxes;
            }
            return total;
        }
    }
}
