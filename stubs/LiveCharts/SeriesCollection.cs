// Stands in for LiveCharts 0.9 (LiveCharts.dll): SeriesCollection, ISeriesView, ChartValues<T>, IChartValues.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace LiveCharts
{
    /// <summary>A series the chart draws: a title and its values.</summary>
    public interface ISeriesView
    {
        string Title { get; set; }
        IChartValues Values { get; set; }
    }

    /// <summary>Values of a series; the chart redraws when they change.</summary>
    public interface IChartValues : IEnumerable, INotifyCollectionChanged
    {
    }

    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }

    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
        public void AddRange(IEnumerable<T> values)
        {
            foreach (T value in values)
            {
                Add(value);
            }
        }
    }
}
