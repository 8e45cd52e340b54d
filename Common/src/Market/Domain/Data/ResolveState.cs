namespace QUAREVIA.Market.Domain.Data
{
    /// <summary>
    /// Where the resolution of a symbol stands.
    /// </summary>
    public enum ResolveState
    {
        Resolved,
        Resolving,
        Failed,
        Refreshing,
        Pending
    }
}
