/*
 * Code-behind for the add-cash failure control: it binds an AddCashFailureViewModel from the app's
 * service provider and lets callers scroll its form.
 */
using Microsoft.Extensions.DependencyInjection;
using Service.Alert;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AddCashFailureControl : UserControl
    {
        public AddCashFailureControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AddCashFailureViewModel>();
        }

        /// <summary>
        /// Scrolls the form's scroll viewer to its bottom.
        /// </summary>
        public void ScrollToEnd()
        {
            FormScrolViewer.ScrollToEnd();
        }
    }
}
