using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Language;
using Service.ShoppingCart;

namespace Ui.Kiosk
{
    /// <summary>
    /// Asks before the last unit of a product leaves the cart.
    /// </summary>
    public class RemoveProductConfirmationViewModel : ObservableObject
    {
        private readonly IShoppingCartService shoppingCartService;
        private ShoppingCartItem selectedProduct;

        public ShoppingCartItem SelectedProduct { get => selectedProduct; set => SetProperty(ref selectedProduct, value); }
        public string YesText { get; }
        public string NoText { get; }
        public ICommand YesCommand { get; }
        public ICommand NoCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public RemoveProductConfirmationViewModel(IShoppingCartService shoppingCartService, ILanguageService languageService)
        {
            this.shoppingCartService = shoppingCartService;
            YesText = languageService.GetValue("YES");
            NoText = languageService.GetValue("NO");
            YesCommand = new RelayCommand(() =>
            {
                shoppingCartService.RemoveItem(SelectedProduct.Product, false);
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" });
            });
        }
    }
}
