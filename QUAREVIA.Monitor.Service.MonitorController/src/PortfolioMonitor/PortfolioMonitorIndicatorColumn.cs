using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor
{
    /// <summary>
    /// A column that shows an indicator's output or condition for each row's symbol.
    /// </summary>
    public class PortfolioMonitorIndicatorColumn : PortfolioMonitorColumnBase, IPortfolioMonitorIndicatorColumn
    {
        #region Fields

        private readonly string _indicatorCaption;

        #endregion

        #region Constructors

        public PortfolioMonitorIndicatorColumn(string caption, string indicatorCaption, bool isEnabled, PortfolioMonitorColumnContext context, params ColumnTypeFilter[] types)
            : base(caption, isEnabled, context, types)
        {
            _indicatorCaption = indicatorCaption;
            CustomName = string.Empty;
            CustomIndicatorName = string.Empty;
        }

        #endregion

        #region Properties

        public bool AreIndicatorParametersShown { get; set; }

        /// <summary>
        /// Gets or sets the user's name for the indicator; empty for its own.
        /// </summary>
        public string CustomIndicatorName { get; set; }

        /// <summary>
        /// Gets or sets the user's name for the column; empty for the study's caption.
        /// </summary>
        public string CustomName { get; set; }

        #endregion

        #region IPortfolioMonitorIndicatorColumn Members

        /// <summary>
        /// Gets the user's name for the indicator, else its own.
        /// </summary>
        public string GetIndicatorCaption(bool full)
        {
            return string.IsNullOrEmpty(CustomIndicatorName) ? _indicatorCaption : CustomIndicatorName;
        }

        #endregion
    }
}
