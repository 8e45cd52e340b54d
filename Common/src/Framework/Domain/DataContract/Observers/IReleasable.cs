namespace QUAREVIA.Framework.Domain.DataContract.Observers
{
    /// <summary>
    /// Holds a subscription or resource until released; releasing twice is harmless.
    /// </summary>
    public interface IReleasable
    {
        void Release();
    }
}
