/*
 * Exercises SettingsManager, which links a host settings provider to PreferencesTable instances.
 * Attaching a main or preview table fills it from the provider, and FlushSettings writes a table
 * back. Host update and account-change events refresh the tables, and changes to the main table
 * are written back to the provider. The constructor seeds the provider with known values and
 * records every Changed batch of the main table in _changes, so tests can check both the values
 * and which keys were raised together. The chosen contract and commodities decide which stored
 * per-contract values are read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAREVIA.Application.IC.SpreadMatrixWrapper.ICDataConsumers;
using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Framework.UI.Controls.Types;
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Market.Model.SpreadMatrixContract;
using QUAREVIA.Market.Service.OrdPosTrkAdapterContract;
using QUAREVIA.Market.UI.Widget.SpreadMatrix;
using QUAREVIA.Market.UI.Widget.SpreadMatrix.Nugget;
using QUAREVIA.Market.UI.Widget.SpreadMatrix.Utility;
using Xunit;
using SpreadMatrixCom = SpreadMatrixLib;

namespace QUAREVIA.Tests
{
    /// <summary>
    /// Part 001: the spread-matrix settings bridge, against the stand-in host provider.
    /// </summary>
    public class SettingsManagerTests
    {
        #region Helpers

        private readonly SpreadMatrixCom.SpreadMatrixSettingsProvider _provider;
        private readonly SettingsManager _manager;
        private readonly PreferencesTable _main = new PreferencesTable();
        /// <summary>
        /// Each entry is one Changed event's key list, so one batch of several keys counts as one
        /// entry.
        /// </summary>
        private readonly List<PreferencesKey[]> _changes = new List<PreferencesKey[]>();

        public SettingsManagerTests()
        {
            // Fourteen colour slots; slots 0 and 4 are set so that conversion can be checked on
            // two separate slots.
            var colors = new uint[14];
            // Reads back as ARGB 0xFFFF8000: the low byte of the stored word becomes red, the
            // third byte becomes blue, and alpha is set to FF.
            colors[0] = 0x000080FF;
            // Reads back as 0xFF563412 for the BidLimit/Open button, by the same byte order.
            colors[4] = 0x00123456;
            _provider = new SpreadMatrixCom.SpreadMatrixSettingsProvider(new SpreadMatrixCom.SSettings
            {
                colorTheme = SpreadMatrixCom.EColorTheme.Gray,
                fontSize = SpreadMatrixCom.EFontSize.Largest1,
                buttonBehavior = SpreadMatrixCom.EOrderSizeButtonsBehavior.Buttons,
                orderButtonColors = colors,
                areHorizontalOutrightsVisible = 1,
                qtyBtnVal0 = 1, qtyBtnVal1 = 2, qtyBtnVal2 = 3, qtyBtnVal3 = 4, qtyBtnVal4 = 5, qtyBtnVal5 = 6,
                defaultOrderSize = 3,
                months = "",
            });
            _manager = new SettingsManager(_provider);
            _main.Changed += (s, e) => _changes.Add(e.ChangedKeys.ToArray());
        }

        /// <summary>
        /// Routes calls through the ISettingsManager interface rather than the class.
        /// </summary>
        private ISettingsManager settings
        {
            get { return _manager; }
        }

        private SpreadMatrixCom.SSettings stored()
        {
            var result = new SpreadMatrixCom.SSettings();
            // The provider fills a settings value passed by ref, so each call returns a fresh
            // read.
            _provider.GetSettingsInfo(ref result);
            return result;
        }

        /// <summary>
        /// The change function receives the current settings and returns the value to write back.
        /// </summary>
        private void store(Func<SpreadMatrixCom.SSettings, SpreadMatrixCom.SSettings> change)
        {
            var result = change(stored());
            _provider.UpdateSettings(ref result);
        }

        /// <summary>
        /// Encodes strategies with BitWriter and Base64, the form held by the provider's strategies
        /// field, as MainTableChangesAreWrittenBack compares.
        /// </summary>
        private static string strategies(params SpreadStrategy[] list)
        {
            var writer = new BitWriter();
            SerializationUtils.SerializeSpreadStrategyList(writer, list);
            return Convert.ToBase64String(writer.Bytes);
        }

        #endregion

        [Fact]
        public void AttachedMainTableIsFilledFromTheProvider()
        {
            // Attaching the main table reads the whole provider state into it.
            settings.SpreadMatrixPreferencesTable = _main;

            // The provider's Gray theme maps to BlackWhite, and its Largest1 font maps to Largest.
            Assert.Equal(EColorTheme.BlackWhite, _main.GetPreference<EColorTheme>(PreferencesKey.ColorTheme));
            Assert.Equal(EFontSize.Largest, _main.GetPreference<EFontSize>(PreferencesKey.FontSize));
            Assert.Equal(EOrderSizeButtonsBehavior.Buttons, _main.GetPreference<EOrderSizeButtonsBehavior>(PreferencesKey.OrderSizeButtonBehavior));
            Assert.True(_main.GetPreference<bool>(PreferencesKey.OutrightHorizontal));
            Assert.Equal(unchecked((int)0xFFFF8000), _main.GetButtonColor(ButtonFaceColorScheme.Bid, WorkingOrdersState.None).ToArgb());
            Assert.Equal(unchecked((int)0xFF563412), _main.GetButtonColor(ButtonFaceColorScheme.BidLimit, WorkingOrdersState.Open).ToArgb());
            Assert.Equal(new decimal[] { 1, 2, 3, 4, 5, 6 }, _main.PredefinedOrderSizes);
            Assert.Equal(3, _main.DefaultOrderSize);
            // All the values arrive in a single Changed batch.
            Assert.Single(_changes);

            // The host now holds Black; assigning the main table again still leaves it at
            // BlackWhite, while a preview table attached afterwards reads Ice.
            store(s => { s.colorTheme = SpreadMatrixCom.EColorTheme.Black; return s; });
            settings.SpreadMatrixPreferencesTable = _main;
            var preview = new PreferencesTable();
            settings.PreviewPreferencesTable = preview;
            Assert.Equal(EColorTheme.BlackWhite, _main.GetPreference<EColorTheme>(PreferencesKey.ColorTheme));
            Assert.Equal(EColorTheme.Ice, preview.GetPreference<EColorTheme>(PreferencesKey.ColorTheme));
        }

        [Fact]
        public void CommoditiesChooseTheContractWhoseValuesAreRead()
        {
            // Values stored while ZB-ZN is the current contract belong to that contract; resetting
            // to "" means attaching reads other values.
            _provider.SetCurrentContract("ZB-ZN");
            store(s => { s.qtyBtnVal5 = 60; s.defaultOrderSize = 7; s.months = Convert.ToBase64String(new byte[] { 3 }); s.strategies = strategies(SpreadStrategy.Condor); return s; });
            _provider.SetCurrentContract("");
            settings.SpreadMatrixPreferencesTable = _main;
            _changes.Clear();

            // Commodity ZN with ZB selects contract ZB-ZN, so its stored sizes, months and
            // strategies are read into the main table.
            settings.SetCommodities("ZN", "ZB");

            Assert.Equal("ZN", _provider.CurrentCommodity);
            Assert.Equal("ZB-ZN", _provider.CurrentContract);
            Assert.Equal(60, _main.PredefinedOrderSizes[5]);
            Assert.Equal(7, _main.DefaultOrderSize);
            Assert.Equal(new byte[] { 3 }, _main.GetPreference<byte[]>(PreferencesKey.Months));
            Assert.Equal(new[] { SpreadStrategy.Condor }, _main.GetPreference<SpreadStrategy[]>(PreferencesKey.SpreadStrategies));
            // Months and strategies change too, yet the single batch raised lists only the two
            // order-size keys.
            Assert.Equal(new[] { PreferencesKey.PredefinedOrderSizes, PreferencesKey.DefaultOrderSize }, Assert.Single(_changes));

            // With a null second commodity, the contract is the first commodity alone, and that
            // contract has no strategies.
            settings.SetCommodities("CL", null);
            Assert.Equal("CL", _provider.CurrentContract);
            Assert.Null(_main.GetPreference<SpreadStrategy[]>(PreferencesKey.SpreadStrategies));
            // Equal commodities give the single name as the contract.
            settings.SetCommodities("ES", "ES");
            Assert.Equal("ES", _provider.CurrentContract);
            // Empty names are ignored, and the previous contract and commodity stay.
            settings.SetCommodities("", "");
            Assert.Equal("ES", _provider.CurrentContract);
            Assert.Equal("ES", _provider.CurrentCommodity);
        }

        [Fact]
        public void FlushSendsTheTableToTheProvider()
        {
            settings.SpreadMatrixPreferencesTable = _main;
            // Offer/Trigger lands in slot 13; FromArgb(0x12,0x34,0x56) is stored as 0x00563412,
            // with red in the low byte.
            _main.UpdateButtonColors(new Dictionary<ButtonColorKey, Color> { { new ButtonColorKey(ButtonFaceColorScheme.Offer, WorkingOrdersState.Trigger), Color.FromArgb(0x12, 0x34, 0x56) } });
            // ShowTradedVolumeCharts is sent as the provider's showThermometer flag.
            _main.SetPreference(PreferencesKey.ShowTradedVolumeCharts, true);

            // A null argument flushes the attached main table.
            settings.FlushSettings(null);

            Assert.Equal(0x00563412u, stored().orderButtonColors[13]);
            Assert.Equal(1, stored().showThermometer);
            var odd = new PreferencesTable();
            // Two order sizes instead of the six the provider stores.
            odd.UpdatePredefinedOrderSizes(new decimal[] { 7, 8 }, false);
            using (var log = new LogCapture())
            {
                // The wrong length is logged through Trace, and the sizes sent are 1, 5, 10, 20,
                // 50, 100 instead of 7 and 8.
                settings.FlushSettings(odd);
                Assert.Contains(log.Lines, line => line.Contains("Unexpected predefined order sizes array length: 2"));
            }
            var sent = stored();
            Assert.Equal(new decimal[] { 1, 5, 10, 20, 50, 100 }, new[] { sent.qtyBtnVal0, sent.qtyBtnVal1, sent.qtyBtnVal2, sent.qtyBtnVal3, sent.qtyBtnVal4, sent.qtyBtnVal5 });
            // The odd table never set ShowTradedVolumeCharts, so showThermometer is sent as 0.
            Assert.Equal(0, sent.showThermometer);
        }

        [Fact]
        public void ConvertersMapEveryValueBothWaysAndRejectOthers()
        {
            settings.SpreadMatrixPreferencesTable = _main;
            var table = new PreferencesTable();
            // Over five passes each key cycles from 0 up to its modulus minus one (FontSize runs 0
            // to 4), so every listed value is flushed and read back.
            for (var i = 0; i < 5; ++i)
            {
                table.SetPreference(PreferencesKey.ColorTheme, (EColorTheme)(i % 4));
                table.SetPreference(PreferencesKey.FontSize, (EFontSize)i);
                table.SetPreference(PreferencesKey.PriceDisplaySetting, (EPriceDisplay)(i % 4));
                table.SetPreference(PreferencesKey.Orientation, (Orientation)(i % 2));
                table.SetPreference(PreferencesKey.DOMType, (EDOMType)(i % 3));
                table.SetPreference(PreferencesKey.ButtonsStyle, (AppearanceStyle)(i % 3));
                table.SetPreference(PreferencesKey.OrderSizeButtonBehavior, (EOrderSizeButtonsBehavior)(i % 2));
                table.SetPreference(PreferencesKey.NativeColoring, (EDataColorings)(i % 4));
                // SyntheticColoring runs the same four values in reverse, 3 down to 0, so it
                // differs from NativeColoring in each pass.
                table.SetPreference(PreferencesKey.SyntheticColoring, (EDataColorings)(3 - i % 4));
                table.SetPreference(PreferencesKey.TradedVolumeDisplaySetting, (ETradedVolumeDisplaySettings)(i % 4));
                settings.FlushSettings(table);

                // An update with None makes the manager reread the provider into the main table.
                _provider.RaiseUpdate(SpreadMatrixCom.ESettingsType.None);

                foreach (var key in new[] { PreferencesKey.ColorTheme, PreferencesKey.FontSize, PreferencesKey.PriceDisplaySetting, PreferencesKey.Orientation, PreferencesKey.DOMType, PreferencesKey.ButtonsStyle, PreferencesKey.OrderSizeButtonBehavior, PreferencesKey.NativeColoring, PreferencesKey.SyntheticColoring, PreferencesKey.TradedVolumeDisplaySetting })
                {
                    // Compared as ints, so the two tables' enum values match by number; a null
                    // counts as 0.
                    Assert.Equal(Convert.ToInt32(table.GetPreference<object>(key) ?? 0), Convert.ToInt32(_main.GetPreference<object>(key)));
                }
            }

            // 9 is outside the converted values, so the flush throws; an unknown stored theme also
            // throws when a table is attached.
            table.SetPreference(PreferencesKey.DOMType, (EDOMType)9);
            Assert.Throws<ArgumentOutOfRangeException>(() => settings.FlushSettings(table));
            store(s => { s.colorTheme = (SpreadMatrixCom.EColorTheme)9; return s; });
            Assert.Throws<ArgumentOutOfRangeException>(() => settings.SpreadMatrixPreferencesTable = new PreferencesTable());
        }

        [Fact]
        public void GlobalSettingsAreReadIntoAnyTable()
        {
            settings.SpreadMatrixPreferencesTable = _main;
            store(s => { s.showWarningOnRemove = 1; s.domType = SpreadMatrixCom.EDOMType.OneColumnOffer; return s; });
            var table = new PreferencesTable();

            // Global settings are read into whatever table is passed, a null table is skipped
            // without error, and the main table gets them too.
            settings.SynchronizeGlobalSettings(table);
            settings.SynchronizeGlobalSettings(null);
            settings.SynchronizeGlobalSettings(_main);

            // Reading leaves the stored DOM type unchanged.
            Assert.Equal(SpreadMatrixCom.EDOMType.OneColumnOffer, stored().domType);
            Assert.Equal(EDOMType.OneColumnOffer, _main.GetPreference<EDOMType>(PreferencesKey.DOMType));

            Assert.True(table.GetPreference<bool>(PreferencesKey.ShowWarning));
            Assert.Equal(EDOMType.OneColumnOffer, table.GetPreference<EDOMType>(PreferencesKey.DOMType));
            Assert.Equal(EOrderSizeButtonsBehavior.Buttons, table.GetPreference<EOrderSizeButtonsBehavior>(PreferencesKey.OrderSizeButtonBehavior));
            // This separate table reads Ice from the stored Gray, while the attached main table
            // reports BlackWhite for Gray in AttachedMainTableIsFilledFromTheProvider.
            Assert.Equal(EColorTheme.Ice, table.GetPreference<EColorTheme>(PreferencesKey.ColorTheme));
        }

        [Fact]
        public void HostPushesReachTheRightTable()
        {
            var preview = new PreferencesTable();
            using (var log = new LogCapture())
            {
                // With no preview table attached, a view-specific push is only logged, and the log
                // marks it as preview settings.
                _provider.RaiseUpdate(SpreadMatrixCom.ESettingsType.ViewSpecific);
                Assert.Contains(log.Lines, line => line.Contains("IsPreviewSettings: True"));
            }
            settings.PreviewPreferencesTable = preview;
            // Once a preview table is attached, the same push fills it: BlackWhite theme and Auto
            // font size, although the stored font is Largest1.
            _provider.RaiseUpdate(SpreadMatrixCom.ESettingsType.ViewSpecific);
            Assert.Equal(EColorTheme.BlackWhite, preview.GetPreference<EColorTheme>(PreferencesKey.ColorTheme));
            Assert.Equal(EFontSize.Auto, preview.GetPreference<EFontSize>(PreferencesKey.FontSize));

            settings.SpreadMatrixPreferencesTable = _main;
            store(s => { s.fontSize = SpreadMatrixCom.EFontSize.Auto; s.showWarningOnRemove = 1; s.months = Convert.ToBase64String(new byte[] { 5 }); return s; });
            _changes.Clear();
            // An account change rereads the main table, and the three changed values arrive as one
            // batch; they are sorted before comparing because their order is not checked.
            _provider.RaiseAccountChanged();

            Assert.Equal(EFontSize.Auto, _main.GetPreference<EFontSize>(PreferencesKey.FontSize));
            Assert.Equal(new[] { PreferencesKey.Months, PreferencesKey.FontSize, PreferencesKey.ShowWarning }, Assert.Single(_changes).OrderBy(k => k).ToArray());
        }

        [Fact]
        public void MainTableChangesAreWrittenBack()
        {
            settings.SpreadMatrixPreferencesTable = _main;
            settings.SetCommodities("ZN", "ZB");

            // Font size alone is not written at once; the stored value stays Largest1 until the
            // next key below is written.
            _main.SetPreference(PreferencesKey.FontSize, EFontSize.Large);
            Assert.Equal(SpreadMatrixCom.EFontSize.Largest1, stored().fontSize);
            // Writing OutrightVertical also carries the pending font size, which is stored as
            // Large1.
            _main.SetPreference(PreferencesKey.OutrightVertical, true);
            Assert.Equal(1, stored().areVerticalOutrightsVisible);
            Assert.Equal(SpreadMatrixCom.EFontSize.Large1, stored().fontSize);
            // Strategies are stored in the Base64 BitWriter form that the strategies helper
            // builds.
            _main.SetPreference(PreferencesKey.SpreadStrategies, new[] { SpreadStrategy.Calendar });
            Assert.Equal(strategies(SpreadStrategy.Calendar), stored().strategies);

            // SyntheticReversed swaps which of the two commodities given to SetCommodities is
            // current.
            _main.SetPreference(PreferencesKey.SyntheticReversed, true);
            Assert.Equal("ZB", _provider.CurrentCommodity);
            _main.SetPreference(PreferencesKey.SyntheticReversed, false);
            Assert.Equal("ZN", _provider.CurrentCommodity);
        }

        [Fact]
        public void DisposeLetsGoOfProviderAndTables()
        {
            settings.SpreadMatrixPreferencesTable = _main;

            // After Dispose, the table change is not written and the account change does not touch
            // the table.
            _manager.Dispose();
            _main.SetPreference(PreferencesKey.OutrightVertical, true);
            _provider.RaiseAccountChanged();

            Assert.Equal(0, stored().areVerticalOutrightsVisible);
            // Any further Dispose or manager call throws ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => _manager.Dispose());
            Assert.Throws<ObjectDisposedException>(() => settings.SetCommodities("a", "b"));
            Assert.Throws<ObjectDisposedException>(() => settings.PreviewPreferencesTable = null);
            Assert.Equal("settingsProvider", Assert.Throws<ArgumentNullException>(() => new SettingsManager(null)).ParamName);
        }

        [Fact]
        public void PreferencesTableRaisesOnlyRealChangesAndBatches()
        {
            // Neither of these first two sets raises Changed; the different Months array that
            // follows raises one batch with that key.
            _main.SetPreference(PreferencesKey.Months, new byte[0]);
            _main.SetPreference(PreferencesKey.ShowLmt, false);
            Assert.Empty(_changes);
            _main.SetPreference(PreferencesKey.Months, new byte[] { 1 });
            Assert.Equal(new[] { PreferencesKey.Months }, Assert.Single(_changes));

            // A batch resumed with false raises nothing, but its values still apply, as the
            // ShowLmt check at the end shows.
            _main.SuspendChanged();
            _main.SetPreference(PreferencesKey.ShowLmt, true);
            _main.UpdateDefaultOrderSize(5, true);
            _main.ResumeChanged(false);
            // A batch resumed with true raises once; the predefined-sizes call adds no key, so
            // only ShowMkt is listed.
            _main.SuspendChanged();
            _main.SetPreference(PreferencesKey.ShowMkt, true);
            _main.UpdatePredefinedOrderSizes(new decimal[] { 1, 5, 10, 20, 50, 100 }, true);
            _main.ResumeChanged(true);

            Assert.Equal(2, _changes.Count);
            Assert.Equal(new[] { PreferencesKey.ShowMkt }, _changes[1]);
            Assert.True(_main.GetPreference<bool>(PreferencesKey.ShowLmt));
        }
    }
}
