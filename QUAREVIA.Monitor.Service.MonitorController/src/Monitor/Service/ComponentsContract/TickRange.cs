namespace QUAREVIA.Monitor.Service.ComponentsContract
{
    /// <summary>
    /// Whether the last tick made a new high or a new low.
    /// </summary>
    public enum TickRange
    {
        None,
        New_High,
        New_Low
    }
}
