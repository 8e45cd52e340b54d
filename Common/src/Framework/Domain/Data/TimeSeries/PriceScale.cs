namespace QUAREVIA.Framework.Domain.Data.TimeSeries
{
    /// <summary>
    /// How a value is scaled: a number of decimals, raw points, or text.
    /// </summary>
    public enum PriceScale
    {
        StringFormat = -2,
        Points = -1,
        Decimal0 = 0,
        Decimal1,
        Decimal2,
        Decimal3,
        Decimal4,
        Decimal5,
        Decimal6
    }
}
