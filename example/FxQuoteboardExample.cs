/*
 * Exercises the quote board's per-row price outputs against a MarketDataServer that the example
 * fills itself. Net-change labels and bid/ask quotes are published first, and values are read back
 * through AuxiliaryPriceOutput and BidAskPriceOutput. Around those reads the example publishes a
 * scale, changes the net change and sets a custom price. Each read prints the state of the server
 * at that moment, so the order of publishing and reading matters. The run then feeds malformed
 * rows to AuxiliaryPriceDataMapper, builds the board's event arguments and an empty action
 * context, and checks which control a text-edit view info reports as its owner.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using MarketDataStandIn;
using QUAREVIA.Framework.Domain.Data.TimeSeries;
using QUAREVIA.Framework.Service.CdpClientContract.Scale;
using QUAREVIA.Framework.Service.PriceFormattingContract;
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Market.Service.TradingComponentsContract.MarketDataProvider;
using QUAREVIA.Trading.FxQuoteboard.Domain;
using QUAREVIA.Trading.FxQuoteboard.Model;
using QUAREVIA.Trading.FxQuoteboard.ModelContract;
using QUAREVIA.Trading.FxQuoteboard.UI.Editors;
using QUAREVIA.Trading.FxQuoteboard.UIContract;

namespace QUAREVIA.Example
{
    /// <summary>
    /// Part 003: a quote board row's auxiliary data and bid/ask cells, on quotes the example
    /// publishes to the stand-in market-data server.
    /// </summary>
    internal static class FxQuoteboardExample
    {
        #region Run

        public static void Run(string[] args)
        {
            // The same server object is passed below for two parameters of each Create call.
            var server = new MarketDataServer();
            server.PublishLabel("EURUSD", "netchange", 0.0012);
            server.PublishLabel("EURUSD", "percentnetlastquote", 0.11);
            server.PublishLabel("EURUSD", "Ask", 1.1002);
            server.PublishLabel("EURUSD", "Bid", 1.1000);
            var absolute = AuxiliaryPriceOutput.Create(server, server, "EURUSD", NetChangeValueType.AbsoluteValue);
            // No scale has been published yet, so this read shows how the output behaves before it
            // can format prices.
            Console.WriteLine("1. no scale yet: {0}, {1}", absolute.State, show(absolute.GetValue()));
            // The scale is published after the first read, and the next read shows whether the
            // output picks it up.
            server.PublishScale("EURUSD", new ScaleData(PriceScale.Decimal4, PriceDisplaySpecification.Decimal, ExpressionInfoClass.Price, 0, 0));
            var value = absolute.GetValue();
            // Two reads with nothing published in between are compared by reference to show
            // whether an unchanged value is reused.
            Console.WriteLine("   absolute: {0}, {1}; same instance again: {2}", absolute.State, show(value), ReferenceEquals(value, absolute.GetValue()));
            var percent = AuxiliaryPriceOutput.Create(server, server, "EURUSD", NetChangeValueType.PercentValue);
            Console.WriteLine("   percent: {0}", show(percent.GetValue()));
            server.PublishLabel("EURUSD", "netchange", 0);
            Console.WriteLine("   zero net change: {0}", show(absolute.GetValue()));
            server.PublishLabel("EURUSD", "netchange", -0.0007);
            Console.WriteLine("   negative net change: {0}", show(absolute.GetValue()));
            // Nothing was published for XAUUSD, so this output has no labels to read.
            var unknown = AuxiliaryPriceOutput.Create(server, server, "XAUUSD", NetChangeValueType.AbsoluteValue);
            Console.WriteLine("   unknown symbol: {0}, {1}", unknown.State, show(unknown.GetValue()));
            // The count is taken before Release so the printout shows how many subscriptions
            // Release removed.
            var open = server.Subscriptions.Count;
            absolute.Release();
            Console.WriteLine("   Release: subscriptions {0} -> {1}", open, server.Subscriptions.Count);

            // The custom price below is set on this PriceOutput, not on the server, and the bid
            // output reads it from here.
            var quotes = new PriceOutput(server.SubscribeQuotes("EURUSD"));
            var bid = BidAskPriceOutput.Create(quotes, server, "EURUSD", PriceType.Bid);
            Console.WriteLine("2. no quotes yet: {0}", bid.State);
            server.PublishQuote("EURUSD", new MarketData(1.1, 2500000m, 1.1002, 1000000m, 1.1001, 1.0990));
            Console.WriteLine("   bid: {0}", show(bid.GetValue()));
            quotes.SetCustomPrice(1.2);
            Console.WriteLine("   custom: {0}", show(bid.GetValue()));
            quotes.ResetCustomPrice();
            Console.WriteLine("   custom cleared: {0}", show(bid.GetValue()));
            // The first four quote arguments are null, leaving only the last two values.
            server.PublishQuote("EURUSD", new MarketData(null, null, null, null, 1.1001, 1.0990));
            Console.WriteLine("   empty book: {0}", show(bid.GetValue()));
            // The quotes come from EURUSD, but the scale is requested for GBPUSD, which never had
            // a scale published.
            var noScale = BidAskPriceOutput.Create(new PriceOutput(server.SubscribeQuotes("EURUSD")), server, "GBPUSD", PriceType.Ask);
            Console.WriteLine("   scale of an unknown symbol: {0}", noScale.State);

            // Routes any Trace output from the mapper to the console while the bad rows are
            // mapped.
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
            var mapper = new AuxiliaryPriceDataMapper();
            Console.WriteLine("3. mapper on a null row, a short row and a wrong type:");
            // The array type is taken from the non-null elements as DataRow[], so the null row
            // needs no cast.
            foreach (var row in new[] { null, new DataRow(0.1, "+1%"), new DataRow("x", "+1%", 1.0, 1.0) })
            {
                Console.WriteLine("   -> empty: {0}", ReferenceEquals(mapper.Create(row), mapper.Empty));
            }
            // Clear removes every listener, including the default one, so later Trace output is
            // not written anywhere.
            Trace.Listeners.Clear();

            // The null symbol and the row index -1 are printed as given.
            var symbol = new SymbolEnteredEventArgs(null, -1);
            var order = new OrderPlacementRequestedEventArgs(3, OrderSide.Sell, OrderPlacementAction.Place);
            var size = new OrderSizeChangeRequestedEventArgs(-2, 1000000m, 100000m);
            var context = FxQuoteboardActionContext.Empty;
            Console.WriteLine("4. symbol {0} row {1}; order row {2} {3} {4}; size row {5} {6}/{7}; empty context {8} {9} {10}", symbol.Symbol ?? "null", symbol.DataSourceRowIndex, order.DataSourceRowIndex, order.OrderSide, order.Action, size.DataSourceRowIndex, size.OrderSize, size.IcebergVisibleOrderSize, context.AreaType, context.DataSourceRowIndex, context.HitLocation);

            var owner = new BaseControl { Name = "quoteEditor" };
            var viewInfo = new FxQuoteboardTextEditViewInfo(new RepositoryItem { OwnerEdit = owner });
            Console.WriteLine("5. view info's owner control: {0}", viewInfo.OwnerControl.Name);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The full namespace makes this overload take the ModelContract type, whatever other
        /// AuxiliaryPriceData the using directives bring in.
        /// </summary>
        private static string show(QUAREVIA.Trading.FxQuoteboard.ModelContract.AuxiliaryPriceData data)
        {
            return string.Format("[{0}|{1}|{2}]", data.FormattedNetChange, data.NetChangeType, data.FormattedSpread);
        }

        private static string show(PriceData data)
        {
            return string.Format("price {0} \"{1}\" volume \"{2}\", market {3}, last {4}, custom {5}", data.Price, data.FormattedPrice, data.FormattedVolume, data.MarketPrice, data.LastTradePrice, data.IsPriceCustom);
        }

        #endregion
    }
}
