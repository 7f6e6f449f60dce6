/*
 * Contract for the kiosk cart. Items live in an observable collection and applied promotions in a
 * separate list. Callers add and remove products, empty or total the cart, test whether checkout
 * is possible or vends exist, and convert the cart to sale items. Events report cancellation, a
 * removal to confirm, and service start.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DataModel;

namespace Service.ShoppingCart
{
    /// <summary>
    /// The cart the kiosk screens fill and check out (see ShoppingCartService).
    /// </summary>
    public interface IShoppingCartService
    {
        event EventHandler ShoppingCartCancelled;
        event EventHandler<ShoppingCartItem> ConfirmRemoval;
        event EventHandler ServiceStarted;

        ObservableCollection<ShoppingCartItem> ShoppingCart { get; set; }
        List<ShoppingCartItem> ShoppingCartPromotions { get; set; }

        void Start();
        List<ShoppingCartItem> GetShoppingCart();
        bool CanCheckout();
        void AddItem(Product product, string scannedBarcode = null, int slotNum = 0);
        void RemoveItem(Product product, bool confirm = true);
        void RemoveAllItem(Product product);
        void EmptyCart();
        bool HasVends();
        ShoppingCartTotal GetShoppingCartTotal();
        List<SaleItem> ToSaleItems();
    }
}
