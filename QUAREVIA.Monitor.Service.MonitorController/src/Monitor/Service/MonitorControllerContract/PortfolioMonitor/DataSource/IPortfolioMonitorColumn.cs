using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// A column of the portfolio monitor.
    /// </summary>
    public interface IPortfolioMonitorColumn
    {
        /// <summary>
        /// Gets the column's caption, or its short form.
        /// </summary>
        string GetCaption(bool full);

        /// <summary>
        /// Returns true when the column is of the filter's kind.
        /// </summary>
        bool Match(ColumnTypeFilter filter);

        /// <summary>
        /// Gets the column's visual parameters; null when it has none.
        /// </summary>
        PortfolioMonitorColumnContext Context { get; }
    }
}
