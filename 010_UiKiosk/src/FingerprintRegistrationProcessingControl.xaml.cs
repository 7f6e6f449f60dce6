/*
 * Code-behind for the fingerprint registration processing view, bound to
 * FingerprintRegistrationProcessingViewModel from the service container. When its load handler
 * runs, it picks one of two layouts based on the CIRCLE_PROCESSING application resource: a
 * circular ring on CanvasOut, or RectangeleGrid. In ring mode it sizes the ring canvas, ellipse
 * and border to a square that fits the canvas, and splits the ellipse stroke into dashes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for FingerprintRegistrationProcessingControl.xaml
    /// </summary>
    public partial class FingerprintRegistrationProcessingControl : UserControl
    {
        /// <summary>
        /// Evaluated once per instance, at construction. It is true only when the resource's string
        /// form is exactly "True", so a missing resource selects the grid layout.
        /// </summary>
        private bool gridStyle = App.Current.Resources["CIRCLE_PROCESSING"]?.ToString() == "True";

        public FingerprintRegistrationProcessingControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<FingerprintRegistrationProcessingViewModel>();
        }

        /// <summary>
        /// Reads CanvasOut's ActualHeight and ActualWidth, which only hold real values after
        /// layout, so sizing is done here rather than in the constructor.
        /// </summary>
        private void Loadded(object sender, RoutedEventArgs e)
        {   
            if (gridStyle)
            {
                CanvasOut.Visibility = Visibility.Visible;
                RectangeleGrid.Visibility = Visibility.Hidden;

                double absInnerHeight = CanvasOut.ActualHeight;
                double absInnerWidth = CanvasOut.ActualWidth;
                double strokeThickness = 35;
                var circumference = 0.0;
                // The shorter side sets the square size so the ring fits. For example, a 400×600
                // canvas uses 400, giving a stroke centreline diameter of 400 − 35 = 365 and a
                // circumference of about 1146.7. Only this portrait case also centres the canvas
                // vertically.
                if (absInnerHeight > absInnerWidth)
                {
                    circumference = (System.Math.PI) * (absInnerWidth - strokeThickness);
                    RingCanvas.Width = absInnerWidth;
                    RingEllipse.Width = absInnerWidth;
                    RingEllipse.Height = absInnerWidth;
                    RingCanvas.Width = absInnerWidth;
                    RingCanvas.Height = absInnerWidth;
                    CircularBorder.Width = absInnerWidth;
                    CircularBorder.Height = absInnerWidth;
                    CanvasOut.VerticalAlignment = VerticalAlignment.Center;
                }
                else
                {
                    circumference = (System.Math.PI) * (absInnerHeight - strokeThickness);
                    RingCanvas.Width = absInnerHeight;
                    RingEllipse.Width = absInnerHeight;
                    RingEllipse.Height = absInnerHeight;
                    RingCanvas.Width = absInnerHeight;
                    RingCanvas.Height = absInnerHeight;
                    CircularBorder.Width = absInnerHeight;
                    CircularBorder.Height = absInnerHeight;
                }

                // 90% of the circumference becomes dash and the remaining 10% gap; for 1146.7 that
                // is about 1032.0 and 114.7.
                var fracCirc = (circumference * 0.9);
                var totalDashes = (circumference - fracCirc);

                // StrokeDashArray entries are in multiples of the stroke thickness, so both
                // lengths are divided by 35 and floored: 1032.0/35 gives 29 and 114.7/35 gives 3.
                RingEllipse.StrokeDashArray = new DoubleCollection(new double[] { System.Math.Floor(fracCirc / strokeThickness), System.Math.Floor(totalDashes / strokeThickness) });
                RingEllipse.StrokeThickness = strokeThickness;
            }
            else
            {
                CanvasOut.Visibility = Visibility.Hidden;
                RectangeleGrid.Visibility = Visibility.Visible;
            }
        }
    }
}
