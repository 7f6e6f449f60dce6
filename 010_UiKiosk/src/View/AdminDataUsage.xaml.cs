/*
 * Code-behind for the data-usage admin view. It builds the XAML content and then takes its
 * DataContext from the application's service provider, so the AdminDataUsageViewModel registered
 * there supplies all of the view's data.
 */
using DataModel;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Service.Configuration;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using Ui.Kiosk.ViewModel;

namespace Ui.Kiosk.View
{
    /// <summary>
    /// Interaction logic for AdminDataUsage.xaml
    /// </summary>
    public partial class AdminDataUsage : UserControl
    {
        public AdminDataUsage()
        {
            InitializeComponent();

            // GetService returns null when the type is not registered, which leaves the view with
            // no data context.
            DataContext = App.Current.Services.GetService<AdminDataUsageViewModel>();
        }
    }
}
