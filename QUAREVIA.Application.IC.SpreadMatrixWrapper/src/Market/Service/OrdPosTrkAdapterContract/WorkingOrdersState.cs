namespace QUAREVIA.Market.Service.OrdPosTrkAdapterContract
{
    /// <summary>
    /// Whether a price level has working orders, and of which kind.
    /// </summary>
    public enum WorkingOrdersState
    {
        None,
        Open,
        Trigger
    }
}
