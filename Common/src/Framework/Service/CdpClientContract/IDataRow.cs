namespace QUAREVIA.Framework.Service.CdpClientContract
{
    /// <summary>
    /// One row of a data subscription, its columns in the order they were asked for.
    /// </summary>
    public interface IDataRow
    {
        /// <summary>
        /// Reads a numeric column: a bad index throws ArgumentOutOfRangeException, another type
        /// InvalidCastException, a cancelled cell InvalidOperationException.
        /// </summary>
        double? AsNullableDouble(int column);

        /// <summary>
        /// Reads a text column, with the same errors as <see cref="AsNullableDouble"/>.
        /// </summary>
        string AsString(int column);
    }
}
