/*
 * Holds one cart line, made up of a product with its quantity, scanned barcode, promotion data and
 * slot numbers, and raises PropertyChanged when Quantity is set.
 */
using DataModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Service.ShoppingCart
{
    public class ShoppingCartItem : INotifyPropertyChanged
    {
        private int quantity;
        public event PropertyChangedEventHandler PropertyChanged;

        public Product Product { get; set; }
        public int Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                // The event is raised on every set, even when the value is unchanged, so a
                // containing ObservableCollectionItemNotify issues a Reset each time.
                quantity = value;
                OnPropertyChanged("Quantity");
            }
        }
        public string ScannedBarcode { get; set; }
        public Promotion Promotion { get; set; }
        public Dictionary<int, int> PromotionPrice { get; set; }
        public Dictionary<int, int> SlotNumbers { get; set; }

        public ShoppingCartItem()
        {
            // Only SlotNumbers is created here; PromotionPrice and Promotion start as null.
            SlotNumbers = new Dictionary<int, int>();
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
