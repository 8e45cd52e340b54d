using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace QUAREVIA.Framework.Domain.Data.Observers
{
    /// <summary>
    /// Gives the state of one observer; releasing it lets go of the observer without releasing
    /// it, which stays its owner's to release.
    /// </summary>
    public sealed class ObserverStateProvider<T> : IObserverStateProvider
    {
        private IObserver<T> _observer;

        /// <param name="observer">The observer whose state is given.</param>
        /// <param name="name">The observer's name, for diagnostics.</param>
        public ObserverStateProvider(IObserver<T> observer, string name)
        {
            _observer = observer;
            Name = name;
        }

        public string Name { get; }

        public ObserverState GetState()
        {
            return _observer == null ? new ObserverState(ObserverStatus.NotSubscribed) : _observer.GetState();
        }

        public void Release()
        {
            _observer = null;
        }
    }
}
