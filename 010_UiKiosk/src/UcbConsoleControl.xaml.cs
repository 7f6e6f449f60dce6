/*
 * Console view that takes UcbConsoleViewModel from the app's service container as its DataContext
 * after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class UcbConsoleControl : UserControl
    {
        public UcbConsoleControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<UcbConsoleViewModel>();
        }
    }
}
