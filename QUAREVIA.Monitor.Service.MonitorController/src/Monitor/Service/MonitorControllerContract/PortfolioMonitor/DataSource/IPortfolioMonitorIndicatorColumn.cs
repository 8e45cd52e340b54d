namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// A column that shows an indicator's output or condition.
    /// </summary>
    public interface IPortfolioMonitorIndicatorColumn : IPortfolioMonitorColumn
    {
        string GetIndicatorCaption(bool full);
    }
}
