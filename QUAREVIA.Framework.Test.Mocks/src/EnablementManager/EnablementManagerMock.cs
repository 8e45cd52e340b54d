/*
 * Enablement manager test double in which only a few subscriptions are usable. The
 * chart-in-calendar subscription and every IEnablementChecker subscription return a new
 * ConstantObserver<bool> built with true. Every other member throws NotImplementedException,
 * including the plain GetAnalyticsInMonitorEnablement query. The class holds no fields, so each
 * call is independent and nothing is shared between subscriptions. Code under test that asks for
 * any other enablement fails on its first call, so tests that reach alert, trading or
 * order-related paths need a different implementation.
 */
using System;
using QUAREVIA.Framework.Service.EnablementsContract;
using QUAREVIA.Framework.Domain.DataContract.Enablements;
using QUAREVIA.Framework.Domain.DataContract.Observers;
using QUAREVIA.Framework.Domain.Data.Observers;
using System.Diagnostics.CodeAnalysis;

namespace QUAREVIA.Framework.Test.Mocks.EnablementManager
{
    [ExcludeFromCodeCoverage]
    public class EnablementManagerMock : IEnablementManager
    {
        #region IEnablementsManager Members

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForPriceAlertEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForStudyAlertEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForConditionAlertEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForAnalyticsInMonitorEnablement()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This is the only member that returns a value directly rather than an observer. It throws
        /// as well, so it offers no way to read the analytics-in-monitor state.
        /// </summary>
        public bool GetAnalyticsInMonitorEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForLabelInMonitorEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForChartInCalendarEnablement()
        {
            // This is the only member of the IEnablementsManager region that does not throw. A new
            // observer is created on every call, so two subscribers never get the same instance.
            return new ConstantObserver<bool>(true);
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForTradingInMonitorEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForOrderPlacementFromNonSstSpreadsheetEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForOrderModificationFromNonSstSpreadsheetEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForOrderCancellationFromNonSstSpreadsheetEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForOrderPlaceInQueueEnablement()
        {
            throw new NotImplementedException();
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForDetailedDomViewEnablement()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the others, this observes a DateTime rather than a bool. It throws too, so a test
        /// cannot receive client enablement updates through this mock.
        /// </summary>
        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<System.DateTime> SubscribeForClientEnablementsUpdate()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IEnablementChecker Members

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForChartEnablement()
        {
            // Each of the six IEnablementChecker subscriptions returns a separate new observer
            // built with true. Code gated by these checks therefore sees them as enabled, while
            // code gated by the IEnablementsManager checks hits exceptions.
            return new ConstantObserver<bool>(true);
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForDisplayCSpecButtonEnablement()
        {
            return new ConstantObserver<bool>(true);
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForTabularTimeAndSalesEnablement()
        {
            return new ConstantObserver<bool>(true);
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForEquityTimeAndSalesEnablement()
        {
            return new ConstantObserver<bool>(true);
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForSpreadMatrixEnablement()
        {
            return new ConstantObserver<bool>(true);
        }

        public QUAREVIA.Framework.Domain.DataContract.Observers.IObserver<bool> SubscribeForShowOnlyEnabledEnablement()
        {
            // Like the other checker members, this one takes no input and returns the same kind of
            // observer on every call. Changing what a test sees here means changing the value
            // passed to ConstantObserver.
            return new ConstantObserver<bool>(true);
        }

        #endregion
    }
}
