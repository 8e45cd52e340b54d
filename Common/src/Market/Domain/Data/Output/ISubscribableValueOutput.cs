namespace QUAREVIA.Market.Domain.Data.Output
{
    /// <summary>
    /// A value delivered by a subscription, such as a label of a symbol.
    /// </summary>
    public interface ISubscribableValueOutput<T>
    {
        ValueRequestState State { get; }

        /// <summary>
        /// Gets the last value, null while there is none.
        /// </summary>
        OutputData<T> Value { get; }

        void Subscribe();

        void Unsubscribe();
    }
}
