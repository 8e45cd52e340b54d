namespace QUAREVIA.Framework.Domain.DataContract.Observers
{
    /// <summary>
    /// The state of an observer: its status and, for an error, what went wrong.
    /// </summary>
    public sealed class ObserverState
    {
        public ObserverState(ObserverStatus status, string message = null)
        {
            Status = status;
            Message = message;
        }

        public ObserverStatus Status { get; }

        public string Message { get; }
    }
}
