/*
 * Holds the user control shown in the main content area and replaces it when a
 * SwitchCurrentContentViewMessage arrives. It listens for that message only between the view's
 * Loaded and Unloaded commands. Loading also switches back to the shopping cart control and
 * subscribes to the cart service's ConfirmRemoval event, which opens a removal confirmation
 * dialog.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.ShoppingCart;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class CurrentControlViewModel : ObservableObject
    {
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        private IShoppingCartService shoppingCartService;

        private UserControl _currentContent;

        public UserControl CurrentContent
        {
            get => _currentContent;
            set
            {
                // Change notification fires only when a different control instance is assigned.
                if (value != _currentContent)
                {
                    _currentContent = value;
                    OnPropertyChanged(nameof(CurrentContent));
                }
            }
        }

        public CurrentControlViewModel(IShoppingCartService shoppingCartService)
        {
            this.shoppingCartService = shoppingCartService;
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);

            // Starting with a cart control keeps CurrentContent non-null, which SwitchViewContext
            // needs because it calls GetType on it.
            CurrentContent = new ShoppingCartControl();
        }

        #region Command Methods
        private void Loaded()
        {
            WeakReferenceMessenger.Default.Register<SwitchCurrentContentViewMessage>(this, (r, m) =>
            {
                SwitchViewContext(m);
            });

            // This is sent right after registering, so this instance receives it too. If a
            // ShoppingCartControl is already shown, the type check in SwitchViewContext keeps it
            // rather than creating a new one.
            WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage
            {
                UserControlType = typeof(ShoppingCartControl),
                Notification = "SwitchCurrentViewContent"
            });

            shoppingCartService.ConfirmRemoval += ShoppingCartService_ConfirmRemoval;
        }

        private void Unloaded()
        {
            WeakReferenceMessenger.Default.Unregister<SwitchCurrentContentViewMessage>(this);

            shoppingCartService.ConfirmRemoval -= ShoppingCartService_ConfirmRemoval;
        }

        private void ShoppingCartService_ConfirmRemoval(object sender, ShoppingCartItem item)
        {
            //invoke confirmation window
            var removeConfVM = App.Current.Services.GetService<RemoveProductConfirmationViewModel>();
            // A new item is built from the event item's Product, Quantity and ScannedBarcode, so
            // the confirmation view model does not hold the cart's own item object.
            removeConfVM.SelectedProduct = new ShoppingCartItem { Product = item.Product, Quantity = item.Quantity, ScannedBarcode = item.ScannedBarcode };
            var msgType = new DialogWindowMessage
            {
                UserControlType = typeof(RemoveProductConfirmationControl),
                Notification = "DisplayRemoveConfirm"
            };
            WeakReferenceMessenger.Default.Send(msgType);
        }

        /// <summary>
        /// Always creates a fresh cart control, even if one is already shown. Then it asks the
        /// ShoppingCartViewModel resolved from App services to display its products again.
        /// </summary>
        public void ClearContent()
        {
            CurrentContent = new ShoppingCartControl();
            var shoppingCart = App.Current.Services.GetService<ShoppingCartViewModel>();
            shoppingCart.DisplayProducts();
        }

        /// <summary>
        /// "SwitchCurrentViewContent" creates a control only when the requested type differs from
        /// the current one, so the current control keeps its state. "SwitchCurrentViewContent-Vend"
        /// always creates a fresh instance. Any other notification is ignored.
        /// Activator.CreateInstance needs a public parameterless constructor on the type.
        /// </summary>
        public void SwitchViewContext(SwitchCurrentContentViewMessage msgType)
        {
            if (msgType.Notification == "SwitchCurrentViewContent")
            {
                if (_currentContent.GetType() != msgType.UserControlType)
                {
                    CurrentContent = (UserControl)Activator.CreateInstance(msgType.UserControlType);
                }
            }
            else if (msgType.Notification == "SwitchCurrentViewContent-Vend")
            {
                CurrentContent = (UserControl)Activator.CreateInstance(msgType.UserControlType);
            }
        }

        #endregion
    }
}
