using System.Collections.Generic;
using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace QUAREVIA.Framework.Service.CdpClientContract.Label
{
    /// <summary>
    /// Subscribes to a symbol's label values.
    /// </summary>
    public interface ILabelProvider
    {
        /// <summary>
        /// Each row holds the labels' values in the list's order, turned into a value by the
        /// mapper.
        /// </summary>
        IObserver<T> Subscribe<T>(string symbol, IList<LabelSubscriptionData> labels, IDataMapper<T> mapper, LabelSubscriptionParameters parameters);
    }
}
