/*
 * Loads this content control's markup and binds it to the CurrentControlViewModel from the app's
 * service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class CurrenContentControl : UserControl
    {
        public CurrenContentControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CurrentControlViewModel>();
        }
    }
}
