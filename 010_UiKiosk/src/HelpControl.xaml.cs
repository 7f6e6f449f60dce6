/*
 * Builds the help view and sets its data context to a HelpViewModel resolved from the
 * application's services.
 */
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for HelpControl.xaml
    /// </summary>
    public partial class HelpControl : UserControl
    {
        public HelpControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<HelpViewModel>();
        }
    }
}
