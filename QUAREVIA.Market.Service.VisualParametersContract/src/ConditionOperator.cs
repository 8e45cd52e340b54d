namespace QUAREVIA.Market.Service.VisualParametersContract
{
    /// <summary>
    /// The comparison a condition applies; stored as one byte in the condition's archive.
    /// </summary>
    public enum ConditionOperator : byte
    {
        GreaterThan,
        LessThan,
        EqualsTo,
        NotEqualsTo,
        Contains,
        NotContains,
        Between,
        NotBetween,
        IsTrue,
        IsFalse,
        HasValue,
        HasNoValue
    }
}
