// Stands in for LiveCharts 0.9 LiveCharts.Configurations (the UI imports the namespace; nothing in it is called).
namespace LiveCharts.Configurations
{
    public static class Mappers
    {
    }
}
