using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ResolveConflictsControl : UserControl
    {
        public ResolveConflictsControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ResolveConflictsViewModel>();
        }
    }
}
