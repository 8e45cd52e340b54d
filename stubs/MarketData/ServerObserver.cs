// Stand-in for the market-data server's subscriptions (the server can't be had here): an observer
// that reads the server's published data when asked.
using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace MarketDataStandIn
{
    /// <summary>
    /// Requesting until the server has the data, then Received; Error for a symbol the server does
    /// not know; NotSubscribed after Release, when updates stop.
    /// </summary>
    public sealed class ServerObserver<T> : IObserver<T>
    {
        public delegate bool Reader(out T value);

        private readonly MarketDataServer _server;
        private readonly string _symbol;
        private readonly Reader _read;
        private T _last;
        private bool _isReleased;

        public ServerObserver(MarketDataServer server, string symbol, Reader read, T empty)
        {
            _server = server;
            _symbol = symbol;
            _read = read;
            _last = empty;
            _server.Subscriptions.Add(this);
        }

        public T GetLast()
        {
            T value;
            if (!_isReleased && _read(out value))
            {
                _last = value;
            }
            return _last;
        }

        public ObserverState GetState()
        {
            T value;
            if (_isReleased)
            {
                return new ObserverState(ObserverStatus.NotSubscribed);
            }
            if (!_server.IsKnown(_symbol))
            {
                return new ObserverState(ObserverStatus.Error);
            }
            return new ObserverState(_read(out value) ? ObserverStatus.Received : ObserverStatus.Requesting);
        }

        public void Release()
        {
            _isReleased = true;
            _server.Subscriptions.Remove(this);
        }
    }
}
