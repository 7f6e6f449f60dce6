using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class NoCollectionsPostedControl : UserControl
    {
        public NoCollectionsPostedControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<DialogMessageViewModel>();
        }
    }
}
