/*
 * Shows a processing screen in one of two styles chosen by an application resource: a ring drawn
 * from an ellipse stroke, or a rectangular grid. The constructor loads the markup and takes the
 * view model from the service container. The Loadded handler then reads the laid-out canvas size,
 * makes the ring a square with the smaller side, and turns a 90% arc into a stroke dash pattern.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Ui.Kiosk
{
    public partial class CheckoutProcessingVendingControl : UserControl
    {
        /// <summary>
        /// Read once, when the control is constructed. Only a resource whose text is exactly "True"
        /// picks the ring; a missing key or any other value falls back to the grid.
        /// </summary>
        bool gridStyle = System.Windows.Application.Current.Resources["CIRCLE_PROCESSING"]?.ToString() == "True";
        public CheckoutProcessingVendingControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<CheckoutProcessingVendingViewModel>();

        }

        /// <summary>
        /// ActualWidth and ActualHeight hold values only after WPF layout, so the ring is sized
        /// from the canvas as it is actually placed on screen.
        /// </summary>
        private void Loadded(object sender, RoutedEventArgs e)
        {
            
            if (gridStyle)
            {
                this.CanvasOut.Visibility = Visibility.Visible;
                this.RectangeleGrid.Visibility = Visibility.Hidden;
                double h = this.CanvasOut.ActualHeight;
                double w = this.CanvasOut.ActualWidth;
               
                double thickness = 35;
                double circumference;
                
                // The ring's side is the smaller canvas dimension, so the circle always fits; a
                // canvas taller than it is wide is also centered vertically. The circumference
                // uses the diameter less one stroke thickness, which is the path of the stroke's
                // centre line.
                if (h > w)
                {
                    circumference = Math.PI * (w - thickness);
                    this.RingCanvas.Width = w;
                    this.RingEllipse.Width = w;
                    this.RingEllipse.Height = w;
                    this.RingCanvas.Width = w;
                    this.RingCanvas.Height = w;
                    this.CircularBorder.Width = w;
                    this.CircularBorder.Height = w;
                    this.CanvasOut.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                }
                else
                {
                    circumference = Math.PI * (h - thickness);
                    this.RingCanvas.Width = h;
                    this.RingEllipse.Width = h;
                    this.RingEllipse.Height = h;
                    this.RingCanvas.Width = h;
                    this.RingCanvas.Height = h;
                    this.CircularBorder.Width = h;
                    this.CircularBorder.Height = h;
                }
                double arcLength = circumference * 0.9;
                double gap = circumference - arcLength;
                // WPF measures dash and gap lengths in multiples of StrokeThickness, so both are
                // divided by the thickness and floored. Example: w 400 and h 600 give a
                // circumference of π×365 ≈ 1146.7, an arc of ≈ 1032.0 and a gap of ≈ 114.7, so the
                // pattern is {29, 3}.
                this.RingEllipse.StrokeDashArray = new DoubleCollection { Math.Floor(arcLength/thickness), Math.Floor(gap/thickness) };
                this.RingEllipse.StrokeThickness = thickness;

            }
            else
            {
                this.CanvasOut.Visibility = Visibility.Hidden;
                this.RectangeleGrid.Visibility = Visibility.Visible;
            }

        }
    }
}
