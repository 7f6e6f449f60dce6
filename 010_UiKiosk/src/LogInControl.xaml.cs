/*
 * Hosts the PIN sign-in form, bound to the LogInViewModel taken from the app's service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class LogInControl : UserControl
    {
        public LogInControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<LogInViewModel>();
        }
    }
}
