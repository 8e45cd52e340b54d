using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace QUAREVIA.Framework.Service.CdpClientContract.Scale
{
    /// <summary>
    /// Subscribes to a symbol's price scale; the last value is null until it is known.
    /// </summary>
    public interface IScaleProvider
    {
        IObserver<ScaleData> Subscribe(string symbol);
    }
}
