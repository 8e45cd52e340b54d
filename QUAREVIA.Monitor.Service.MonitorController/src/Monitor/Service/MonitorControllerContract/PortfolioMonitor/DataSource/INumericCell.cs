namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// A cell with a numeric value, and the histogram and heat-map values drawn for it.
    /// </summary>
    public interface INumericCell<T>
        where T : struct
    {
        T? Value { get; }

        double? HistogramValue { get; set; }

        double? HeatmapValue { get; set; }
    }
}
