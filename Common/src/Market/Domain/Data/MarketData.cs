using QUAREVIA.Framework.Core.Utility;

namespace QUAREVIA.Market.Domain.Data
{
    /// <summary>
    /// A snapshot of a symbol's market: the best bid and ask with their volumes, the last trade
    /// and the settlement.
    /// </summary>
    public sealed class MarketData
    {
        public static readonly MarketData Empty = new MarketData(null, null, null, null, null, null);

        public MarketData(double? bidPrice, decimal? bidVolume, double? askPrice, decimal? askVolume, double? lastTradePrice, double? settlementPrice)
        {
            BidPrice = bidPrice;
            BidVolume = bidVolume;
            AskPrice = askPrice;
            AskVolume = askVolume;
            LastTradePrice = lastTradePrice;
            SettlementPrice = settlementPrice;
        }

        public double? BidPrice { get; }

        public decimal? BidVolume { get; }

        public double? AskPrice { get; }

        public decimal? AskVolume { get; }

        public double? LastTradePrice { get; }

        public double? SettlementPrice { get; }

        /// <summary>
        /// Gets whether the book has a bid or an ask.
        /// </summary>
        public bool IsBidOrAskAvailable
        {
            get { return BidPrice.HasValue || AskPrice.HasValue; }
        }

        public double? GetBestPrice(PriceType priceType)
        {
            return priceType == PriceType.Bid ? BidPrice : AskPrice;
        }

        public decimal? GetBestPriceVolume(PriceType priceType)
        {
            return priceType == PriceType.Bid ? BidVolume : AskVolume;
        }

        public double? GetLastTradeOrSettlement()
        {
            return LastTradePrice ?? SettlementPrice;
        }

        /// <summary>
        /// Gets the middle of the book, else its one side, else the last trade or settlement.
        /// </summary>
        public double? GetMarketPrice()
        {
            if (BidPrice.HasValue && AskPrice.HasValue)
            {
                return (BidPrice.Value + AskPrice.Value) / 2;
            }
            return BidPrice ?? AskPrice ?? GetLastTradeOrSettlement();
        }

        public override bool Equals(object obj)
        {
            return obj is MarketData other
                && BidPrice == other.BidPrice
                && BidVolume == other.BidVolume
                && AskPrice == other.AskPrice
                && AskVolume == other.AskVolume
                && LastTradePrice == other.LastTradePrice
                && SettlementPrice == other.SettlementPrice;
        }

        public override int GetHashCode()
        {
            return HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.SEED, BidPrice), BidVolume), AskPrice), AskVolume), LastTradePrice), SettlementPrice);
        }
    }
}
