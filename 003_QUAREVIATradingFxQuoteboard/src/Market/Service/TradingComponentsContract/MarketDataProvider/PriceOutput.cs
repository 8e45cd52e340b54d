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

		public PriceOutput(IObserver<MarketData> quotes)
		{
			_quotes = quotes;
		}

		public bool IsPriceCustom
		{
			get { return _customPrice.HasValue; }
		}

		public ValueRequestState State
		{
			get { return _quotes.GetState().Status.Convert(); }
		}

		public double? GetCustomPrice()
		{
			return _customPrice;
		}

		public void SetCustomPrice(double price)
		{
			_customPrice = price;
		}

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
