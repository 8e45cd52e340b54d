namespace QUAREVIA.Trading.FxQuoteboard.ModelContract
{
	/// <summary>
	/// What a bid or ask cell shows: the price, the market and last trade prices, the formatted
	/// price and volume.
	/// </summary>
	public sealed class PriceData
	{
		public static readonly PriceData Empty = new PriceData(null, null, null, string.Empty, string.Empty, false, false);

		public PriceData(double? price, double? marketPrice, double? lastTradePrice, string formattedPrice, string formattedVolume, bool isPriceCustom, bool isBidOrAskAvailable)
		{
			Price = price;
			MarketPrice = marketPrice;
			LastTradePrice = lastTradePrice;
			FormattedPrice = formattedPrice;
			FormattedVolume = formattedVolume;
			IsPriceCustom = isPriceCustom;
			IsBidOrAskAvailable = isBidOrAskAvailable;
		}

		public double? Price { get; private set; }

		public double? MarketPrice { get; private set; }

		public double? LastTradePrice { get; private set; }

		public string FormattedPrice { get; private set; }

		public string FormattedVolume { get; private set; }

		public bool IsPriceCustom { get; private set; }

		public bool IsBidOrAskAvailable { get; private set; }
	}
}
