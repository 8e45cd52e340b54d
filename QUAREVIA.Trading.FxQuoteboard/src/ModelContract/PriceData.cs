namespace QUAREVIA.Trading.FxQuoteboard.ModelContract
{
	/// <summary>
	/// What a bid or ask cell shows: the price, the market and last trade prices, the formatted
	/// price and volume.
	/// </summary>
	public sealed class PriceData
	{
		/// <summary>
		/// The data of a cell with nothing to show.
		/// </summary>
		public static readonly PriceData Empty = new PriceData(null, null, null, string.Empty, string.Empty, false, false);

		/// <summary>
		/// Creates the data of a bid or ask cell.
		/// </summary>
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

		/// <summary>
		/// Gets the price shown: the custom, best or last trade price.
		/// </summary>
		public double? Price { get; private set; }

		/// <summary>
		/// Gets the market's price.
		/// </summary>
		public double? MarketPrice { get; private set; }

		/// <summary>
		/// Gets the last trade price.
		/// </summary>
		public double? LastTradePrice { get; private set; }

		/// <summary>
		/// Gets the price as shown.
		/// </summary>
		public string FormattedPrice { get; private set; }

		/// <summary>
		/// Gets the volume as shown; empty when it is hidden.
		/// </summary>
		public string FormattedVolume { get; private set; }

		/// <summary>
		/// Gets whether the price is a custom one.
		/// </summary>
		public bool IsPriceCustom { get; private set; }

		/// <summary>
		/// Gets whether the book has a bid or an ask.
		/// </summary>
		public bool IsBidOrAskAvailable { get; private set; }
	}
}
