using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ReceiptEmailSentSuccessfullyControl : UserControl
    {
        public ReceiptEmailSentSuccessfullyControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ReceiptEmailSentSuccessfullyViewModel>();
        }
    }
}
