/*
 * Adding-card view whose DataContext, set after InitializeComponent, is
 * StoredValueAddingCardViewModel resolved from the app's service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class StoredValueAddingCardControl : UserControl
    {
        public StoredValueAddingCardControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<StoredValueAddingCardViewModel>();
        }
    }
}
