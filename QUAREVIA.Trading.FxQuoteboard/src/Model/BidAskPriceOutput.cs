using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Framework.Domain.DataContract.Observers;
using QUAREVIA.Framework.Service.CdpClientContract.Scale;
using QUAREVIA.Framework.Service.PriceFormattingContract;
using QUAREVIA.Framework.Service.PriceFormatting;
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Market.Service.TradingComponentsContract.MarketDataProvider;
using QUAREVIA.Trading.FxQuoteboard.ModelContract;

using IPriceFormatter = QUAREVIA.Framework.Service.PriceFormattingContract.IPriceFormatter;
using PriceFormatter = QUAREVIA.Framework.Service.PriceFormatting.PriceFormatter;

namespace QUAREVIA.Trading.FxQuoteboard.Model
{
	/// <summary>
	/// <see cref="IFxQuoteboardOutput{T}"/> implementation providing only price value for <see cref="IQuoteboardBidAskPriceOutput"/>.
	/// </summary>
	internal sealed class BidAskPriceOutput : IFxQuoteboardOutput<PriceData>, IReleasable
	{
		/// <summary>
		/// One formatter instance is shared by every output. It is created once in the static
		/// constructor.
		/// </summary>
		private static readonly IPriceFormatter _priceFormatter;

		private readonly IScaleProvider _scaleProvider;
		private readonly string _fullSymbol;
		private readonly PriceType _priceType;
		
		private readonly PriceOutput _priceOutput;

		/// <summary>
		/// Contains data stream for current scale data.
		/// </summary>
		private IObserver<ScaleData> _scaleDataObserver;

		
		/// <summary>
		/// Contains last market data.
		/// </summary>
		private MarketData _lastMarketData;

		/// <summary>
		/// Contains last scale data.
		/// </summary>
		private ScaleData _lastScaleData;

		/// <summary>
		/// Contains last value.
		/// </summary>
		private PriceData _last;

		/// <summary>
		/// Private so that instances come only from Create, which subscribes before returning;
		/// otherwise _scaleDataObserver would be null.
		/// </summary>
		private BidAskPriceOutput(PriceOutput priceOutput, IScaleProvider scaleProvider, string fullSymbol, PriceType priceType)
		{
			_priceOutput = priceOutput;
			_scaleProvider = scaleProvider;
			_fullSymbol = fullSymbol;
			_priceType = priceType;
			_lastMarketData = MarketData.Empty;
			// Null means no scale has been seen yet, so the first scale always counts as changed
			// in the formatting methods.
			_lastScaleData = null;
			_last = PriceData.Empty;
		}

		/// <summary>
		/// Initializes the <see cref="BidAskPriceOutput"/> class.
		/// </summary>
		static BidAskPriceOutput()
		{
			_priceFormatter = new PriceFormatter();
		}

		/// <summary>
		/// Creates a new instance of the <see cref="BidAskPriceOutput"/> class.
		/// </summary>
		/// <param name="priceOutput">Price output.</param>
		/// <param name="scaleProvider">Scale provider.</param>
		/// <param name="fullSymbol">Full symbol.</param>
		/// <param name="priceType">Price type: Buy or Sell.</param>
		public static BidAskPriceOutput Create(PriceOutput priceOutput, IScaleProvider scaleProvider, string fullSymbol, PriceType priceType)
		{
			BidAskPriceOutput bidAskPriceOutput = new BidAskPriceOutput(priceOutput, scaleProvider, fullSymbol, priceType);
			// Must run before the instance escapes, because State and GetValue dereference
			// _scaleDataObserver without a null check.
			bidAskPriceOutput.subscribe();

			return bidAskPriceOutput;
		}

		/// <summary>
		/// Gets a value containing all output data.
		/// </summary>
		public PriceData GetValue()
		{
			// Empty is returned until both scale and price are Received. A null scale observer,
			// after Release, would throw here.
			if (State != ValueRequestState.Received)
			{
				return PriceData.Empty;
			}

			// The helpers below compare against _lastMarketData and _lastScaleData, so these
			// fields must be updated only after every helper has run, never before.
			MarketData marketData = _priceOutput.GetMarketData();
			double? price = getPrice();
			double? marketPrice = getMarketPrice();
			double? lastTrade = marketData.GetLastTradeOrSettlement();
			var formattedPrice = getFormattedPrice(price);
			var formattedVolume = getFormattedVolume(price);
			var isPriceCustom = _priceOutput.IsPriceCustom;
			var isBidOrAskAvailable = marketData.IsBidOrAskAvailable;

			// These snapshots become the baseline for the next call's change checks in getPrice,
			// getFormattedPrice and getFormattedVolume.
			_lastMarketData = marketData;
			_lastScaleData = _scaleDataObserver.GetLast();

			// If nothing changed, the same instance is returned, so callers can detect "no update"
			// by reference.
			if (price == _last.Price
				&& marketPrice == _last.MarketPrice
				&& lastTrade == _last.LastTradePrice
				&& formattedPrice == _last.FormattedPrice
				&& formattedVolume == _last.FormattedVolume
				&& isPriceCustom == _last.IsPriceCustom
				&& isBidOrAskAvailable == _last.IsBidOrAskAvailable)
			{
				return _last;
			}

			_last = new PriceData(price, marketPrice, lastTrade, formattedPrice, formattedVolume, isPriceCustom, isBidOrAskAvailable);
			return _last;
		}

		/// <summary>
		/// Gets current state of the data.
		/// </summary>
		/// <remarks>
		/// This property returns slightly different state than every providers by themselves:
		/// - NotSubscribed: every provider in this state or just one provider;
		/// - Requesting: at least one provider in the Requesting state;
		/// - Received: all providers in the Received state;
		/// - Error: at least one provider in Error state.
		/// </remarks>
		public ValueRequestState State
		{
			get
			{
				// Scale decides NotSubscribed. Error outranks Requesting, and Received needs both
				// sources to be Received.
				ValueRequestState scaleState = _scaleDataObserver.GetState().Status.Convert();

				// Scale is the base for this output.
				if (scaleState == ValueRequestState.NotSubscribed)
				{
					return ValueRequestState.NotSubscribed;
				}

				if (scaleState == ValueRequestState.Error || _priceOutput.State == ValueRequestState.Error)
				{
					return ValueRequestState.Error;
				}

				if (scaleState == ValueRequestState.Requesting || _priceOutput.State == ValueRequestState.Requesting)
				{
					return ValueRequestState.Requesting;
				}

				return ValueRequestState.Received;
			}
		}

		/// <summary>
		/// Releases resources.
		/// </summary>
		public void Release()
		{
			// Resetting _last keeps a later GetValue from reusing cached formatted text from
			// before Release.
			_last = PriceData.Empty;

			unsubscribe();
		}

		/// <summary>
		/// Subscribe to all required providers.
		/// </summary>
		private void subscribe()
		{
			_scaleDataObserver = _scaleProvider.Subscribe(_fullSymbol);
		}

		/// <summary>
		/// Unsubscribes from all providers.
		/// </summary>
		private void unsubscribe()
		{
			// Guarded so that Release can be called more than once.
			if (_scaleDataObserver != null)
			{
				_scaleDataObserver.Release();
				_scaleDataObserver = null;
				_lastScaleData = null;
			}
		}

		/// <summary>
		/// Gets Bid or Ask price according to <see cref="_priceType"/>.
		/// </summary>
		/// <returns>Bid or Ask price.</returns>
		private double? getPrice()
		{
			// A custom price bypasses market data and the cache completely.
			if (_priceOutput.IsPriceCustom)
			{
				return _priceOutput.GetCustomPrice();
			}

			MarketData marketData = _priceOutput.GetMarketData();
			bool isMarketDataChanged = !_lastMarketData.Equals(marketData);

			// reuse last price if market data did not change and last price was not custom
			if (! isMarketDataChanged && ! _last.IsPriceCustom)
			{
				return _last.Price;
			}

			double? resultPrice = marketData.GetBestPrice(_priceType); 

			// A last trade or settlement is used only when the book has no bid or ask at all; a
			// one-sided book still returns null for the missing side.
			if (resultPrice == null && !marketData.IsBidOrAskAvailable)
			{
				return marketData.GetLastTradeOrSettlement();
			}
			
			return resultPrice;
		}

		/// <summary>
		/// Gets Market price according to <see cref="_priceType"/>.
		/// </summary>
		/// <returns>Bid or Ask price.</returns>
		private double? getMarketPrice()
		{
			MarketData marketData = _priceOutput.GetMarketData();
			// For a custom price, this gives the real market side of the same type, so the user's
			// price can be compared to it; it falls back to the generic market price.
			if (! _priceOutput.IsPriceCustom)
			{
				return marketData.GetMarketPrice();
			}

			if (_priceType == PriceType.Bid && marketData.BidPrice.HasValue)
			{
				return marketData.BidPrice;
			}
			if (_priceType == PriceType.Ask && marketData.AskPrice.HasValue)
			{
				return marketData.AskPrice;
			}

			return marketData.GetMarketPrice();
		}

		/// <summary>
		/// Gets formatted price value if scale is available.
		/// </summary>
		/// <param name="price">Price.</param>
		/// <returns>Formatted price value if scale is available; otherwise, <see cref="string.Empty"/>.</returns>
		private string getFormattedPrice(double? price)
		{
			ScaleData scaleData = _scaleDataObserver.GetLast();

			// No scale means the price cannot be formatted, so the cell stays blank until scale
			// arrives.
			if (scaleData == null)
			{
				return string.Empty;
			}

			// Formatting is redone only when the price or the scale changed, for example from
			// 1.2345 to 1.2346; otherwise the cached string is reused.
			if (price != _last.Price || ! scaleData.Equals(_lastScaleData))
			{
				if (price.HasValue)
				{
					return _priceFormatter.Format(price.Value, scaleData.Scale, scaleData.PriceDisplaySpecification, scaleData.ExpressionInfoClass);
				}
				return string.Empty;
			}
			return _last.FormattedPrice;
		}

		/// <summary>
		/// Gets Bid or Ask volume formatted value if scale is available.
		/// </summary>
		/// <param name="price">Price.</param>
		/// <returns>Formatted price value if scale is available; otherwise, <see cref="string.Empty"/>.</returns>
		private string getFormattedVolume(double? price)
		{
			// Volumes are hidden for custom prices, and when there is no price to attach them to.
			if (_priceOutput.IsPriceCustom)
			{
				return string.Empty;
			}

			if (! price.HasValue)
			{
				return string.Empty;
			}

			var marketData = _priceOutput.GetMarketData();
            // Also blank when the price came from the last-trade fallback, because the book is
            // empty.
            if (!marketData.IsBidOrAskAvailable)
            {
                return string.Empty; //nothing to show as the bid & Ask empty
            }

			decimal? volume = marketData.GetBestPriceVolume(_priceType);

			ScaleData scaleData = _scaleDataObserver.GetLast();

			if (volume == null || scaleData == null)
			{
				return string.Empty;
			}

			// The new volume is compared with the best volume in the previous snapshot; a blank
			// stored text (custom price, or no price before) is formatted again.
			if (volume != _lastMarketData.GetBestPriceVolume(_priceType) || !scaleData.Equals(_lastScaleData) || string.IsNullOrEmpty(_last.FormattedVolume))
			{
				FormatInfoParams formatInfoParams = FormatInfoParams.Create(scaleData.ExpressionInfoClass, (int)scaleData.Scale, scaleData.ExtraResolution,
																			scaleData.ExtraResolutionForHighPrecision,
																			scaleData.PriceDisplaySpecification);
				return _priceFormatter.FormatVolume(volume.Value, formatInfoParams);
			}

			return _last.FormattedVolume;
		}
	}
}
