using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ReceiptSMSSentSuccessfullyControl : UserControl
    {
        public ReceiptSMSSentSuccessfullyControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ReceiptSMSSentSuccessfullyViewModel>();
        }
    }
}
