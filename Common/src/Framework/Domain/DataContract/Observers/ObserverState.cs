namespace QUAREVIA.Framework.Domain.DataContract.Observers
{
    /// <summary>
    /// The state of an observer.
    /// </summary>
    public sealed class ObserverState
    {
        public ObserverState(ObserverStatus status)
        {
            Status = status;
        }

        public ObserverStatus Status { get; }
    }
}
