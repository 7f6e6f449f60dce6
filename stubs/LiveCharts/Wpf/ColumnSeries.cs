// Stands in for LiveCharts.Wpf 0.9 ColumnSeries: a series drawn as columns.
namespace LiveCharts.Wpf
{
    public class ColumnSeries : ISeriesView
    {
        public string Title { get; set; }
        public IChartValues Values { get; set; }
    }
}
