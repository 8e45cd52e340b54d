using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Monitor.Service.MonitorControllerContract.Utils;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// A row of the portfolio monitor: a symbol, its price hint and its parent row.
    /// </summary>
    public interface IPortfolioMonitorRow
    {
        SymbolSpecification SymbolSpecification { get; }

        PriceDisplayHintProvider.PriceDisplayHint PriceDisplayHint { get; }

        /// <summary>
        /// Gets the parent row; null for a top-level row.
        /// </summary>
        IPortfolioMonitorRow ParentRow { get; }
    }
}
