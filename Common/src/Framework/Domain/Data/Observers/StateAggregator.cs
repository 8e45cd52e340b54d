using System;
using System.Collections.Generic;
using System.Linq;
using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace QUAREVIA.Framework.Domain.Data.Observers
{
    /// <summary>
    /// Combines the states of several observers into one.
    /// </summary>
    public sealed class StateAggregator
    {
        private readonly Func<IList<ObserverState>, ObserverState> _aggregate;

        private StateAggregator(Func<IList<ObserverState>, ObserverState> aggregate)
        {
            _aggregate = aggregate;
        }

        public ObserverState Aggregate(IList<ObserverState> states)
        {
            return _aggregate(states);
        }

        /// <summary>
        /// Any Error gives Error, then any Requesting gives Requesting; all Received gives
        /// Received; anything else is NotSubscribed.
        /// </summary>
        public static StateAggregator CreateStrongAggregator()
        {
            return new StateAggregator(states =>
                states.FirstOrDefault(state => state.Status == ObserverStatus.Error)
                ?? states.FirstOrDefault(state => state.Status == ObserverStatus.Requesting)
                ?? new ObserverState(states.Count > 0 && states.All(state => state.Status == ObserverStatus.Received) ? ObserverStatus.Received : ObserverStatus.NotSubscribed));
        }
    }
}
