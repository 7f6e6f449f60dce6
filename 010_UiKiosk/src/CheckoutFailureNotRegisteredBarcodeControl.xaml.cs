/*
 * Code-behind for the view shown for a barcode that is not registered: it loads its markup and
 * then uses the CheckoutFailureNotRegisteredBarcodeViewModel from the service container as its
 * data context.
 */
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    public partial class CheckoutFailureNotRegisteredBarcodeControl : UserControl
    {
        public CheckoutFailureNotRegisteredBarcodeControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CheckoutFailureNotRegisteredBarcodeViewModel>();

        }
    }
}
