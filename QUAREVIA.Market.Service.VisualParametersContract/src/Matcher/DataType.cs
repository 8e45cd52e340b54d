namespace QUAREVIA.Market.Service.VisualParametersContract.Matcher
{
    /// <summary>
    /// The kind of value a condition is matched against.
    /// </summary>
    public enum DataType
    {
        NoData,
        Alphanumeric,
        Boolean,
        Numeric
    }
}
