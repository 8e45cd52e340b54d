/*
 * Combines several state providers into one. Create copies the providers into a list. GetState
 * collects each provider's state in list order and lets the aggregator combine them. Release
 * releases every provider and drops the list.
 */
using System.Collections.Generic;
using System.Linq;
using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace QUAREVIA.Framework.Domain.Data.Observers
{
    /// <summary>
    /// Gives the aggregate state of several state providers.
    /// </summary>
    public sealed class CompositeObserverStateProvider : IObserverStateProvider
    {
        private List<IObserverStateProvider> _providers;
        private readonly StateAggregator _aggregator;

        private CompositeObserverStateProvider(List<IObserverStateProvider> providers, StateAggregator aggregator)
        {
            _providers = providers;
            _aggregator = aggregator;
        }

        public static CompositeObserverStateProvider Create(IEnumerable<IObserverStateProvider> providers, StateAggregator aggregator)
        {
            // ToList copies the sequence once, so the caller's collection is enumerated here and
            // not on every GetState call.
            return new CompositeObserverStateProvider(providers.ToList(), aggregator);
        }

        public ObserverState GetState()
        {
            // After Release the list is null, so an empty list is aggregated, and the strong
            // aggregator gives NotSubscribed for it.
            return _aggregator.Aggregate((_providers ?? new List<IObserverStateProvider>()).Select(provider => provider.GetState()).ToList());
        }

        /// <summary>
        /// Releases the state providers; releasing again does nothing.
        /// </summary>
        public void Release()
        {
            if (_providers != null)
            {
                _providers.ForEach(provider => provider.Release());
                _providers = null;
            }
        }
    }
}
