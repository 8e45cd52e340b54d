/*
 * Drives the quote board's row outputs against a MarketDataServer that publishes labels, scales
 * and quotes on demand. Outputs stay in Requesting and give empty data until the symbol's price
 * scale arrives through publishScale, and, for bid and ask cells, a quote as well. The tests then
 * republish data and read GetValue to check formatting, direction, custom prices, error states and
 * subscription release. They also check the mapper's error logging and the editor view info's
 * owner control.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using MarketDataStandIn;
using QUAREVIA.Framework.Domain.Data.TimeSeries;
using QUAREVIA.Framework.Service.CdpClientContract.Scale;
using QUAREVIA.Framework.Service.PriceFormattingContract;
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Market.Service.TradingComponentsContract.MarketDataProvider;
using QUAREVIA.Trading.FxQuoteboard.Model;
using QUAREVIA.Trading.FxQuoteboard.ModelContract;
using QUAREVIA.Trading.FxQuoteboard.UI.Editors;
using Xunit;

namespace QUAREVIA.Tests
{
    /// <summary>
    /// Part 003: the quote board row's outputs, against the stand-in market-data server.
    /// </summary>
    public class FxQuoteboardTests
    {
        #region Helpers

        private readonly MarketDataServer _server = new MarketDataServer();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a fresh server
        /// holding these four EURUSD labels.
        /// </summary>
        public FxQuoteboardTests()
        {
            _server.PublishLabel("EURUSD", "netchange", 0.0012);
            _server.PublishLabel("EURUSD", "percentnetlastquote", 0.115);
            _server.PublishLabel("EURUSD", "Ask", 1.1002);
            _server.PublishLabel("EURUSD", "Bid", 1.1000);
        }

        private void publishScale()
        {
            // The Decimal4 scale is what gives four decimals, e.g. a bid of 1.1 shown as "1.1000"
            // and 1.1002 minus 1.1000 shown as "0.0002".
            _server.PublishScale("EURUSD", new ScaleData(PriceScale.Decimal4, PriceDisplaySpecification.Decimal, ExpressionInfoClass.Price, 0, 0));
        }

        #endregion

        [Fact]
        public void AuxiliaryDataGivesNetChangeDirectionAndSpread()
        {
            var absolute = AuxiliaryPriceOutput.Create(_server, _server, "EURUSD", NetChangeValueType.AbsoluteValue);
            var percent = AuxiliaryPriceOutput.Create(_server, _server, "EURUSD", NetChangeValueType.PercentValue);
            // Before any scale is published, the output is Requesting and returns the shared Empty
            // instance.
            Assert.Equal(ValueRequestState.Requesting, absolute.State);
            Assert.Same(QUAREVIA.Trading.FxQuoteboard.ModelContract.AuxiliaryPriceData.Empty, absolute.GetValue());

            publishScale();
            var value = absolute.GetValue();

            // The absolute net change 0.0012 shows as a signed percent, "+0.12%", and reads Up.
            // The spread is Ask 1.1002 minus Bid 1.1000.
            Assert.Equal(new object[] { "+0.12%", NetChangeType.Up, "0.0002" }, new object[] { value.FormattedNetChange, value.NetChangeType, value.FormattedSpread });
            // With unchanged sources, GetValue returns the same object, so values are cached
            // between reads.
            Assert.Same(value, absolute.GetValue());
            // The percent output shows 0.115 as "0.12": two decimals, with no sign or percent
            // mark.
            Assert.Equal("0.12", percent.GetValue().FormattedNetChange);
            // A net change of 1e-11 counts as Flat, not Up, so values this close to zero read as
            // no change. A change of -0.5 becomes "-50.00%" and reads Down.
            _server.PublishLabel("EURUSD", "netchange", 0.00000000001);
            Assert.Equal(NetChangeType.Flat, absolute.GetValue().NetChangeType);
            _server.PublishLabel("EURUSD", "netchange", -0.5);
            Assert.Equal("-50.00%", absolute.GetValue().FormattedNetChange);
            Assert.Equal(NetChangeType.Down, absolute.GetValue().NetChangeType);
            // Without a bid, no spread can be formed, so it shows as an empty string.
            _server.PublishLabel("EURUSD", "Bid", null);
            Assert.Equal("", absolute.GetValue().FormattedSpread);

            // Nothing is published for XAUUSD, so the output is in Error as soon as it is created.
            var unknown = AuxiliaryPriceOutput.Create(_server, _server, "XAUUSD", NetChangeValueType.AbsoluteValue);
            Assert.Equal(ValueRequestState.Error, unknown.State);
            // The three outputs hold six subscriptions. Releasing absolute twice must not throw
            // and leaves four.
            Assert.Equal(6, _server.Subscriptions.Count);
            absolute.Release();
            absolute.Release();
            Assert.Equal(4, _server.Subscriptions.Count);
        }

        [Fact]
        public void BidCellShowsBestPriceOrLastTradeOrCustomPrice()
        {
            // The bid output reads quotes through a PriceOutput wrapper, which also takes the
            // custom price.
            var quotes = new PriceOutput(_server.SubscribeQuotes("EURUSD"));
            var bid = BidAskPriceOutput.Create(quotes, _server, "EURUSD", PriceType.Bid);
            Assert.Equal(ValueRequestState.Requesting, bid.State);
            publishScale();
            // A scale alone leaves the bid in Requesting, because a quote is still missing.
            Assert.Equal(ValueRequestState.Requesting, bid.State);
            Assert.Same(PriceData.Empty, bid.GetValue());
            _server.PublishQuote("EURUSD", new MarketData(1.1, 2500000m, 1.1002, 1000000m, 1.1001, 1.099));

            var value = bid.GetValue();
            // The first quote gives the price 1.1 as "1.1000" and the volume 2500000 with group
            // separators. The expected market and last-trade prices are both 1.1001, and no custom
            // price is set.
            Assert.Equal(new object[] { 1.1, "1.1000", "2,500,000", 1.1001, 1.1001, false, true }, new object[] { value.Price, value.FormattedPrice, value.FormattedVolume, value.MarketPrice, value.LastTradePrice, value.IsPriceCustom, value.IsBidOrAskAvailable });
            Assert.Same(value, bid.GetValue());

            // A custom price of 1.2 replaces the shown price and blanks the volume, while
            // MarketPrice keeps the quoted 1.1. Resetting brings back the quoted price and volume.
            quotes.SetCustomPrice(1.2);
            value = bid.GetValue();
            Assert.Equal(new object[] { 1.2, "1.2000", "", 1.1, true }, new object[] { value.Price, value.FormattedPrice, value.FormattedVolume, value.MarketPrice, value.IsPriceCustom });
            quotes.ResetCustomPrice();
            value = bid.GetValue();
            Assert.Equal(new object[] { 1.1, "1.1000", "2,500,000" }, new object[] { value.Price, value.FormattedPrice, value.FormattedVolume });

            // A quote with only its last field set carries no bid, so the cell falls back to
            // 1.099, shows no volume and reports no bid or ask.
            _server.PublishQuote("EURUSD", new MarketData(null, null, null, null, null, 1.099));
            value = bid.GetValue();
            Assert.Equal(new object[] { 1.099, "1.0990", "", false }, new object[] { value.Price, value.FormattedPrice, value.FormattedVolume, value.IsBidOrAskAvailable });

            // GBPUSD quotes paired with the EURUSD symbol put the output in Error.
            var other = BidAskPriceOutput.Create(new PriceOutput(_server.SubscribeQuotes("GBPUSD")), _server, "EURUSD", PriceType.Ask);
            Assert.Equal(ValueRequestState.Error, other.State);
            other.Release();
            Assert.Throws<System.NullReferenceException>(() => other.State);
        }

        [Fact]
        public void MapperErrorsGiveEmptyAndOneLoggedError()
        {
            var mapper = new AuxiliaryPriceDataMapper();

            using (var log = new LogCapture())
            {
                // Each bad row maps to the shared Empty and writes exactly one log line tagged
                // with the method. The bad rows are a null row, a row one value short, and a row
                // whose second value is a number instead of text.
                foreach (var row in new[] { null, new DataRow(0.1, "+1%", 1.0), new DataRow(0.1, 2.0, 1.0, 1.0) })
                {
                    Assert.Same(QUAREVIA.Trading.FxQuoteboard.Model.AuxiliaryPriceData.Empty, mapper.Create(row));
                }
                Assert.Equal(3, log.Lines.FindAll(line => line.Contains("[AuxiliaryPriceDataMapper.Create]")).Count);
            }
            var data = mapper.Create(new DataRow(0.1, "+1%", 1.2, 1.1));
            // AuxiliaryPriceData equality tolerates a difference of 1e-13 in the first value but
            // not a missing last value.
            Assert.Equal(new QUAREVIA.Trading.FxQuoteboard.Model.AuxiliaryPriceData(0.1000000000001, "+1%", 1.2, 1.1), data);
            Assert.NotEqual(new QUAREVIA.Trading.FxQuoteboard.Model.AuxiliaryPriceData(0.1, "+1%", 1.2, null), data);
        }

        [Fact]
        public void EditorViewInfoExposesTheOwnerControl()
        {
            var owner = new BaseControl();

            // The view info takes its owner control from the repository item's OwnerEdit.
            var viewInfo = new FxQuoteboardTextEditViewInfo(new RepositoryItem { OwnerEdit = owner });

            Assert.Same(owner, viewInfo.OwnerControl);
        }
    }
}
