// Stands in for LiveCharts.Wpf 0.9 CartesianChart: draws each column series as plain bars, the
// first X axis's labels under them and each value (through the first Y axis's formatter) above them.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    /// <summary>
    /// Only bars and text are drawn, with no animation or hover tooltip, both of which the
    /// LiveCharts chart shows by default.
    /// </summary>
    public class CartesianChart : Control
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(CartesianChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, (d, e) => ((CartesianChart)d).Watch(e.OldValue as SeriesCollection, e.NewValue as SeriesCollection)));

        public SeriesCollection Series { get => (SeriesCollection)GetValue(SeriesProperty); set => SetValue(SeriesProperty, value); }

        public AxesCollection AxisX { get; } = new AxesCollection();
        public AxesCollection AxisY { get; } = new AxesCollection();

        private static readonly Brush[] fills = { Brushes.SteelBlue, Brushes.IndianRed, Brushes.SeaGreen };

        public CartesianChart()
        {
            // Axes are not in the visual tree: they take the chart's DataContext for their bindings.
            DataContextChanged += (s, e) => { foreach (Axis a in AxisX.Concat(AxisY)) a.DataContext = e.NewValue; };
            AxisX.CollectionChanged += (s, e) => { foreach (Axis a in AxisX) a.DataContext = DataContext; };
            AxisY.CollectionChanged += (s, e) => { foreach (Axis a in AxisY) a.DataContext = DataContext; };
        }

        // The chart redraws when its series or their values change.
        private void Watch(SeriesCollection old, SeriesCollection now)
        {
            if (old != null)
            {
                old.CollectionChanged -= SeriesChanged;
                foreach (ISeriesView s in old.Where(s => s.Values != null)) s.Values.CollectionChanged -= ValuesChanged;
            }
            if (now != null)
            {
                now.CollectionChanged += SeriesChanged;
                foreach (ISeriesView s in now.Where(s => s.Values != null)) s.Values.CollectionChanged += ValuesChanged;
            }
        }

        private void SeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (ISeriesView s in (e.OldItems ?? Array.Empty<object>()).OfType<ISeriesView>().Where(s => s.Values != null)) s.Values.CollectionChanged -= ValuesChanged;
            foreach (ISeriesView s in (e.NewItems ?? Array.Empty<object>()).OfType<ISeriesView>().Where(s => s.Values != null)) s.Values.CollectionChanged += ValuesChanged;
            InvalidateVisual();
        }

        private void ValuesChanged(object sender, NotifyCollectionChangedEventArgs e) => InvalidateVisual();

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            var series = (Series ?? new SeriesCollection()).Where(s => s.Values != null).ToList();
            var values = series.Select(s => s.Values.Cast<object>().Select(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)).ToList()).ToList();
            int count = values.Count == 0 ? 0 : values.Max(v => v.Count);
            if (count == 0 || ActualWidth <= 0 || ActualHeight <= 40)
            {
                return;
            }
            // Heights run from zero up to the largest value, and a negative value gets no height,
            // whereas LiveCharts fits its axis to the data's range and draws negative columns
            // below zero.
            double max = Math.Max(values.SelectMany(v => v).DefaultIfEmpty(0).Max(), 1e-9);
            double labelHeight = 20, plotHeight = ActualHeight - 2 * labelHeight;
            double slot = ActualWidth / count, barWidth = slot * 0.8 / values.Count;
            var labels = AxisX.FirstOrDefault()?.Labels;
            Func<double, string> format = AxisY.FirstOrDefault()?.LabelFormatter ?? (v => v.ToString(CultureInfo.CurrentCulture));
            var typeface = new Typeface("Segoe UI");
            double pixels = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            Brush text = Foreground ?? Brushes.Black;
            for (int i = 0; i < count; i++)
            {
                for (int s = 0; s < values.Count; s++)
                {
                    if (i >= values[s].Count) continue;
                    double h = Math.Max(0, values[s][i] / max * plotHeight);
                    double x = i * slot + slot * 0.1 + s * barWidth;
                    dc.DrawRectangle(fills[s % fills.Length], null, new Rect(x, labelHeight + plotHeight - h, barWidth, h));
                    // Each value is written above its bar, while LiveCharts writes it only for a
                    // series whose DataLabels is set.
                    var valueText = new FormattedText(format(values[s][i]), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 12, text, pixels);
                    dc.DrawText(valueText, new Point(x, Math.Max(0, labelHeight + plotHeight - h - valueText.Height)));
                }
                if (labels != null && i < labels.Count)
                {
                    var label = new FormattedText(labels[i], CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 12, text, pixels);
                    dc.DrawText(label, new Point(i * slot + (slot - label.Width) / 2, ActualHeight - labelHeight));
                }
            }
        }
    }
}
