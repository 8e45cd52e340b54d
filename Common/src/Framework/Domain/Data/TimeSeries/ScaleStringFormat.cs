namespace QUAREVIA.Framework.Domain.Data.TimeSeries
{
    /// <summary>
    /// The text form of a value delivered as a string.
    /// </summary>
    public enum ScaleStringFormat
    {
        /// <summary>
        /// A percentage with its sign and two decimals, such as "+0.12%".
        /// </summary>
        PercentageSigned
    }
}
