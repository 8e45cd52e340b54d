/*
 * Bridges spread-matrix settings between a COM settings provider and two PreferencesTable
 * instances, converting each field of the COM SSettings structure into typed preference values and
 * back again. The constructor subscribes to the provider, which then pushes settings in through
 * Update and OnAccountChanged; Update sends view-specific settings to the preview table and all
 * others to the main table. Assigning the main table loads the provider's current settings into it
 * and hooks its Changed event, so edits to a few keys are sent back to the provider through
 * exportSettings and UpdateSettings. SetCommodities builds a contract name from two commodity
 * strings, passes it to the provider, and reloads the order sizes, months and strategies. Enum,
 * flag and color converters at the end handle both directions, and Dispose unsubscribes, releases
 * the COM object and detaches both tables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QUAREVIA.Framework.UI.Controls.Types;
using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Domain.DataContract;

using QUAREVIA.Market.Domain.Data;

using QUAREVIA.Market.UI.Widget.SpreadMatrix;
using QUAREVIA.Market.UI.Widget.SpreadMatrix.Nugget;
using QUAREVIA.Market.UI.Widget.SpreadMatrix.Utility;
using QUAREVIA.Market.Model.SpreadMatrixContract;
using QUAREVIA.Market.Service.OrdPosTrkAdapterContract;

using SpreadMatrixCom = SpreadMatrixLib;

namespace QUAREVIA.Application.IC.SpreadMatrixWrapper.ICDataConsumers
{
    /// <summary>
    /// Manages settings. Transfers settings data from COM to C# and vice versa.
    /// </summary>
    internal class SettingsManager : ISettingsManager, SpreadMatrixCom.ISpreadMatrixSettingsConsumer, IDisposable
    {
        /// <summary>
        /// Count of quick order-size values carried in SSettings as qtyBtnVal0 through qtyBtnVal5;
        /// exportSettings copies the table's sizes only when its array has exactly this length.
        /// </summary>
        private const int PREDEFINED_ORDER_SIZES_NUMBER = 6;

        /// <summary>
        /// COM source and sink of settings; assigned once in the constructor, then unsubscribed and
        /// released in Dispose.
        /// </summary>
        private SpreadMatrixCom.ISpreadMatrixSettingsProvider _settingsProvider;
        /// <summary>
        /// The pair last given to SetCommodities, stored as empty instead of null, so these fields
        /// are never null and getCurrentContract can compare and concatenate them directly.
        /// </summary>
        private string _firstCommodity = string.Empty;
        private string _secondCommodity = string.Empty;

        /// <summary>
        /// Receives only settings whose type is ViewSpecific (see Update); no Changed handler is
        /// attached to it and nothing here exports it.
        /// </summary>
        private PreferencesTable _previewPreferencesTable;
        /// <summary>
        /// Target of all non-preview settings and the only table whose Changed event is handled;
        /// SetCommodities and OnAccountChanged use it without a null check, so it must be assigned
        /// before they run.
        /// </summary>
        private PreferencesTable _mainPreferencesTable;

        /// <summary>
        /// Set as the last step of Dispose; checkDisposed reads it at the start of most entry
        /// points.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="provider">the settings info source</param>
        public SettingsManager(SpreadMatrixCom.ISpreadMatrixSettingsProvider provider)
        {
            // A null provider is rejected before any COM reference is taken.
            QUAREVIAUtils.VerifyArgumentNotNull(provider, "settingsProvider");

            ICProvidersUtils.InitializeComReference(ref _settingsProvider, provider);
            // From here on the provider may call Update or OnAccountChanged on this instance,
            // possibly before any table is assigned; Update copes with that through the null check
            // in applySettings.
            _settingsProvider.Subscribe(this);
        }

        #region Implementation of ISettingsManager
        /// <summary>
        /// Records a new commodity pair. When the pair yields a contract name, it points the
        /// provider at that contract and reloads the order sizes, months and strategies into the
        /// main table. A repeated pair returns at once. The stored values are never null, so a null
        /// argument never compares equal; it always falls through and is then stored as empty.
        /// </summary>
        void ISettingsManager.SetCommodities(string first, string second)
        {
            checkDisposed();

            // ReSharper disable SimplifyConditionalTernaryExpression
            if (string.Compare(_firstCommodity, first) == 0 ? string.Compare(_secondCommodity, second) == 0 : false)
            // ReSharper restore SimplifyConditionalTernaryExpression
            {
                return;
            }

            _firstCommodity = first ?? string.Empty;
            _secondCommodity = second ?? string.Empty;
            // Example: first "B" and second "A" give "A-B"; with only one commodity set, the
            // contract is that commodity; with none set, it is empty and the provider is not
            // contacted.
            string currentContract = getCurrentContract();
            if (!string.IsNullOrEmpty(currentContract))
            {
                _settingsProvider.SetCurrentCommodity(_firstCommodity);
                _settingsProvider.SetCurrentContract(currentContract);

                // The structure goes out with type None and the provider fills it through the ref
                // parameter.
                SpreadMatrixCom.SSettings info = new SpreadMatrixCom.SSettings
                {
                    type = SpreadMatrixCom.ESettingsType.None
                };
                _settingsProvider.GetSettingsInfo(ref info);

                // Order sizes are applied in one suspended batch resumed with true, and months and
                // strategies in a second batch resumed with false, so the two groups are released
                // with different ResumeChanged flags. Months and SpreadStrategies are among the
                // keys that make mainPreferencesTable_Changed send the whole table back to the
                // provider.
                _mainPreferencesTable.SuspendChanged();
                readCommodityDependentPreferences(_mainPreferencesTable, info);
                _mainPreferencesTable.ResumeChanged(true);

                _mainPreferencesTable.SuspendChanged();
                // info.months must be valid Base64, because Convert.FromBase64String throws on
                // null or malformed input; an empty strategies string turns into a null strategy
                // array through DeserializeStrategies.
                _mainPreferencesTable.SetPreference(PreferencesKey.Months, Convert.FromBase64String(info.months));
                _mainPreferencesTable.SetPreference(PreferencesKey.SpreadStrategies, DeserializeStrategies(info.strategies));
                _mainPreferencesTable.ResumeChanged(false);
            }
        }

        /// <summary>
        /// Replacing the table moves the Changed subscription from the old table to the new one and
        /// then loads the provider's current settings into the new table. Assigning the same
        /// instance again does nothing, and assigning null only detaches the old table.
        /// </summary>
        public PreferencesTable SpreadMatrixPreferencesTable
        {
            set
            {
                checkDisposed();

                if (!ReferenceEquals(_mainPreferencesTable, value))
                {
                    if (_mainPreferencesTable != null)
                    {
                        // Unhooking first keeps a replaced table from sending settings through
                        // this manager.
                        _mainPreferencesTable.Changed -= mainPreferencesTable_Changed;
                    }
                    _mainPreferencesTable = value;
                    if (value != null)
                    {
                        value.Changed += mainPreferencesTable_Changed;
                        // Runs after the handler is attached, so if ResumeChanged(true) raises
                        // Changed, the keys loaded here reach mainPreferencesTable_Changed.
                        applyCurrentSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Write-only and with no side effects: the stored table is used only when an Update of
        /// type ViewSpecific arrives.
        /// </summary>
        public PreferencesTable PreviewPreferencesTable
        {
            [DebuggerStepThrough]
            set
            {
                checkDisposed();
                _previewPreferencesTable = value;
            }
        }

        #region FlushSettings

        /// <summary>
        /// Reads the provider's current settings and copies only the global subset, which includes
        /// the order sizes, into the given table; a null table is ignored. This method does not
        /// call checkDisposed.
        /// </summary>
        public void SynchronizeGlobalSettings(PreferencesTable table)
        {
            if (table == null) { return; }

            SpreadMatrixCom.SSettings info = new SpreadMatrixCom.SSettings
            {
                type = SpreadMatrixCom.ESettingsType.None
            };

            _settingsProvider.GetSettingsInfo(ref info);
            table.SuspendChanged();
            applyGlobalSettings(table, info);
            table.ResumeChanged(true);
        }

        /// <summary>
        /// Sends a full export of the table to the provider. A null argument means the main table,
        /// and if that is also unset nothing is sent. It is called directly and from
        /// mainPreferencesTable_Changed.
        /// </summary>
        public void FlushSettings(PreferencesTable table)
        {
            if (table == null)
            {
                table = _mainPreferencesTable; 
            }
            if (table == null) { return; }

            // exportSettings throws ArgumentOutOfRangeException when an enum preference holds a
            // value its converter does not map, and in that case nothing reaches the provider.
            SpreadMatrixCom.SSettings settings = exportSettings(table);
            _settingsProvider.UpdateSettings(ref settings);
        }

        #endregion FlushSettings
        #endregion

        #region ISpreadMatrixSettingsConsumer Members
        /// <summary>
        /// Provider callback: ViewSpecific settings go to the preview table without the font size,
        /// and every other type goes to the main table. In both cases the view-specific and the
        /// global fields are applied.
        /// </summary>
        void SpreadMatrixCom.ISpreadMatrixSettingsConsumer.Update(ref SpreadMatrixCom.SSettings settings)
        {
            checkDisposed();
            applySettings(ref settings, settings.type == SpreadMatrixCom.ESettingsType.ViewSpecific);
        }

        /// <summary>
        /// Provider callback that reloads every group into the main table: view fields including
        /// the font size, global fields, order sizes, months and strategies. The finally block
        /// ensures ResumeChanged runs even when a converter or the Base64 decoding throws, so the
        /// table is not left suspended.
        /// </summary>
        void SpreadMatrixCom.ISpreadMatrixSettingsConsumer.OnAccountChanged(ref SpreadMatrixCom.SSettings settings)
        {
            checkDisposed();
            try
            {
                _mainPreferencesTable.SuspendChanged();

                applyViewSpecificSettings(_mainPreferencesTable, settings, false);
                applyGlobalSettings(_mainPreferencesTable, settings);
                readCommodityDependentPreferences(_mainPreferencesTable, settings);

                _mainPreferencesTable.SetPreference(PreferencesKey.Months, Convert.FromBase64String(settings.months));
                _mainPreferencesTable.SetPreference(PreferencesKey.SpreadStrategies, DeserializeStrategies(settings.strategies));
            }
            finally
            {
                _mainPreferencesTable.ResumeChanged(true);
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Disposes allocated resources.
        /// </summary>
        public void Dispose()
        {
            // A second Dispose throws ObjectDisposedException, so the COM object is not released
            // twice.
            checkDisposed();

            // Unsubscribes while the COM reference is still held, then releases it.
            ICProvidersUtils.UnsubscribeConsumer(_settingsProvider, this);
            ICProvidersUtils.ReleaseCOMObject(ref _settingsProvider);

            // Going through the setters detaches the Changed handler from the main table; both
            // setters call checkDisposed, which is why _isDisposed is set only afterwards.
            PreviewPreferencesTable = null;
            SpreadMatrixPreferencesTable = null;

            _isDisposed = true;
        }
        #endregion

        /// <summary>
        /// Builds the contract name from the stored commodities. When both are set and differ, they
        /// are joined with a hyphen in the order given by string.Compare, so the result is the same
        /// whichever side each came from: ("B","A") and ("A","B") both give "A-B". Equal
        /// commodities give that single name, and a lone commodity is returned as it is.
        /// </summary>
        private string getCurrentContract()
        {
            if (!string.IsNullOrEmpty(_firstCommodity) && !string.IsNullOrEmpty(_secondCommodity))
            {
                if (_firstCommodity == _secondCommodity) { return _firstCommodity; }

                return (string.Compare(_firstCommodity, _secondCommodity) >= 0)
                           ? _secondCommodity + "-" + _firstCommodity
                           : _firstCommodity + "-" + _secondCommodity;
            }

            // At this point at least one is empty; an empty first returns the second, which is
            // itself empty when neither is set.
            if (string.IsNullOrEmpty(_firstCommodity)) { return _secondCommodity; }

            // Here the first is non-empty, so the second must be empty and the first alone is the
            // contract.
            return string.IsNullOrEmpty(_secondCommodity) ? _firstCommodity : string.Empty;
        }

        /// <summary>
        /// Checks that object is not disposed.
        /// </summary>
        /// <exception cref="ObjectDisposedException">Thrown if object is disposed.</exception>
        private void checkDisposed()
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException("SettingsManager");
            }
        }

        /// <summary>
        /// Shared by Update and applyCurrentSettings. It picks the preview or main table, and when
        /// that table is not assigned yet it logs a warning and drops the settings instead of
        /// throwing. Both field groups are applied between one SuspendChanged and
        /// ResumeChanged(true).
        /// </summary>
        private void applySettings(ref SpreadMatrixCom.SSettings settings, bool isPreviewSettings)
        {
            PreferencesTable currentTable = isPreviewSettings ? _previewPreferencesTable : _mainPreferencesTable;
            if (currentTable == null)
            {
                Log.Warn("[SettingsManager] Settings could not be applied. IsPreviewSettings: {0}.", isPreviewSettings);
                return;
            }

            currentTable.SuspendChanged();
            applyViewSpecificSettings(currentTable, settings, isPreviewSettings);
            applyGlobalSettings(currentTable, settings);
            currentTable.ResumeChanged(true);
        }

        /// <summary>
        /// Copies the six quick order-size values, in qtyBtnVal0 to qtyBtnVal5 order, and the
        /// default order size into the table, passing true to both updates. It runs on contract
        /// changes and as part of applyGlobalSettings.
        /// </summary>
        private static void readCommodityDependentPreferences(PreferencesTable table, SpreadMatrixCom.SSettings settings)
        {
            decimal[] instantOrderSizes = new[]
            {
                settings.qtyBtnVal0, settings.qtyBtnVal1, settings.qtyBtnVal2,
                settings.qtyBtnVal3, settings.qtyBtnVal4, settings.qtyBtnVal5
            };
            table.UpdatePredefinedOrderSizes(instantOrderSizes, true);
            table.UpdateDefaultOrderSize(settings.defaultOrderSize, true);
        }

        /// <summary>
        /// Converts the per-view fields of SSettings into preferences, with any non-zero short flag
        /// becoming true. Each enum converter throws ArgumentOutOfRangeException for a value it
        /// does not map, which stops the rest of this method.
        /// </summary>
        private static void applyViewSpecificSettings(PreferencesTable prefTable, SpreadMatrixCom.SSettings settings, bool isPreviewSettings)
        {
            prefTable.SetPreference(PreferencesKey.ColorTheme, fromSMColorTheme(settings.colorTheme));

            //Outrights
            prefTable.SetPreference(PreferencesKey.OutrightHorizontal, settings.areHorizontalOutrightsVisible != 0);
            prefTable.SetPreference(PreferencesKey.OutrightVertical, settings.areVerticalOutrightsVisible != 0);
            prefTable.SetPreference(PreferencesKey.ShowColumnHeaders, settings.showColumnHeaders != 0);

            prefTable.SetPreference(PreferencesKey.PriceDisplaySetting, fromEPriceDisplay(settings.showPrices));

            // Skipping the font-size setting to be applied.
            if (!isPreviewSettings)
            {
                // Only main-table loads set the font size; a preview table keeps whatever font
                // size it already had.
                prefTable.SetPreference(PreferencesKey.FontSize, fromEFontSize(settings.fontSize));
            }
            prefTable.SetPreference(PreferencesKey.Orientation, fromELayoutType(settings.abLayout));
            prefTable.SetPreference(PreferencesKey.ShowLmt, settings.showLMTButtons != 0);
            prefTable.SetPreference(PreferencesKey.ShowMkt, settings.showMKTButtons != 0);
            prefTable.SetPreference(PreferencesKey.CancelOrdersByRightClick, settings.cancelOrdersByRightClick != 0);
            prefTable.SetPreference(PreferencesKey.TradedVolumeDisplaySetting, nativeTradedVolumeDisplayFromSettings(settings));

            // orderButtonColors must hold at least 14 entries. The 14 slots feed 18 keys: in the
            // Open and Trigger states the limit buttons reuse the plain Bid and Offer slots (4/5
            // and 12/13), while the market buttons have their own slots. For example, slot 4
            // colors both Bid/Open and BidLimit/Open. Dictionary.Add throws on a repeated key, so
            // each scheme/state pair appears only once.
            Dictionary<ButtonColorKey, Color> colorDictionary = new Dictionary<ButtonColorKey, Color>();

            // Each slot is in the provider's byte order; adjustColorFrom reorders it and forces
            // full opacity before Color.FromArgb.
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.Bid, WorkingOrdersState.None), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[0])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.Offer, WorkingOrdersState.None), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[1])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.BidLimit, WorkingOrdersState.None), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[2])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.OfferLimit, WorkingOrdersState.None), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[3])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.BidMarket, WorkingOrdersState.None), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[6])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.OfferMarket, WorkingOrdersState.None), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[7])));

            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.Bid, WorkingOrdersState.Open), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[4])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.Offer, WorkingOrdersState.Open), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[5])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.BidLimit, WorkingOrdersState.Open), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[4])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.OfferLimit, WorkingOrdersState.Open), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[5])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.BidMarket, WorkingOrdersState.Open), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[8])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.OfferMarket, WorkingOrdersState.Open), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[9])));

            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.Bid, WorkingOrdersState.Trigger), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[12])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.Offer, WorkingOrdersState.Trigger), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[13])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.BidLimit, WorkingOrdersState.Trigger), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[12])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.OfferLimit, WorkingOrdersState.Trigger), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[13])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.BidMarket, WorkingOrdersState.Trigger), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[10])));
            colorDictionary.Add(new ButtonColorKey(ButtonFaceColorScheme.OfferMarket, WorkingOrdersState.Trigger), Color.FromArgb(adjustColorFrom(settings.orderButtonColors[11])));

            prefTable.UpdateButtonColors(colorDictionary);

            // Native and synthetic coloring are each rebuilt from two separate short flags into an
            // EDataColorings flag set.
            prefTable.SetPreference(PreferencesKey.NativeColoring, nativeDataColoringFromSettings(settings));
            prefTable.SetPreference(PreferencesKey.SyntheticColoring, synthDataColoringFromSettings(settings));

            prefTable.SetPreference(PreferencesKey.NetChangeColoring, settings.displayNetChange != 0);
        }

        /// <summary>
        /// Applies the fields shared by all views: button behavior and style, the removal warning,
        /// DOM type and the open-position options. Through readCommodityDependentPreferences it
        /// also applies the order sizes, so every global apply includes them.
        /// </summary>
        private static void applyGlobalSettings(PreferencesTable prefTable, SpreadMatrixCom.SSettings settings)
        {
            prefTable.SetPreference(PreferencesKey.OrderSizeButtonBehavior, fromEOrderSizeButtonsBehavior(settings.buttonBehavior));
            prefTable.SetPreference(PreferencesKey.ButtonsStyle, fromEButtonsStyle(settings.buttonsStyle));
            prefTable.SetPreference(PreferencesKey.ShowWarning, settings.showWarningOnRemove != 0);
            prefTable.SetPreference(PreferencesKey.DOMType, fromEDOMType(settings.domType));
            prefTable.SetPreference(PreferencesKey.ShowOpenPosForSpread, settings.showOpenPositionForSpreads != 0);
            prefTable.SetPreference(PreferencesKey.CombinedNetPositionsForSpreads, settings.showCombinedNetPosition != 0);

            readCommodityDependentPreferences(prefTable, settings);
        }

        /// <summary>
        /// Requests the provider's settings with type None and applies them to the main table as
        /// non-preview settings, so the font size is included; only the main table setter calls
        /// this, after the new table is hooked.
        /// </summary>
        private void applyCurrentSettings()
        {
            var settingsInfo = new SpreadMatrixCom.SSettings { type = SpreadMatrixCom.ESettingsType.None };
            _settingsProvider.GetSettingsInfo(ref settingsInfo);
            applySettings(ref settingsInfo, false);
        }

        #region FlushSettings

        /// <summary>
        /// Transform Editable user settings into COM settings data structure
        /// </summary>
        /// <returns>Settings data structure, containing user settings.</returns>
        private static SpreadMatrixCom.SSettings exportSettings(PreferencesTable prefTable)
        {
            // Builds a new structure from the table, and fields not assigned below keep their
            // default values. Boolean preferences become shorts of 1 or 0.
            var settings = new SpreadMatrixCom.SSettings { displayNetChange = (short) (prefTable.GetPreference<bool>(PreferencesKey.NetChangeColoring) ? 1 : 0) };

            // Strategies are bit-serialized and then Base64-encoded, and months are
            // Base64-encoded, matching the decoding in SetCommodities and OnAccountChanged. The
            // Months preference must be a non-null byte array, because Convert.ToBase64String
            // rejects null.
            settings.strategies = SerializeStrategies(prefTable.GetPreference<SpreadStrategy[]>(PreferencesKey.SpreadStrategies));
            settings.months = Convert.ToBase64String(prefTable.GetPreference<byte[]>(PreferencesKey.Months));
            settings.areHorizontalOutrightsVisible = (short)(prefTable.GetPreference<bool>(PreferencesKey.OutrightHorizontal) ? 1 : 0);
            settings.areVerticalOutrightsVisible = (short)(prefTable.GetPreference<bool>(PreferencesKey.OutrightVertical) ? 1 : 0);
            settings.buttonBehavior = toEOrderSizeButtonsBehavior(prefTable.GetPreference<EOrderSizeButtonsBehavior>(PreferencesKey.OrderSizeButtonBehavior));
            settings.colorTheme = toSMColorTheme(prefTable.GetPreference<EColorTheme>(PreferencesKey.ColorTheme));
            settings.fontSize = toEFontSize(prefTable.GetPreference<EFontSize>(PreferencesKey.FontSize));
            settings.buttonsStyle = toEButtonsStyle(prefTable.GetPreference<AppearanceStyle>(PreferencesKey.ButtonsStyle));
            settings.showThermometer = (short)(prefTable.GetPreference<bool>(PreferencesKey.ShowTradedVolumeCharts) ? 1 : 0);
            settings.showWarningOnRemove = (short)(prefTable.GetPreference<bool>(PreferencesKey.ShowWarning) ? 1 : 0);
            settings.showColumnHeaders = (short)(prefTable.GetPreference<bool>(PreferencesKey.ShowColumnHeaders) ? 1 : 0);
            settings.showOpenPositionForSpreads = (short)(prefTable.GetPreference<bool>(PreferencesKey.ShowOpenPosForSpread) ? 1 : 0);
            settings.showCombinedNetPosition = (short)(prefTable.GetPreference<bool>(PreferencesKey.CombinedNetPositionsForSpreads) ? 1 : 0);
            settings.defaultOrderSize = prefTable.DefaultOrderSize;
            settings.domType = toEDOMType(prefTable.GetPreference<EDOMType>(PreferencesKey.DOMType));
            settings.showLMTButtons = (short)(prefTable.GetPreference<bool>(PreferencesKey.ShowLmt) ? 1 : 0);
            settings.showMKTButtons = (short)(prefTable.GetPreference<bool>(PreferencesKey.ShowMkt) ? 1 : 0);
            settings.cancelOrdersByRightClick = (short)(prefTable.GetPreference<bool>(PreferencesKey.CancelOrdersByRightClick) ? 1 : 0);
            nativeTradedVolumeDisplayToSettings(ref settings, prefTable.GetPreference<ETradedVolumeDisplaySettings>(PreferencesKey.TradedVolumeDisplaySetting));
            settings.abLayout = toELayoutType(prefTable.GetPreference<Orientation>(PreferencesKey.Orientation));
            nativeDataColoringToSettings(ref settings, prefTable.GetPreference<EDataColorings>(PreferencesKey.NativeColoring));
            synthDataColoringToSettings(ref settings, prefTable.GetPreference<EDataColorings>(PreferencesKey.SyntheticColoring));

            // The 14 slots follow the layout read in applyViewSpecificSettings. Limit colors for
            // Open and Trigger are not written, because on reading they are taken from the Bid and
            // Offer slots. adjustColorTo drops each color's alpha and reorders its bytes.
            settings.orderButtonColors = new uint[14];

            settings.orderButtonColors[ 0] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.Bid, WorkingOrdersState.None).ToArgb());
            settings.orderButtonColors[ 1] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.Offer, WorkingOrdersState.None).ToArgb());
            settings.orderButtonColors[ 2] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.BidLimit, WorkingOrdersState.None).ToArgb());
            settings.orderButtonColors[ 3] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.OfferLimit, WorkingOrdersState.None).ToArgb());
            settings.orderButtonColors[ 6] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.BidMarket, WorkingOrdersState.None).ToArgb());
            settings.orderButtonColors[ 7] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.OfferMarket, WorkingOrdersState.None).ToArgb());

            settings.orderButtonColors[ 4] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.Bid, WorkingOrdersState.Open).ToArgb());
            settings.orderButtonColors[ 5] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.Offer, WorkingOrdersState.Open).ToArgb());
            settings.orderButtonColors[ 8] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.BidMarket, WorkingOrdersState.Open).ToArgb());
            settings.orderButtonColors[ 9] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.OfferMarket, WorkingOrdersState.Open).ToArgb());

            settings.orderButtonColors[12] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.Bid, WorkingOrdersState.Trigger).ToArgb());
            settings.orderButtonColors[13] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.Offer, WorkingOrdersState.Trigger).ToArgb());
            settings.orderButtonColors[10] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.BidMarket, WorkingOrdersState.Trigger).ToArgb());
            settings.orderButtonColors[11] = adjustColorTo((uint)prefTable.GetButtonColor(ButtonFaceColorScheme.OfferMarket, WorkingOrdersState.Trigger).ToArgb());

            settings.showPrices = toEPriceDisplay(prefTable.GetPreference<EPriceDisplay>(PreferencesKey.PriceDisplaySetting));

            var instantOrderSizes = prefTable.PredefinedOrderSizes;
            // A wrong length is reported through ErrorHandlingUtils.Assert; if execution
            // continues, the fixed sizes 1, 5, 10, 20, 50 and 100 are used instead of indexing the
            // array. An array of exactly six is copied in order.
            bool isInstantOrderSizesNumberCorrect = instantOrderSizes.Length == PREDEFINED_ORDER_SIZES_NUMBER;
            ErrorHandlingUtils.Assert(
                isInstantOrderSizesNumberCorrect,
                "Unexpected predefined order sizes array length: " + instantOrderSizes.Length);

            settings.qtyBtnVal0 = isInstantOrderSizesNumberCorrect ? instantOrderSizes[0] : 1;
            settings.qtyBtnVal1 = isInstantOrderSizesNumberCorrect ? instantOrderSizes[1] : 5;
            settings.qtyBtnVal2 = isInstantOrderSizesNumberCorrect ? instantOrderSizes[2] : 10;
            settings.qtyBtnVal3 = isInstantOrderSizesNumberCorrect ? instantOrderSizes[3] : 20;
            settings.qtyBtnVal4 = isInstantOrderSizesNumberCorrect ? instantOrderSizes[4] : 50;
            settings.qtyBtnVal5 = isInstantOrderSizesNumberCorrect ? instantOrderSizes[5] : 100;

            // None is also the type used when requesting settings, and Update treats any type
            // other than ViewSpecific as main-table settings.
            settings.type = SpreadMatrixCom.ESettingsType.None;

            return settings;
        }
        #endregion FlushSettings
        
        /// <summary>
        /// Handles the Changed event,
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data holding the changed keys.</param>
        private void mainPreferencesTable_Changed(object sender, CumulativeEventArgs<PreferencesKey> e)
        {
            // Only outright visibility, the removal warning, months and strategies trigger an
            // immediate export of the whole main table; other keys stay in the table until
            // something calls FlushSettings.
            if (e.ChangedKeys.Contains(PreferencesKey.OutrightHorizontal) ||
                e.ChangedKeys.Contains(PreferencesKey.OutrightVertical) ||
                e.ChangedKeys.Contains(PreferencesKey.ShowWarning) ||
                e.ChangedKeys.Contains(PreferencesKey.Months) ||
                e.ChangedKeys.Contains(PreferencesKey.SpreadStrategies))
            {
                FlushSettings(_mainPreferencesTable);
            }

            // Toggling SyntheticReversed switches the provider's current commodity, with true
            // selecting the second commodity and false the first; this handler leaves the contract
            // set by SetCommodities unchanged.
            if (e.ChangedKeys.Contains(PreferencesKey.SyntheticReversed))
            {
                string targetCommodity = _mainPreferencesTable.GetPreference<bool>(PreferencesKey.SyntheticReversed)
                                             ? _secondCommodity
                                             : _firstCommodity;

                _settingsProvider.SetCurrentCommodity(targetCommodity);
            }
        }

        /// <summary>
        /// Writes the strategy list through a BitWriter and returns its bytes as Base64 for the
        /// strategies field of SSettings.
        /// </summary>
        private static string SerializeStrategies(SpreadStrategy[] filter)
        {
            IBitWriter iBitWriter = new BitWriter();
            SerializationUtils.SerializeSpreadStrategyList(iBitWriter, filter);

            return Convert.ToBase64String(iBitWriter.Bytes);
        }

        /// <summary>
        /// Reverses SerializeStrategies. Null or empty input gives a null array rather than an
        /// empty one, and malformed Base64 makes Convert.FromBase64String throw FormatException.
        /// </summary>
        private static SpreadStrategy[] DeserializeStrategies(string base64String)
        {
            if (string.IsNullOrEmpty(base64String)) { return null; }
            return SerializationUtils.DeserializeSpreadStrategyList(new BitReader(Convert.FromBase64String(base64String)));
        }

        #region Converters
        #region Enums
        /// <summary>
        /// The local and COM theme enums name their pairs differently: Ice/Black, Alternate/White,
        /// BlackWhite/Gray and Gray/White_Gray. Any other value throws ArgumentOutOfRangeException,
        /// which stops exportSettings.
        /// </summary>
        private static SpreadMatrixCom.EColorTheme toSMColorTheme(EColorTheme theme)
        {
            switch (theme)
            {

                #region SMColorTheme2CColorTheme
                case EColorTheme.Ice:
                    return SpreadMatrixCom.EColorTheme.Black;

                case EColorTheme.Alternate:
                    return SpreadMatrixCom.EColorTheme.White;

                case EColorTheme.BlackWhite:
                    return SpreadMatrixCom.EColorTheme.Gray;

                case EColorTheme.Gray:
                    return SpreadMatrixCom.EColorTheme.White_Gray;
                #endregion SMColorTheme2CColorTheme

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Exact inverse of toSMColorTheme, so a theme read and then written comes back unchanged;
        /// note that COM Gray becomes local BlackWhite while local Gray comes from COM White_Gray.
        /// </summary>
        private static EColorTheme fromSMColorTheme(SpreadMatrixCom.EColorTheme theme)
        {
            switch (theme)
            {
                #region CColorTheme2SMColorTheme
                case SpreadMatrixCom.EColorTheme.Black:
                    return EColorTheme.Ice;

                case SpreadMatrixCom.EColorTheme.White:
                    return EColorTheme.Alternate;

                case SpreadMatrixCom.EColorTheme.Gray:
                    return EColorTheme.BlackWhite;

                case SpreadMatrixCom.EColorTheme.White_Gray:
                    return EColorTheme.Gray;
            #endregion CColorTheme2SMColorTheme

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The three button styles map one-to-one by name; any other value throws and stops the
        /// export.
        /// </summary>
        private static SpreadMatrixCom.EButtonsStyle toEButtonsStyle(AppearanceStyle style)
        {
            switch (style)
            {
                case AppearanceStyle.VistaBlack:
                    return SpreadMatrixCom.EButtonsStyle.VistaBlack;

                case AppearanceStyle.XP3D:
                    return SpreadMatrixCom.EButtonsStyle.XP3D;

                case AppearanceStyle.XPFlat:
                    return SpreadMatrixCom.EButtonsStyle.XPFlat;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Inverse of toEButtonsStyle; an unmapped COM value throws and stops applyGlobalSettings.
        /// </summary>
        private static AppearanceStyle fromEButtonsStyle(SpreadMatrixCom.EButtonsStyle style)
        {
            switch (style)
            {
                case SpreadMatrixCom.EButtonsStyle.VistaBlack:
                    return AppearanceStyle.VistaBlack;

                case SpreadMatrixCom.EButtonsStyle.XP3D:
                    return AppearanceStyle.XP3D;

                case SpreadMatrixCom.EButtonsStyle.XPFlat:
                    return AppearanceStyle.XPFlat;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The two behaviors map by name; any other value throws and stops the export.
        /// </summary>
        private static SpreadMatrixCom.EOrderSizeButtonsBehavior toEOrderSizeButtonsBehavior(EOrderSizeButtonsBehavior value)
        {
            switch (value)
            {
                case EOrderSizeButtonsBehavior.UpDown:
                    return SpreadMatrixCom.EOrderSizeButtonsBehavior.UpDown;

                case EOrderSizeButtonsBehavior.Buttons:
                    return SpreadMatrixCom.EOrderSizeButtonsBehavior.Buttons;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Inverse of toEOrderSizeButtonsBehavior, with the same throw for unmapped values.
        /// </summary>
        private static EOrderSizeButtonsBehavior fromEOrderSizeButtonsBehavior(SpreadMatrixCom.EOrderSizeButtonsBehavior value)
        {
            switch (value)
            {
                case SpreadMatrixCom.EOrderSizeButtonsBehavior.UpDown:
                    return EOrderSizeButtonsBehavior.UpDown;

                case SpreadMatrixCom.EOrderSizeButtonsBehavior.Buttons:
                    return EOrderSizeButtonsBehavior.Buttons;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Each local size maps to the COM member with the 1 suffix, except Auto, which keeps its
        /// name; an unmapped value throws.
        /// </summary>
        private static SpreadMatrixCom.EFontSize toEFontSize(EFontSize value)
        {
            switch (value)
            {
                case EFontSize.Large:
                    return SpreadMatrixCom.EFontSize.Large1;

                case EFontSize.Auto:
                    return SpreadMatrixCom.EFontSize.Auto;

                case EFontSize.ExtraLarge:
                    return SpreadMatrixCom.EFontSize.ExtraLarge1;

                case EFontSize.Largest:
                    return SpreadMatrixCom.EFontSize.Largest1;

                case EFontSize.VeryLarge:
                    return SpreadMatrixCom.EFontSize.VeryLarge1;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Inverse of toEFontSize; reached only for main-table loads, since preview loads skip the
        /// font size.
        /// </summary>
        private static EFontSize fromEFontSize(SpreadMatrixCom.EFontSize value)
        {
            switch (value)
            {
                case SpreadMatrixCom.EFontSize.Large1:
                    return EFontSize.Large;

                case SpreadMatrixCom.EFontSize.Auto:
                    return EFontSize.Auto;

                case SpreadMatrixCom.EFontSize.ExtraLarge1:
                    return EFontSize.ExtraLarge;

                case SpreadMatrixCom.EFontSize.Largest1:
                    return EFontSize.Largest;

                case SpreadMatrixCom.EFontSize.VeryLarge1:
                    return EFontSize.VeryLarge;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only the two-column name differs: TwoColumns on this side, TwoColumn on the COM side.
        /// </summary>
        private static SpreadMatrixCom.EDOMType toEDOMType(EDOMType value)
        {
            switch (value)
            {
                case EDOMType.OneColumnBid:
                    return SpreadMatrixCom.EDOMType.OneColumnBid;

                case EDOMType.OneColumnOffer:
                    return SpreadMatrixCom.EDOMType.OneColumnOffer;

                case EDOMType.TwoColumns:
                    return SpreadMatrixCom.EDOMType.TwoColumn;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Inverse of toEDOMType, with the same throw for unmapped values.
        /// </summary>
        private static EDOMType fromEDOMType(SpreadMatrixCom.EDOMType value)
        {
            switch (value)
            {
                case SpreadMatrixCom.EDOMType.OneColumnBid:
                    return EDOMType.OneColumnBid;

                case SpreadMatrixCom.EDOMType.OneColumnOffer:
                    return EDOMType.OneColumnOffer;

                case SpreadMatrixCom.EDOMType.TwoColumn:
                    return EDOMType.TwoColumns;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A value that matches neither case leaves the switch and reaches the throw after it.
        /// </summary>
        private static SpreadMatrixCom.ELayoutType toELayoutType(Orientation value)
        {
            switch (value)
            {
                case Orientation.Horizontal:
                    return SpreadMatrixCom.ELayoutType.LayoutHorizontal;

                case Orientation.Vertical:
                    return SpreadMatrixCom.ELayoutType.LayoutVertical;
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Combines two short flags into a flag set. For example, colorizeNativePrices 1 and
        /// colorizeNativeVolumes 0 give Price; both non-zero give Price | Volume; both zero give
        /// None.
        /// </summary>
        private static EDataColorings nativeDataColoringFromSettings(SpreadMatrixCom.SSettings settings)
        {
            var result = EDataColorings.None;

            if (settings.colorizeNativePrices != 0)
            {
                result |= EDataColorings.Price;
            }

            if (settings.colorizeNativeVolumes != 0)
            {
                result |= EDataColorings.Volume;
            }

            return result;
        }

        /// <summary>
        /// Inverse of nativeDataColoringFromSettings: each bit becomes a short of 1 or 0, so Price
        /// | Volume sets both fields to 1 and None sets both to 0.
        /// </summary>
        private static void nativeDataColoringToSettings(ref SpreadMatrixCom.SSettings settings, EDataColorings nativeDataColoring)
        {
            settings.colorizeNativeVolumes = (short)(((nativeDataColoring & EDataColorings.Volume) == EDataColorings.Volume) ? 1 : 0);
            settings.colorizeNativePrices = (short)(((nativeDataColoring & EDataColorings.Price) == EDataColorings.Price) ? 1 : 0);
        }

        /// <summary>
        /// Same pattern for traded volume: showGraphicTradedVolume adds Graphic and
        /// showNumericTradedVolume adds Numeric, so both non-zero give Graphic | Numeric.
        /// </summary>
        private static ETradedVolumeDisplaySettings nativeTradedVolumeDisplayFromSettings(SpreadMatrixCom.SSettings settings)
        {
            ETradedVolumeDisplaySettings result = ETradedVolumeDisplaySettings.None;

            if (settings.showGraphicTradedVolume != 0)
            {
                result |= ETradedVolumeDisplaySettings.Graphic;
            }

            if (settings.showNumericTradedVolume != 0)
            {
                result |= ETradedVolumeDisplaySettings.Numeric;
            }

            return result;
        }

        /// <summary>
        /// Writes each flag back as 1 or 0; for example, Numeric alone gives
        /// showGraphicTradedVolume 0 and showNumericTradedVolume 1.
        /// </summary>
        private static void nativeTradedVolumeDisplayToSettings(ref SpreadMatrixCom.SSettings settings, ETradedVolumeDisplaySettings tradedVolumeDisplaySettings)
        {
            settings.showGraphicTradedVolume = (short)(((tradedVolumeDisplaySettings & ETradedVolumeDisplaySettings.Graphic) == ETradedVolumeDisplaySettings.Graphic) ? 1 : 0);
            settings.showNumericTradedVolume = (short)(((tradedVolumeDisplaySettings & ETradedVolumeDisplaySettings.Numeric) == ETradedVolumeDisplaySettings.Numeric) ? 1 : 0);
        }

        /// <summary>
        /// Same as the native variant, but reads the synthetic price and volume flags.
        /// </summary>
        private static EDataColorings synthDataColoringFromSettings(SpreadMatrixCom.SSettings settings)
        {
            var result = EDataColorings.None;

            if (settings.colorizeSynthPrices != 0)
            {
                result |= EDataColorings.Price;
            }

            if (settings.colorizeSynthVolumes != 0)
            {
                result |= EDataColorings.Volume;
            }

            return result;
        }

        /// <summary>
        /// Inverse of synthDataColoringFromSettings, writing the synthetic volume and price flags
        /// as 1 or 0.
        /// </summary>
        private static void synthDataColoringToSettings(ref SpreadMatrixCom.SSettings settings, EDataColorings synthDataColoring)
        {
            settings.colorizeSynthVolumes = (short)(((synthDataColoring & EDataColorings.Volume) == EDataColorings.Volume) ? 1 : 0);
            settings.colorizeSynthPrices = (short)(((synthDataColoring & EDataColorings.Price) == EDataColorings.Price) ? 1 : 0);
        }

        /// <summary>
        /// Inverse of toELayoutType; unmatched values fall through to the throw after the switch.
        /// </summary>
        private static Orientation fromELayoutType(SpreadMatrixCom.ELayoutType value)
        {
            switch (value)
            {
                case SpreadMatrixCom.ELayoutType.LayoutVertical:
                    return Orientation.Vertical;

                case SpreadMatrixCom.ELayoutType.LayoutHorizontal:
                    return Orientation.Horizontal;
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// The four price sources map by name, and fromEPriceDisplay is the exact inverse; both
        /// throw on any other value.
        /// </summary>
        private static SpreadMatrixCom.EUsedPriceType toEPriceDisplay(EPriceDisplay value)
        {
            switch (value)
            {
                case EPriceDisplay.Close:
                    return SpreadMatrixCom.EUsedPriceType.Close;

                case EPriceDisplay.Settle:
                    return SpreadMatrixCom.EUsedPriceType.Settle;

                case EPriceDisplay.Market:
                    return SpreadMatrixCom.EUsedPriceType.Market;

                case EPriceDisplay.PriorSettle:
                    return SpreadMatrixCom.EUsedPriceType.PriorSettle;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static EPriceDisplay fromEPriceDisplay(SpreadMatrixCom.EUsedPriceType value)
        {
            switch (value)
            {
                case SpreadMatrixCom.EUsedPriceType.Close:
                    return EPriceDisplay.Close;

                case SpreadMatrixCom.EUsedPriceType.Settle:
                    return EPriceDisplay.Settle;

                case SpreadMatrixCom.EUsedPriceType.Market:
                    return EPriceDisplay.Market;

                case SpreadMatrixCom.EUsedPriceType.PriorSettle:
                    return EPriceDisplay.PriorSettle;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Converts to the 0xAARRGGBB layout that Color.FromArgb takes: it swaps the low and third
        /// bytes, keeps the middle byte, ignores the input's top byte and forces alpha to 0xFF.
        /// Example: 0x00336699 gives red 0x99, green 0x6600 and blue 0x330000, so the result is
        /// 0xFF996633. The cast binds before the shift, and blue is at most 0xFF0000, so the
        /// shifted value stays positive.
        /// </summary>
        private static int adjustColorFrom(uint colorref)
        {
            const int alpha = unchecked((int)0xff000000);
            uint red = colorref & 0xff;
            uint green = colorref & 0xff00;
            uint blue = colorref & 0xff0000;

            return alpha | ((int)red << 16) | (int)green | (int)blue >> 16;
        }

        /// <summary>
        /// Reverses adjustColorFrom for export: the low and third bytes of the ARGB value swap
        /// places, the middle byte stays and alpha is dropped. Example: 0xFF996633 gives 0x33
        /// &lt;&lt; 16, 0x6600 and 0x990000 &gt;&gt; 16, which is 0x00336699, so a round trip
        /// restores the original value apart from the forced alpha.
        /// </summary>
        private static uint adjustColorTo(uint color)
        {
            uint red = color & 0xff;
            uint green = color & 0xff00;
            uint blue = color & 0xff0000;

            return red << 16 | green | blue >> 16;
        }
        #endregion Enums
        #endregion Converters
    }
}
