/*
 * Code-behind for the fingerprint registration success view, bound to the shared
 * DialogMessageViewModel from the service container. When loaded, it shows either a circular
 * border on CanvasOut or RectangeleGrid, depending on whether the CIRCLE_PROCESSING resource reads
 * exactly "True".
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for FingerprintRegistrationSuccessControl.xaml
    /// </summary>
    public partial class FingerprintRegistrationSuccessControl : UserControl
    {
        private bool gridStyle = App.Current.Resources["CIRCLE_PROCESSING"]?.ToString() == "True";

        public FingerprintRegistrationSuccessControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<DialogMessageViewModel>();
        }

        private void Loadded(object sender, RoutedEventArgs e)
        {
            if (gridStyle)
            {
                CanvasOut.Visibility = Visibility.Visible;
                RectangeleGrid.Visibility = Visibility.Hidden;

                double absInnerHeight = CanvasOut.ActualHeight;
                double absInnerWidth = CanvasOut.ActualWidth;
                // The border becomes a square whose side is the canvas's shorter side, so it fits
                // in either orientation. For example, an 800-wide, 500-high canvas takes the else
                // branch and gives a 500×500 border.
                if (absInnerHeight > absInnerWidth)
                {
                    CircularBorder.Width = absInnerWidth;
                    CircularBorder.Height = absInnerWidth;
                }
                else
                {
                    CircularBorder.Width = absInnerHeight;
                    CircularBorder.Height = absInnerHeight;
                }
            }
            else
            {
                CanvasOut.Visibility = Visibility.Hidden;
                RectangeleGrid.Visibility = Visibility.Visible;
            }
        }
    }
}
