/*
 * Code-behind that builds the age restrictions control's XAML and binds it to an
 * AgeRestrictionsViewModel from the app's service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class AgeRestrictionsControl : UserControl
    {
        public AgeRestrictionsControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<AgeRestrictionsViewModel>();
        }
    }
}
