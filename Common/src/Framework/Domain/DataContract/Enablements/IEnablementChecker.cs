/*
 * Declares one subscription per client feature; each returns a bool observer whose last value says
 * whether the feature is enabled and whose state says whether that value has been received.
 */
using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace QUAREVIA.Framework.Domain.DataContract.Enablements
{
    /// <summary>
    /// Observes whether the client's features are enabled.
    /// </summary>
    public interface IEnablementChecker
    {
        IObserver<bool> SubscribeForChartEnablement();

        IObserver<bool> SubscribeForDisplayCSpecButtonEnablement();

        IObserver<bool> SubscribeForTabularTimeAndSalesEnablement();

        IObserver<bool> SubscribeForEquityTimeAndSalesEnablement();

        IObserver<bool> SubscribeForSpreadMatrixEnablement();

        IObserver<bool> SubscribeForShowOnlyEnabledEnablement();
    }
}
