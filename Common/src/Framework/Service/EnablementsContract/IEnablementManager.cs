/*
 * Declares how callers watch one client's feature enablements, building on IEnablementChecker.
 * Each Subscribe method returns an IObserver of one feature's flag, and
 * SubscribeForClientEnablementsUpdate returns one of the update time.
 */
using QUAREVIA.Framework.Domain.DataContract.Enablements;
using QUAREVIA.Framework.Domain.DataContract.Observers;

namespace QUAREVIA.Framework.Service.EnablementsContract
{
    /// <summary>
    /// Observes the enablements of alerts, monitor, spreadsheet order actions and views.
    /// </summary>
    public interface IEnablementManager : IEnablementChecker
    {
        IObserver<bool> SubscribeForPriceAlertEnablement();

        IObserver<bool> SubscribeForStudyAlertEnablement();

        IObserver<bool> SubscribeForConditionAlertEnablement();

        IObserver<bool> SubscribeForAnalyticsInMonitorEnablement();

        /// <summary>
        /// Reads the current flag directly. It is the only enablement here with a getter as well as
        /// a subscription.
        /// </summary>
        bool GetAnalyticsInMonitorEnablement();

        IObserver<bool> SubscribeForLabelInMonitorEnablement();

        IObserver<bool> SubscribeForChartInCalendarEnablement();

        IObserver<bool> SubscribeForTradingInMonitorEnablement();

        /// <summary>
        /// These three NonSst subscriptions split spreadsheet order actions into placement,
        /// modification and cancellation, each with its own flag.
        /// </summary>
        IObserver<bool> SubscribeForOrderPlacementFromNonSstSpreadsheetEnablement();

        IObserver<bool> SubscribeForOrderModificationFromNonSstSpreadsheetEnablement();

        IObserver<bool> SubscribeForOrderCancellationFromNonSstSpreadsheetEnablement();

        IObserver<bool> SubscribeForOrderPlaceInQueueEnablement();

        IObserver<bool> SubscribeForDetailedDomViewEnablement();

        /// <summary>
        /// Gives the time of each update of the client's enablements.
        /// </summary>
        IObserver<System.DateTime> SubscribeForClientEnablementsUpdate();
    }
}
