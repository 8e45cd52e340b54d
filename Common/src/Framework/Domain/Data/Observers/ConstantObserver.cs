using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace QUAREVIA.Framework.Domain.Data.Observers
{
    /// <summary>
    /// An observer of a value that never changes: always received, nothing to release.
    /// </summary>
    public sealed class ConstantObserver<T> : IObserver<T>
    {
        private readonly T _value;

        public ConstantObserver(T value)
        {
            _value = value;
        }

        public T GetLast()
        {
            return _value;
        }

        public ObserverState GetState()
        {
            return new ObserverState(ObserverStatus.Received);
        }

        public void Release()
        {
        }
    }
}
