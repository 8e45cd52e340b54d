/*
 * Builds the auxiliary quote values for one symbol: formatted net change, its direction and the
 * formatted bid-ask spread. Create constructs the instance and subscribes to a label stream,
 * mapped to AuxiliaryPriceData, and a scale stream, then combines both observer states through a
 * strong aggregator. GetValue returns Empty until State is Received. After that it compares the
 * latest label and scale values with cached ones and rebuilds the output only when either one
 * changed. Release releases the composite state and both observers and sets those fields to null,
 * and State and GetValue read them.
 */
using System.Collections.Generic;
using System.Globalization;

using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Domain.Data.TimeSeries;
using QUAREVIA.Framework.Domain.DataContract.Observers;
using QUAREVIA.Framework.Domain.Data.Observers;
using QUAREVIA.Framework.Service.CdpClientContract;
using QUAREVIA.Framework.Service.CdpClientContract.Label;
using QUAREVIA.Framework.Service.CdpClientContract.Scale;
using QUAREVIA.Framework.Service.PriceFormattingContract;
using QUAREVIA.Framework.Service.PriceFormatting;
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Trading.FxQuoteboard.Domain;
using QUAREVIA.Trading.FxQuoteboard.ModelContract;

using IPriceFormatter = QUAREVIA.Framework.Service.PriceFormattingContract.IPriceFormatter;
using PriceFormatter = QUAREVIA.Framework.Service.PriceFormatting.PriceFormatter;


namespace QUAREVIA.Trading.FxQuoteboard.Model
{
	/// <summary>
	/// An IFxQuoteboardOutput interface implementation for <see cref="AuxiliaryPriceData"/>.
	/// </summary>
	internal sealed class AuxiliaryPriceOutput : IFxQuoteboardOutput<ModelContract.AuxiliaryPriceData>, IReleasable
	{
		/// <summary>
		/// Label names requested from the label provider; one of the first two is chosen as the net
		/// change label according to the net change value type.
		/// </summary>
		private const string NET_CHANGE_LABEL = "netchange";
		private const string NET_CHANGE_PERCENT_LABEL = "percentnetlastquote";
		private const string ASK_LABEL = "Ask";
		private const string BID_LABEL = "Bid";

		/// <summary>
		/// Shared by all instances and created once in the static constructor.
		/// </summary>
		private static readonly AuxiliaryPriceDataMapper _dataMapper;
		private static readonly IPriceFormatter _priceFormatter;

		private readonly ILabelProvider _labelProvider;
		private readonly IScaleProvider _scaleProvider;

		private IObserver<AuxiliaryPriceData> _labelObserver;
		private IObserver<ScaleData> _scaleObserver;

		private CompositeObserverStateProvider _compositeStateProvider;

		private readonly string _symbol;

		/// <summary>
		/// Cached row and scale that GetValue compares against the newest values to detect a
		/// change.
		/// </summary>
		private AuxiliaryPriceData _lastPriceData;
		private ScaleData _lastScaleData;
		/// <summary>
		/// Contains last auxiliary data.
		/// </summary>
		private ModelContract.AuxiliaryPriceData _lastAuxiliaryPriceData;

		/// <summary>
		/// Chooses both which net change label is subscribed and how formatNetChange renders the
		/// value.
		/// </summary>
		private readonly ModelContract.NetChangeValueType _netChangeValueType;

		/// <summary>
		/// Initializes the <see cref="AuxiliaryPriceOutput"/> class.
		/// </summary>
		static AuxiliaryPriceOutput()
		{
			_dataMapper = new AuxiliaryPriceDataMapper();
			_priceFormatter = new PriceFormatter();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AuxiliaryPriceOutput"/> class with given parameters.
		/// </summary>
		/// <param name="scaleProvider">Scale provider.</param>
		/// <param name="labelProvider">Label provider.</param>
		/// <param name="symbol">Symbol.</param>
		private AuxiliaryPriceOutput(ILabelProvider labelProvider, IScaleProvider scaleProvider, string symbol, 
			ModelContract.NetChangeValueType netChangeValueType)
		{
			_labelProvider = labelProvider;
			_scaleProvider = scaleProvider;
			_symbol = symbol;
			// With Empty as the starting value, the first nonempty row seen by GetValue counts as
			// a change and builds the output.
			_lastPriceData = AuxiliaryPriceData.Empty;
			_lastAuxiliaryPriceData = ModelContract.AuxiliaryPriceData.Empty;
			_netChangeValueType = netChangeValueType;
		}

		/// <summary>
		/// Creates a new <see cref="AuxiliaryPriceOutput"/> instance.
		/// Creates all required data streams.
		/// </summary>
		public static AuxiliaryPriceOutput Create(ILabelProvider labelProvider, IScaleProvider scaleProvider, string symbol, 
			ModelContract.NetChangeValueType netChangeValueType)
		{
			AuxiliaryPriceOutput auxiliaryPriceOutput = new AuxiliaryPriceOutput(labelProvider, scaleProvider, symbol, netChangeValueType);
			// Subscribing here means every instance returned by Create already has both observers
			// and the composite state provider set.
			auxiliaryPriceOutput.subscribe();

			return auxiliaryPriceOutput;
		}

		/// <summary>
		/// Releases all required resources.
		/// </summary>
		public void Release()
		{
			// Each field is set to null after it is released, so calling Release a second time
			// does nothing.
			if (_compositeStateProvider != null)
			{
				_compositeStateProvider.Release();
				_compositeStateProvider = null;
			}

			if (_labelObserver != null)
			{
				_labelObserver.Release();
				_labelObserver = null;
			}

			if (_scaleObserver != null)
			{
				_scaleObserver.Release();
				_scaleObserver = null;
			}
		}

		/// <summary>
		/// Returns all auxiliary price data.
		/// </summary>
		public ModelContract.AuxiliaryPriceData GetValue()
		{
			// The cached values are not touched until both streams report Received.
			if (State != ValueRequestState.Received)
			{
				return ModelContract.AuxiliaryPriceData.Empty;
			}

			var isSomethingModified = false;

			// Both values are compared with the cache, so a change in either one rebuilds the
			// output.
			var scale = _scaleObserver.GetLast();
			if (! Equals(_lastScaleData, scale))
			{
				_lastScaleData = scale;
				isSomethingModified = true;
			}

            var currentPriceData = _labelObserver.GetLast();
			if (! Equals(_lastPriceData, currentPriceData))
			{
				_lastPriceData = currentPriceData;
				isSomethingModified = true;
			}

			if (isSomethingModified)
			{
				// The direction comes from the sign of net change as tested by
				// DoubleUtility.Compare against zero. For example, 0.0012 gives Up and -0.0012
				// gives Down, while zero or null leaves Flat.
				NetChangeType netChangeType = NetChangeType.Flat;

                if (_lastPriceData.NetChange != null)
                {
                    if (DoubleUtility.Compare(_lastPriceData.NetChange.Value, 0d) != 0)
                        netChangeType = DoubleUtility.Compare(_lastPriceData.NetChange.Value, 0d) > 0 ? NetChangeType.Up : NetChangeType.Down;
				}

				// The spread is ask minus bid, formatted with the symbol's scale. For example, ask
				// 1.1012 and bid 1.1010 give 0.0002 before formatting. The spread stays empty if
				// the scale or either price is missing.
				var formattedSpread = string.Empty;
                if (scale != null)
                {
                    if (_lastPriceData.Ask != null && _lastPriceData.Bid != null)
                    {
                        var spread = _lastPriceData.Ask.Value - _lastPriceData.Bid.Value;

                        formattedSpread = _priceFormatter.Format(spread, scale.Scale, scale.PriceDisplaySpecification,
                                                                 scale.ExpressionInfoClass);
                    }
				}

				var formattedNetChange = formatNetChange(_lastPriceData);

				// Replaces the cache, which later calls return unchanged until another change is
				// seen.
				_lastAuxiliaryPriceData = new ModelContract.AuxiliaryPriceData(formattedNetChange, netChangeType, formattedSpread);
			}

			return _lastAuxiliaryPriceData;
		}

		/// <summary>
		/// Gets current state of the data.
		/// </summary>
		/// <remarks>
		/// This property returns next dataset states:
		/// - NotSubscribed: all data providers in this state;
		/// - Requesting: at least one data provider is in Requesting state;
		/// - Received: all data providers are in Received state;
		/// - Error: at least one data provider is in Error state.
		/// </remarks>
		public ValueRequestState State
		{
			get
			{
				// The strong aggregator chosen in subscribe decides how the two observer statuses
				// combine into one.
				return _compositeStateProvider.GetState().Status.Convert();
			}
		}

		/// <summary>
		/// Subscribes to required streams.
		/// </summary>
		private void subscribe()
		{
			// Entries are added in the column order the mapper reads: net change in points, the
			// same label as a signed percentage string, then ask and bid.
			List<LabelSubscriptionData> labelSubscriptionList = new List<LabelSubscriptionData>(3);
			// AbsoluteValue selects the netchange label; any other value selects the percent
			// label.
			var netChangeLabel = _netChangeValueType == ModelContract.NetChangeValueType.AbsoluteValue ? NET_CHANGE_LABEL : NET_CHANGE_PERCENT_LABEL;
			labelSubscriptionList.Add(new LabelSubscriptionData(netChangeLabel, new ScaleMode(PriceScale.Points)));
			labelSubscriptionList.Add(new LabelSubscriptionData(netChangeLabel, new ScaleMode(PriceScale.StringFormat, ScaleStringFormat.PercentageSigned)));
			labelSubscriptionList.Add(new LabelSubscriptionData(ASK_LABEL, new ScaleMode(PriceScale.Points)));
			labelSubscriptionList.Add(new LabelSubscriptionData(BID_LABEL, new ScaleMode(PriceScale.Points)));

			// The shared mapper converts each streamed row into AuxiliaryPriceData.
			_labelObserver = _labelProvider.Subscribe(_symbol, labelSubscriptionList, _dataMapper,
				new LabelSubscriptionParameters
					{
						DataUpdateMode = DataUpdateMode.StreamUpdates,
						DataUpdateNotificationMode = DataUpdateNotificationMode.SessionInheritedMode,
						ErrorMode = ErrorMode.CanceledData
					});

			_scaleObserver = _scaleProvider.Subscribe(_symbol);

			var observerStateProviderList = new List<IObserverStateProvider>()
				{
					new ObserverStateProvider<AuxiliaryPriceData>(_labelObserver, "_labelObserver"),
					new ObserverStateProvider<ScaleData>(_scaleObserver, "_scaleObserver")
				};
			
			// Feeding both observers into one composite provider makes State reflect them
			// together.
			_compositeStateProvider = CompositeObserverStateProvider.Create(observerStateProviderList, StateAggregator.CreateStrongAggregator());
		}

		/// <summary>
		/// In absolute mode, the formatted text from the row is used, or an empty string when it is
		/// null. In any other mode, the numeric net change is written with two decimals in
		/// invariant culture, for example 0.4567 becomes "0.46", and a null value gives an empty
		/// string.
		/// </summary>
		private string formatNetChange(AuxiliaryPriceData auxiliaryPriceData)
		{
			if (_netChangeValueType == ModelContract.NetChangeValueType.AbsoluteValue)
				return auxiliaryPriceData.FormattedNetChange ?? string.Empty;

            if (_lastPriceData.NetChange == null)
                return string.Empty;

			return _lastPriceData.NetChange.Value.ToString("F2", CultureInfo.InvariantCulture);
		}
	}
}
