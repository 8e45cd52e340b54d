// Stand-in for the label data feed behind the monitor's label cells (the feed can't be had here):
// the caller publishes the value and the request state.
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Market.Domain.Data.Output;

namespace MarketDataStandIn
{
    /// <summary>
    /// A subscribed value that the caller publishes; subscribing or unsubscribing twice is
    /// harmless.
    /// </summary>
    public sealed class ValueOutput<T> : ISubscribableValueOutput<T>
    {
        public ValueRequestState State { get; set; }

        public OutputData<T> Value { get; private set; }

        public bool IsSubscribed { get; private set; }

        public void Publish(T value, string formattedValue)
        {
            Value = new OutputData<T>(value, formattedValue);
        }

        public void Subscribe()
        {
            IsSubscribed = true;
        }

        public void Unsubscribe()
        {
            IsSubscribed = false;
        }
    }
}
