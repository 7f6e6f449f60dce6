/*
 * Copies one shopping cart item and its slot map into a display row. The row's name prefers the
 * promotion title, and its price is the currency-formatted unit price times the quantity.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel;
using Service.ShoppingCart;

namespace Ui.Kiosk
{
    /// <summary>
    /// One row of the cart list. Two rows are equal when they show the same product line, so
    /// CartItems.Contains(new CartItemViewModel(...)) finds a row already shown.
    /// </summary>
    public class CartItemViewModel
    {
        public Product Product { get; set; }
        public int Quantity { get; set; }
        public string ScannedBarcode { get; set; }
        public Promotion Promotion { get; set; }
        public Dictionary<int, int> SlotNumbers { get; set; }

        public string Name => Promotion != null ? Promotion.Title : Product?.Name;
        /// <summary>
        /// A missing product counts as zero. For example, a unit price of 1.50 and a quantity of 3
        /// give 4.50 in the current culture's currency format.
        /// </summary>
        public string Price => ((Product?.Price ?? 0m) * Quantity).ToString("c");

        public CartItemViewModel(ShoppingCartItem item, Dictionary<int, int> slotNumbers)
        {
            Product = item.Product;
            Quantity = item.Quantity;
            ScannedBarcode = item.ScannedBarcode;
            Promotion = item.Promotion;
            SlotNumbers = slotNumbers ?? new Dictionary<int, int>();
        }

        public override bool Equals(object obj)
        {
            // Slot pairs are compared after sorting by key, so two maps with the same entries
            // added in a different order still count as equal.
            return obj is CartItemViewModel other
                && Product?.Code == other.Product?.Code
                && Quantity == other.Quantity
                && ScannedBarcode == other.ScannedBarcode
                && Promotion?.Id == other.Promotion?.Id
                && SlotNumbers.OrderBy(x => x.Key).SequenceEqual(other.SlotNumbers.OrderBy(x => x.Key));
        }

        public override int GetHashCode()
        {
            // Only product code and quantity are hashed, and Equals compares both, so equal rows
            // always hash alike; rows differing only in barcode, promotion or slots share a hash.
            return (Product?.Code ?? string.Empty).GetHashCode() ^ Quantity;
        }
    }
}
