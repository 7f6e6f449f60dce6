/*
 * Code-behind for the insufficient-funds failure view: after loading its markup it takes its data
 * context from the CheckoutFailureInsufficientFundsViewModel in the app's service container.
 */
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    public partial class CheckoutFailureInsufficientFundsControl : UserControl
    {
        public CheckoutFailureInsufficientFundsControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CheckoutFailureInsufficientFundsViewModel>();

        }
    }
}
