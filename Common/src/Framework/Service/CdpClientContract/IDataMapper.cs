namespace QUAREVIA.Framework.Service.CdpClientContract
{
    /// <summary>
    /// Turns the rows of a subscription into values.
    /// </summary>
    public interface IDataMapper<T>
    {
        /// <summary>
        /// Gets the value before any row arrived.
        /// </summary>
        T Empty { get; }

        T Create(IDataRow dataRow);
    }
}
