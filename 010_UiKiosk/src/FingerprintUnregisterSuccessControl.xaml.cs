/*
 * Code-behind for the fingerprint unregister success view, bound to the shared
 * DialogMessageViewModel. When loaded, it shows CanvasOut with a circular border if the
 * CIRCLE_PROCESSING resource reads exactly "True", and RectangeleGrid otherwise.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for FingerprintUnregisterSuccessControl.xaml
    /// </summary>
    public partial class FingerprintUnregisterSuccessControl : UserControl
    {
        private bool gridStyle = App.Current.Resources["CIRCLE_PROCESSING"]?.ToString() == "True";

        public FingerprintUnregisterSuccessControl()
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
                // The border is sized to a square matching the canvas's shorter side. For example,
                // a 300-wide, 700-high canvas takes the first branch and yields a 300×300 border.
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
