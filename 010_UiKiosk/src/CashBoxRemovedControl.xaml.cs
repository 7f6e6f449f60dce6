/*
 * Code-behind that builds the cash box removed control's XAML and binds it to a
 * CashBoxRemovedViewModel from the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using Service.Alert;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class CashBoxRemovedControl : UserControl
    {
        public CashBoxRemovedControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CashBoxRemovedViewModel>();
        }
    }
}
