using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class RedeemPromoCodeControl : UserControl
    {
        public RedeemPromoCodeControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<RedeemPromoCodeViewModel>();
        }
    }
}
