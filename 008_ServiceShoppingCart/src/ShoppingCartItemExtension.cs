/*
 * Converts a single cart line into a SaleItem, copying the line's quantity and barcode and the
 * product's price, fee, discount, deposit and four tax fields. Any exception during the copy is
 * logged, and the method then returns null instead of throwing.
 */
using DataModel;
using NLog;
using System;

namespace Service.ShoppingCart
{
    public static class ShoppingCartItemExtension
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static SaleItem ToSaleItem(this ShoppingCartItem shoppingCartItem)
        {
            SaleItem saleItem = null;
            try
            {
                // The initializer assigns saleItem only after every property is set, so a failure
                // such as a null Product leaves it null rather than partly filled.
                saleItem = new SaleItem()
                {
                    Quantity = shoppingCartItem.Quantity,
                    ScannedBarcode = shoppingCartItem.ScannedBarcode,
                    Deposit = shoppingCartItem.Product.Deposit,
                    Discount = shoppingCartItem.Product.Discount,
                    Fee = shoppingCartItem.Product.Fee,
                    Price = shoppingCartItem.Product.Price,
                    ProductCode = shoppingCartItem.Product.Code,
                    ProductName = shoppingCartItem.Product.Name,
                    Tax1 = shoppingCartItem.Product.Tax1,
                    TaxRate1 = shoppingCartItem.Product.TaxRate1,
                    TaxId1 = shoppingCartItem.Product.TaxID1,
                    Tax2 = shoppingCartItem.Product.Tax2,
                    TaxRate2 = shoppingCartItem.Product.TaxRate2,
                    TaxId2 = shoppingCartItem.Product.TaxID2,
                    Tax3 = shoppingCartItem.Product.Tax3,
                    TaxRate3 = shoppingCartItem.Product.TaxRate3,
                    TaxId3 = shoppingCartItem.Product.TaxID3,
                    Tax4 = shoppingCartItem.Product.Tax4,
                    TaxRate4 = shoppingCartItem.Product.TaxRate4,
                    TaxId4 = shoppingCartItem.Product.TaxID4,
                };
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
            // Callers receive null whenever the copy failed and must check for it.
            return saleItem;
        }
    }
}
