/*
 * Loads the card conversion processing screen's markup and binds it to the
 * ConvertCardProcessingViewModel from the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ConvertCardProcessingControl : UserControl
    {
        public ConvertCardProcessingControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ConvertCardProcessingViewModel>();
        }
    }
}
