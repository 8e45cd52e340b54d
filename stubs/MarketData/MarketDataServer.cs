// Stand-in for the market-data server (it can't be had here): the caller publishes a symbol's
// label values, price scale and quotes, and subscribers read them through the client contracts.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QUAREVIA.Framework.Domain.Data.TimeSeries;
using QUAREVIA.Framework.Domain.DataContract.Observers;
using QUAREVIA.Framework.Service.CdpClientContract;
using QUAREVIA.Framework.Service.CdpClientContract.Label;
using QUAREVIA.Framework.Service.CdpClientContract.Scale;
using QUAREVIA.Market.Domain.Data;

namespace MarketDataStandIn
{
    /// <summary>
    /// Serves label, scale and quote subscriptions from what the caller published; a symbol is
    /// known once anything was published for it.
    /// </summary>
    public sealed class MarketDataServer : ILabelProvider, IScaleProvider
    {
        private readonly Dictionary<string, Dictionary<string, double?>> _labels = new Dictionary<string, Dictionary<string, double?>>();
        private readonly Dictionary<string, ScaleData> _scales = new Dictionary<string, ScaleData>();
        private readonly Dictionary<string, MarketData> _quotes = new Dictionary<string, MarketData>();

        /// <summary>
        /// Gets the subscriptions that are not released.
        /// </summary>
        public HashSet<object> Subscriptions { get; } = new HashSet<object>();

        #region Publishing

        public void PublishLabel(string symbol, string label, double? value)
        {
            if (!_labels.ContainsKey(symbol))
            {
                _labels[symbol] = new Dictionary<string, double?>();
            }
            _labels[symbol][label] = value;
        }

        public void PublishScale(string symbol, ScaleData scale)
        {
            _scales[symbol] = scale;
        }

        public void PublishQuote(string symbol, MarketData quote)
        {
            _quotes[symbol] = quote;
        }

        public bool IsKnown(string symbol)
        {
            return _labels.ContainsKey(symbol) || _scales.ContainsKey(symbol) || _quotes.ContainsKey(symbol);
        }

        #endregion

        #region Subscriptions

        /// <summary>
        /// Each row holds the labels' values in the list's order: a number for a points label, a
        /// signed percentage text for a PercentageSigned label.
        /// </summary>
        public IObserver<T> Subscribe<T>(string symbol, IList<LabelSubscriptionData> labels, IDataMapper<T> mapper, LabelSubscriptionParameters parameters)
        {
            var subscribed = labels.ToList();
            return new ServerObserver<T>(this, symbol, (out T value) =>
            {
                Dictionary<string, double?> values;
                value = mapper.Empty;
                if (!_labels.TryGetValue(symbol, out values) || !subscribed.All(label => values.ContainsKey(label.Label)))
                {
                    return false;
                }
                value = mapper.Create(new DataRow(subscribed.Select(label => cell(values[label.Label], label.ScaleMode)).ToArray()));
                return true;
            }, mapper.Empty);
        }

        public IObserver<ScaleData> Subscribe(string symbol)
        {
            return new ServerObserver<ScaleData>(this, symbol, (out ScaleData value) => _scales.TryGetValue(symbol, out value), null);
        }

        public IObserver<MarketData> SubscribeQuotes(string symbol)
        {
            return new ServerObserver<MarketData>(this, symbol, (out MarketData value) => _quotes.TryGetValue(symbol, out value), null);
        }

        #endregion

        private static object cell(double? value, ScaleMode scaleMode)
        {
            if (scaleMode.Format == ScaleStringFormat.PercentageSigned)
            {
                return value.HasValue ? value.Value.ToString("+0.00%;-0.00%;0.00%", CultureInfo.InvariantCulture) : null;
            }
            return value;
        }
    }
}
