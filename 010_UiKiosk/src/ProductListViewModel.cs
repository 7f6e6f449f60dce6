using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Service.CreditHandler;
using Service.Language;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Ui.Kiosk
{
    /// <summary>
    /// Backs the product list dialog. Column labels are localized only in the constructor, so a
    /// language change after construction does not reach them.
    /// </summary>
    public class ProductListViewModel : ObservableObject
    {
        #region Properties
        private string price;
        private string name;
        private string barcode;
        private string productPriceText;
        private string productNameText;
        private string productBarcodeText;
        private ObservableCollection<Product> productList;

        private ILanguageService languageService;
        private IEquipmentRepository equipmentRepository;
        private ICreditHandlerService creditHandlerService;

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand ReturnWelcome { get; private set; }
        public ICommand RetryCommand { get; private set; }

        /// <summary>
        /// Property to keep track of the product price
        /// </summary>
        public string Price
        {
            get { return price; }
            set { price = value; OnPropertyChanged("Price"); }
        }

        /// <summary>
        /// Property to keep track of product name
        /// </summary>
        public string Name
        {
            get
            { return name; }
            set { name = value; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// Property to keep track of product bar code
        /// </summary>
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; OnPropertyChanged("Barcode"); }
        }

        public string ProductPriceText
        {
            get { return productPriceText; }
            set { productPriceText = value; OnPropertyChanged("ProductPriceText"); }
        }

        public string ProductNameText
        {
            get { return productNameText; }
            set { productNameText = value; OnPropertyChanged("ProductNameText"); }
        }

        public string ProductBarcodeText
        {
            get { return productBarcodeText; }
            set { productBarcodeText = value; OnPropertyChanged("ProductBarcodeText"); }
        }

        public ObservableCollection<Product> ProductList
        {
            get { return productList; }
            set { productList = value; OnPropertyChanged("LanguageValueList"); }
        }

        /// <summary>
        /// For the giving machine, the next screen to go back to. Bound from the external xaml file.
        /// </summary>
        public System.Type NextMenu { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ProductListViewModel class 
        /// </summary>
        /// <param name="languageService"> Language service passed in when class is initialized</param>
        /// <param name="equipmentRepository"> Equipment repository passed in when class is initialized</param>
        /// <param name="creditHandlerService"> Credit handler service passed in when class is initialized</param>
        public ProductListViewModel(ILanguageService languageService, IEquipmentRepository equipmentRepository, ICreditHandlerService creditHandlerService)
        {
            this.languageService = languageService;
            this.equipmentRepository = equipmentRepository;
            this.creditHandlerService = creditHandlerService;

            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            ReturnWelcome = new RelayCommand(Exit);

            // The collection is created once, and rows are appended to it rather than the property
            // being reassigned.
            ProductList = new ObservableCollection<Product>();

            // This runs at construction, not on load, so the labels use the language active when
            // this instance was built.
            LanguageLoad();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called when the view is unloaded
        /// </summary>
        private void Unloaded()
        {
        }

        /// <summary>
        /// Method to set the localised language based on the user selected language
        /// </summary>
        private void LanguageLoad()
        {
            ProductBarcodeText = this.languageService.GetValue("BARCODE");
            ProductNameText = this.languageService.GetValue("NAME");
            ProductPriceText = this.languageService.GetValue("PRICE");
        }

        /// <summary>
        /// Load the product list into a list
        /// </summary>
        private void Loaded()
        {
            DisplayTransactions();
        }

        /// <summary>
        /// Display the product list in a datagrid
        /// </summary>
        private void DisplayTransactions()
        {
            // Every product the repository returns is added.
            ProductList.Clear();
            foreach (Product product in equipmentRepository.GetProducts())
            {
                // Only Name, Price and Barcodes are copied. The copies leave every other field at
                // its default, so grid bindings should use only these three.
                ProductList.Add(new Product
                {
                    Name = product.Name,
                    Price = product.Price,
                    Barcodes = product.Barcodes
                });
            }
        }

        /// <summary>
        /// Exit the product info view and return to the default view
        /// </summary>
        private void Exit()
        {
            // This sends the same CloseDialog message with a null control type that the product
            // info dialog uses to close itself.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = null, Notification = "CloseDialog" });
        }
        #endregion
    }
}
