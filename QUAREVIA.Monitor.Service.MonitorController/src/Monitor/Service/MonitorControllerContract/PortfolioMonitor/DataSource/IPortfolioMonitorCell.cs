using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// A cell of the portfolio monitor: what to draw and its tooltip.
    /// </summary>
    public interface IPortfolioMonitorCell
    {
        bool ToDrawText { get; }

        bool ToDrawShape { get; }

        bool ToDrawModificationMarker { get; }

        /// <summary>
        /// Gets the tooltip; null when the cell has none.
        /// </summary>
        ToolTipData GetToolTipData();
    }
}
