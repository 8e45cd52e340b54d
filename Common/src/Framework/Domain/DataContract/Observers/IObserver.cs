namespace QUAREVIA.Framework.Domain.DataContract.Observers
{
    /// <summary>
    /// Observes a value that a subscription delivers: the last value and the subscription's state.
    /// </summary>
    public interface IObserver<T> : IReleasable
    {
        T GetLast();

        ObserverState GetState();
    }
}
