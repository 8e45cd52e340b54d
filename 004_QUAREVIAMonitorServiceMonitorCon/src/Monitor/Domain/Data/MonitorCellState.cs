namespace QUAREVIA.Monitor.Domain.Data
{
    /// <summary>
    /// A cell's status, whether it has data, and whether data is being requested.
    /// </summary>
    public sealed class MonitorCellState
    {
        public MonitorCellState(MonitorCellStatus status, bool hasData, bool isCellDataInRequest)
        {
            Status = status;
            HasData = hasData;
            IsCellDataInRequest = isCellDataInRequest;
        }

        public MonitorCellStatus Status { get; }

        public bool HasData { get; }

        public bool IsCellDataInRequest { get; }
    }
}
