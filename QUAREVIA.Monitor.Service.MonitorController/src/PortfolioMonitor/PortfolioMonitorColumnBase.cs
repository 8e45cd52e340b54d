/*
 * Holds what all portfolio monitor columns share: a caption, an enabled flag, an optional
 * visual-parameters context and the set of column kinds the column matches. The constructor sets
 * all of it, and it is read-only after that; derived columns add their own data and may override
 * the caption.
 */
using System.Collections.Generic;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor
{
    /// <summary>
    /// Base of the portfolio monitor's columns: a caption, whether it is enabled, its visual
    /// parameters and the kinds of column it is.
    /// </summary>
    public abstract class PortfolioMonitorColumnBase : IPortfolioMonitorColumn
    {
        #region Fields

        private readonly string _caption;
        /// <summary>
        /// ColumnTypeFilter defines no equality of its own, so Match compares instances by
        /// reference, such as the static TradingColumnFilter.
        /// </summary>
        private readonly HashSet<ColumnTypeFilter> _types;

        #endregion

        #region Constructors

        protected PortfolioMonitorColumnBase(string caption, bool isEnabled, PortfolioMonitorColumnContext context, params ColumnTypeFilter[] types)
        {
            _caption = caption;
            IsEnabled = isEnabled;
            Context = context;
            // Duplicate kinds collapse into one entry; with no kinds the set is empty and Match is
            // false for every filter.
            _types = new HashSet<ColumnTypeFilter>(types);
        }

        #endregion

        #region Properties

        public bool IsEnabled { get; }

        #endregion

        #region IPortfolioMonitorColumn Members

        public PortfolioMonitorColumnContext Context { get; }

        /// <summary>
        /// The full flag is ignored, so the full and short captions are the same unless a derived
        /// column overrides this.
        /// </summary>
        public virtual string GetCaption(bool full)
        {
            return _caption;
        }

        public bool Match(ColumnTypeFilter filter)
        {
            return _types.Contains(filter);
        }

        #endregion
    }
}
