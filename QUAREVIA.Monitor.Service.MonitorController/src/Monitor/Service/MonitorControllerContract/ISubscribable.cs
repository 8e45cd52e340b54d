namespace QUAREVIA.Monitor.Service.MonitorControllerContract
{
    /// <summary>
    /// Something that subscribes to its data and lets go of it.
    /// </summary>
    public interface ISubscribable
    {
        void Subscribe();

        void Unsubscribe();
    }
}
