namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor
{
    /// <summary>
    /// A kind of column; a column matches the kinds it was made with.
    /// </summary>
    public sealed class ColumnTypeFilter
    {
        /// <summary>
        /// Columns whose cells place or show orders.
        /// </summary>
        public static readonly ColumnTypeFilter TradingColumnFilter = new ColumnTypeFilter("Trading");

        private ColumnTypeFilter(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
