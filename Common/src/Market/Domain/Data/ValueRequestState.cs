namespace QUAREVIA.Market.Domain.Data
{
    /// <summary>
    /// Where the request for a value stands.
    /// </summary>
    public enum ValueRequestState
    {
        NotInitiated = 0,
        NotSubscribed,
        Requesting,
        AwaitingFirstResponse,
        Received,
        Successful,
        Error,
        ResponseTimeout,
        ServiceUnavailable,
        InitialRequestFailure
    }
}
