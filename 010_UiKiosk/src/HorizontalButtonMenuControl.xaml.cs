/*
 * Builds the horizontal button menu view and binds it to a HorizontalButtonMenuViewModel resolved
 * from the application's service container.
 */
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for HorizontalButtonMenuControl.xaml
    /// </summary>
    public partial class HorizontalButtonMenuControl : UserControl
    {
        public HorizontalButtonMenuControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<HorizontalButtonMenuViewModel>();
        }
    }
}
