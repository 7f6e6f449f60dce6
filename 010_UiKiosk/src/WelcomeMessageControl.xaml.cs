/*
 * Builds the welcome message view and binds it to the view model resolved from the application's
 * service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class WelcomeMessageControl : UserControl
    {
        public WelcomeMessageControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<WelcomeMessageViewModel>();
        }
    }
}
