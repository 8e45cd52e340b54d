namespace QUAREVIA.Framework.Domain.DataContract.Observers
{
    /// <summary>
    /// Gives the state of one or more observers.
    /// </summary>
    public interface IObserverStateProvider : IReleasable
    {
        ObserverState GetState();
    }
}
