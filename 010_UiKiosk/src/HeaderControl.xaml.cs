/*
 * Builds the header view and binds it to a HeaderViewModel obtained from the application's service
 * container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for HeaderControl.xaml
    /// </summary>
    public partial class HeaderControl : UserControl
    {
        public HeaderControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<HeaderViewModel>();
        }
    }
}
