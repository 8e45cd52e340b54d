namespace QUAREVIA.Framework.Service.PriceFormattingContract
{
    /// <summary>
    /// How prices are written out.
    /// </summary>
    public enum PriceDisplaySpecification
    {
        Decimal
    }
}
