/*
 * Code-behind for a kiosk view: it loads its markup and then takes the CashCheckoutViewModel from
 * the app's service container as its data context.
 */
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    public partial class CashCheckoutControl : UserControl
    {
        public CashCheckoutControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CashCheckoutViewModel>();

        }
    }
}
