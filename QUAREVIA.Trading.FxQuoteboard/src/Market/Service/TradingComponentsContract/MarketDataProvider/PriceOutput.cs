using QUAREVIA.Framework.Domain.DataContract.Observers;
using QUAREVIA.Market.Domain.Data;

namespace QUAREVIA.Market.Service.TradingComponentsContract.MarketDataProvider
{
	/// <summary>
	/// A symbol's market data from its quote subscription, and a custom price the user may set in
	/// place of the market's.
	/// </summary>
	public class PriceOutput
	{
		private readonly IObserver<MarketData> _quotes;
		private double? _customPrice;

		/// <summary>
		/// Creates the output over the symbol's quote subscription.
		/// </summary>
		public PriceOutput(IObserver<MarketData> quotes)
		{
			_quotes = quotes;
		}

		/// <summary>
		/// Gets whether a custom price is set.
		/// </summary>
		public bool IsPriceCustom
		{
			get { return _customPrice.HasValue; }
		}

		/// <summary>
		/// Gets the state of the quote subscription.
		/// </summary>
		public ValueRequestState State
		{
			get { return _quotes.GetState().Status.Convert(); }
		}

		/// <summary>
		/// Gets the custom price; null when none is set.
		/// </summary>
		public double? GetCustomPrice()
		{
			return _customPrice;
		}

		/// <summary>
		/// Sets the custom price shown in place of the market's.
		/// </summary>
		public void SetCustomPrice(double price)
		{
			_customPrice = price;
		}

		/// <summary>
		/// Clears the custom price.
		/// </summary>
		public void ResetCustomPrice()
		{
			_customPrice = null;
		}

		/// <summary>
		/// Gets the last market data, <see cref="MarketData.Empty"/> before any arrived.
		/// </summary>
		public MarketData GetMarketData()
		{
			return _quotes.GetLast() ?? MarketData.Empty;
		}
	}
}
