namespace QUAREVIA.Framework.Service.PriceFormattingContract
{
    /// <summary>
    /// What kind of value an expression gives.
    /// </summary>
    public enum ExpressionInfoClass
    {
        Price
    }
}
