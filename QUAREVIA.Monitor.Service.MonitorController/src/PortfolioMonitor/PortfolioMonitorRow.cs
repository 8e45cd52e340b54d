/*
 * A portfolio monitor row: a symbol and an optional parent row, both fixed at construction, plus a
 * price display hint that stays settable.
 */
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
using QUAREVIA.Monitor.Service.MonitorControllerContract.Utils;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor
{
    /// <summary>
    /// A row of the portfolio monitor.
    /// </summary>
    public class PortfolioMonitorRow : IPortfolioMonitorRow
    {
        #region Constructors

        public PortfolioMonitorRow(SymbolSpecification symbolSpecification, IPortfolioMonitorRow parentRow)
        {
            SymbolSpecification = symbolSpecification;
            ParentRow = parentRow;
        }

        #endregion

        #region IPortfolioMonitorRow Members

        public SymbolSpecification SymbolSpecification { get; }

        /// <summary>
        /// The hint is a struct, so until it is set it reads as the default: not fast,
        /// TickRange.None and NetChangeType's default value.
        /// </summary>
        public PriceDisplayHintProvider.PriceDisplayHint PriceDisplayHint { get; set; }

        /// <summary>
        /// Null marks a top-level row; rows link only upward, to their parent.
        /// </summary>
        public IPortfolioMonitorRow ParentRow { get; }

        #endregion
    }
}
