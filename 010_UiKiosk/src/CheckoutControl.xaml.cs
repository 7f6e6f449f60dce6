/*
 * Code-behind for the checkout view: after InitializeComponent it uses the CheckoutViewModel from
 * the app's service container as its data context.
 */
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    public partial class CheckoutControl : UserControl
    {
        public CheckoutControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CheckoutViewModel>();
           
        }
    }
}
