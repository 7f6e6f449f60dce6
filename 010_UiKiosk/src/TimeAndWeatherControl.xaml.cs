/*
 * Time and weather view that takes TimeAndWeatherViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class TimeAndWeatherControl : UserControl
    {
        public TimeAndWeatherControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<TimeAndWeatherViewModel>();
        }
    }
}
