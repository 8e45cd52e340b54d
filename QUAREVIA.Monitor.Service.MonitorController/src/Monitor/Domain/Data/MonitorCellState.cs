namespace QUAREVIA.Monitor.Domain.Data
{
    /// <summary>
    /// A cell's status, whether it has data, and whether data is being requested.
    /// </summary>
    public sealed class MonitorCellState
    {
        #region Constructors

        public MonitorCellState(MonitorCellStatus status, bool hasData, bool isCellDataInRequest)
        {
            Status = status;
            HasData = hasData;
            IsCellDataInRequest = isCellDataInRequest;
        }

        #endregion

        #region Properties

        public MonitorCellStatus Status { get; }

        public bool HasData { get; }

        public bool IsCellDataInRequest { get; }

        #endregion
    }
}
