namespace QUAREVIA.Framework.Domain.DataContract.Observers
{
    /// <summary>
    /// Where an observed subscription stands.
    /// </summary>
    public enum ObserverStatus
    {
        NotSubscribed,
        Requesting,
        Received,
        Error
    }
}
