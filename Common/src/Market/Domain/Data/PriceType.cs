namespace QUAREVIA.Market.Domain.Data
{
    /// <summary>
    /// A side of the book.
    /// </summary>
    public enum PriceType
    {
        Bid,
        Ask
    }
}
