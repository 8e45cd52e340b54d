namespace QUAREVIA.Market.Domain.Data
{
    /// <summary>
    /// The side of an order.
    /// </summary>
    public enum OrderSide
    {
        Buy,
        Sell
    }
}
