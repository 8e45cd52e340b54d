namespace QUAREVIA.Market.UI.Widget.SpreadMatrix.Nugget
{
    /// <summary>
    /// The kinds of order buttons, each with its own face colour.
    /// </summary>
    public enum ButtonFaceColorScheme
    {
        Bid,
        Offer,
        BidLimit,
        OfferLimit,
        BidMarket,
        OfferMarket
    }
}
