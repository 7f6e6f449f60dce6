/*
 * Code-behind for the checkout failure view: it builds its markup and then binds to the
 * CheckoutFailureViewModel resolved from the app's service container.
 */
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    public partial class CheckoutFailureControl : UserControl
    {
        public CheckoutFailureControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CheckoutFailureViewModel>();
           
        }
    }
}
