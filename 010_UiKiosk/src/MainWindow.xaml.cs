using System.Windows;

namespace Ui.Kiosk
{
    /// <summary>
    /// The kiosk's only window; its DataContext is the MainViewModel.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
