namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor
{
    /// <summary>
    /// A kind of column; a column matches the kinds it was made with.
    /// </summary>
    public sealed class ColumnTypeFilter
    {
        #region Fields

        /// <summary>
        /// Columns whose cells place or show orders.
        /// </summary>
        public static readonly ColumnTypeFilter TradingColumnFilter = new ColumnTypeFilter();

        #endregion

        #region Constructors

        private ColumnTypeFilter()
        {
        }

        #endregion
    }
}
