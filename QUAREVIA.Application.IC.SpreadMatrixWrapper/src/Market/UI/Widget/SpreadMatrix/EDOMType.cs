namespace QUAREVIA.Market.UI.Widget.SpreadMatrix
{
    /// <summary>
    /// The layouts of the depth of market.
    /// </summary>
    public enum EDOMType
    {
        OneColumnBid,
        OneColumnOffer,
        TwoColumns
    }
}
