/*
 * Code-behind for the import/export view, bound to ImportExportViewModel. A button click shows
 * SavedGrid while the sbHideAnimation storyboard runs on it, and Close hides the grid again when
 * the storyboard completes.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for ImportExportControl.xaml
    /// </summary>
    public partial class ImportExportControl : UserControl
    {
        public ImportExportControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ImportExportViewModel>();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Storyboard s = Resources["sbHideAnimation"] as Storyboard;
            s.Completed += (object o, EventArgs t) =>
            {
                Close();
            };
            s.Begin(SavedGrid);

            // The grid is made visible right after Begin so it is shown during the animation; the
            // Completed handler hides it afterwards.
            SavedGrid.Visibility = Visibility.Visible;
        }

        private void Close()
        {
            SavedGrid.Visibility = Visibility.Hidden;
        }
    }
}
