using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Monitor.Service.ComponentsContract;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.Utils
{
    /// <summary>
    /// Hints for showing a row's prices.
    /// </summary>
    public static class PriceDisplayHintProvider
    {
        /// <summary>
        /// Whether the market is fast, at a new high or low, and the direction of its net change.
        /// </summary>
        public struct PriceDisplayHint
        {
            #region Constructors

            public PriceDisplayHint(bool isFastMarket, TickRange tickRange, NetChangeType netChangeType)
            {
                IsFastMarket = isFastMarket;
                TickRange = tickRange;
                NetChangeType = netChangeType;
            }

            #endregion

            #region Properties

            public bool IsFastMarket { get; }

            public TickRange TickRange { get; }

            public NetChangeType NetChangeType { get; }

            #endregion
        }
    }
}
