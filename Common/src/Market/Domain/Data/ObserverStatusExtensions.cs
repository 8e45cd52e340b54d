/*
 * Translates an ObserverStatus into a ValueRequestState as an extension method, so callers can
 * write status.Convert().
 */
using System;
using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace QUAREVIA.Market.Domain.Data
{
    /// <summary>
    /// Maps an observer's status to the state of the value it requests.
    /// </summary>
    public static class ObserverStatusExtensions
    {
        public static ValueRequestState Convert(this ObserverStatus status)
        {
            // Each listed status maps to the ValueRequestState member of the same name, so members
            // such as AwaitingFirstResponse or Successful never come from here.
            switch (status)
            {
                case ObserverStatus.NotSubscribed:
                    return ValueRequestState.NotSubscribed;
                case ObserverStatus.Requesting:
                    return ValueRequestState.Requesting;
                case ObserverStatus.Received:
                    return ValueRequestState.Received;
                case ObserverStatus.Error:
                    return ValueRequestState.Error;
                // Any status not listed, including an undefined integer cast to ObserverStatus,
                // throws ArgumentOutOfRangeException naming the status parameter.
                default:
                    throw new ArgumentOutOfRangeException(nameof(status));
            }
        }
    }
}
