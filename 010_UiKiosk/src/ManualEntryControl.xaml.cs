/*
 * Hosts the manual entry form, bound to the ManualEntryViewModel taken from the app's service
 * container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ManualEntryControl : UserControl
    {
        public ManualEntryControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ManualEntryViewModel>();
        }
    }
}
