namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// A column that shows a label of the row's symbol, and which price hints it shows.
    /// </summary>
    public interface IPortfolioMonitorLabelColumn : IPortfolioMonitorColumn
    {
        bool IsFastMarketSupported { get; }

        bool IsNewHighSupported { get; }

        bool IsNewLowSupported { get; }
    }
}
