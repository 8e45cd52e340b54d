namespace QUAREVIA.Monitor.Domain.Data
{
    /// <summary>
    /// What a monitor cell shows about its data.
    /// </summary>
    public enum MonitorCellStatus
    {
        Correct,
        Incorrect,
        Disabled,
        NoData,
        Waiting,
        NoNewData,
        Timeout,
        Unavailable,
        InvalidSymbol,
        RefreshSymbol,
        ErrorOnResolve
    }
}
