/*
 * Labels each row's symbol and adds three settable flags for whether the fast-market, new-high and
 * new-low hints are shown; each flag starts as false.
 */
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor
{
    /// <summary>
    /// A column that shows a label of each row's symbol.
    /// </summary>
    public class PortfolioMonitorLabelColumn : PortfolioMonitorColumnBase, IPortfolioMonitorLabelColumn
    {
        #region Constructors

        /// <summary>
        /// The constructor takes no flag values, so set the three properties after construction to
        /// turn the hints on.
        /// </summary>
        public PortfolioMonitorLabelColumn(string caption, bool isEnabled, PortfolioMonitorColumnContext context, params ColumnTypeFilter[] types)
            : base(caption, isEnabled, context, types)
        {
        }

        #endregion

        #region IPortfolioMonitorLabelColumn Members

        public bool IsFastMarketSupported { get; set; }

        public bool IsNewHighSupported { get; set; }

        public bool IsNewLowSupported { get; set; }

        #endregion
    }
}
