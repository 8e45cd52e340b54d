namespace QUAREVIA.Market.UI.Widget.SpreadMatrix
{
    /// <summary>
    /// The price the spread matrix shows.
    /// </summary>
    public enum EPriceDisplay
    {
        Close,
        Settle,
        Market,
        PriorSettle
    }
}
