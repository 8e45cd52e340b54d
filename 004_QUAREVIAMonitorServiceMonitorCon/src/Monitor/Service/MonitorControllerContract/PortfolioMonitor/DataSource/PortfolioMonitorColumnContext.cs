using QUAREVIA.Market.Service.VisualParametersContract;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// What a column's cells are shown with.
    /// </summary>
    public sealed class PortfolioMonitorColumnContext
    {
        public PortfolioMonitorColumnContext(VisualParameters parameters)
        {
            Parameters = parameters;
        }

        public VisualParameters Parameters { get; }
    }
}
