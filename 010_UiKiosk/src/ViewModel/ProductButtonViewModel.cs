/*
 * View model behind one product button. Its creator fills the product, name, price, image and
 * notification properties, each of which raises change notification on every assignment. The
 * select command sends a SelectProductMessage through the weak-reference messenger, so the button
 * needs no reference to whatever view model handles the choice.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using Ui.Kiosk.Model;

namespace Ui.Kiosk.ViewModel
{
    public class ProductButtonViewModel : ObservableObject
    {
        #region Properties
        public ICommand SelectProductCommand { get; private set; }

        private Product product;
        public Product Product
        {
            get { return product; }
            set
            {
                product = value;
                OnPropertyChanged(nameof(Product));
            }
        }

        private string productName;
        public string ProductName
        {
            get { return productName; }
            set
            {
                productName = value;
                OnPropertyChanged(nameof(ProductName));
            }
        }

        private string notification;
        public string Notification
        {
            get { return notification; }
            set
            {
                notification = value;
                OnPropertyChanged(nameof(Notification));
            }
        }

        private string productPrice;
        public string ProductPrice
        {
            get { return productPrice; }
            set
            {
                productPrice = value;
                OnPropertyChanged(nameof(ProductPrice));
            }
        }

        private Image productImage;
        public Image ProductImage
        {
            get { return productImage; }
            set 
            {
                productImage = value;
                OnPropertyChanged(nameof(ProductImage));
            }
        }

        /// <summary>
        /// Despite the path-like name, it holds an ImageSource that a view can bind to directly.
        /// </summary>
        private ImageSource displayedImagePath;
        public ImageSource DisplayedImagePath
        {
            get
            {
                return displayedImagePath;
            }
            set
            {
                displayedImagePath = value;
                OnPropertyChanged(nameof(DisplayedImagePath));
            }
        }
        #endregion
        public ProductButtonViewModel()
        {
            SelectProductCommand = new RelayCommand(SelectProduct);
        }

        private void SelectProduct()
        {
            // Sends the Product and Notification values current at the moment of the click; later
            // changes to this button are not reflected in the message already sent.
            WeakReferenceMessenger.Default.Send(new SelectProductMessage
            {
                Product = Product,
                Notification = Notification
            });
        }
    }
}
