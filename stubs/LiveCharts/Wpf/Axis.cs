// Stands in for LiveCharts.Wpf 0.9 Axis and AxesCollection: category labels and a value formatter.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace LiveCharts.Wpf
{
    /// <summary>
    /// Only Labels and LabelFormatter exist; LiveCharts' Axis also has Title, MinValue and
    /// MaxValue.
    /// </summary>
    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(nameof(Labels), typeof(IList<string>), typeof(Axis));
        public static readonly DependencyProperty LabelFormatterProperty = DependencyProperty.Register(nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis));

        public IList<string> Labels { get => (IList<string>)GetValue(LabelsProperty); set => SetValue(LabelsProperty, value); }
        public Func<double, string> LabelFormatter { get => (Func<double, string>)GetValue(LabelFormatterProperty); set => SetValue(LabelFormatterProperty, value); }
    }

    public class AxesCollection : ObservableCollection<Axis>
    {
    }
}
