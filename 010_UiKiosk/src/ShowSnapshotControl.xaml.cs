/*
 * Snapshot view that takes ShowSnapshotViewModel from the app's service container as its
 * DataContext after InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ShowSnapshotControl : UserControl
    {
        public ShowSnapshotControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ShowSnapshotViewModel>();
        }
    }
}
