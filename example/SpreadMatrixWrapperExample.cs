/*
 * Seeds a settings provider with global spread-matrix settings, writes a second set of order
 * sizes, months and strategies while contract "ZB-ZN" is current, clears the current contract, and
 * only then builds the settings manager over it. The rest of Run drives the manager through its
 * interface and prints what each step leaves in the host settings and the widget tables: attaching
 * a main and a preview table, switching commodity pairs, flushing, synchronizing, host update and
 * account notifications, table changes, and disposal. The helper read copies the provider's
 * current settings into a new struct by ref, and strategies encodes a strategy list as Base64
 * text.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using QUAREVIA.Application.IC.SpreadMatrixWrapper.ICDataConsumers;
using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Market.Model.SpreadMatrixContract;
using QUAREVIA.Market.Service.OrdPosTrkAdapterContract;
using QUAREVIA.Market.UI.Widget.SpreadMatrix;
using QUAREVIA.Market.UI.Widget.SpreadMatrix.Nugget;
using QUAREVIA.Market.UI.Widget.SpreadMatrix.Utility;
using SpreadMatrixCom = SpreadMatrixLib;

namespace QUAREVIA.Example
{
    /// <summary>
    /// Part 001: the spread-matrix settings bridge between the host (here the stand-in provider,
    /// with settings the example chose) and the widget's preferences tables.
    /// </summary>
    internal static class SpreadMatrixWrapperExample
    {
        #region Run

        public static void Run(string[] args)
        {
            // Routes Trace output to the console, so any trace messages written during the steps
            // appear between the numbered lines.
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
            // The provider expects 14 button colours; only the first two are set and the rest stay
            // zero. Step 3 prints entry 1 after the offer colour has been changed and flushed.
            var colors = new uint[14];
            colors[0] = 0x000080FF;
            colors[1] = 0x00FF0000;
            var provider = new SpreadMatrixCom.SpreadMatrixSettingsProvider(new SpreadMatrixCom.SSettings
            {
                colorTheme = SpreadMatrixCom.EColorTheme.Gray,
                fontSize = SpreadMatrixCom.EFontSize.VeryLarge1,
                abLayout = SpreadMatrixCom.ELayoutType.LayoutVertical,
                domType = SpreadMatrixCom.EDOMType.TwoColumn,
                orderButtonColors = colors,
                areHorizontalOutrightsVisible = 1,
                showWarningOnRemove = 1,
                qtyBtnVal0 = 1, qtyBtnVal1 = 2, qtyBtnVal2 = 3, qtyBtnVal3 = 4, qtyBtnVal4 = 5, qtyBtnVal5 = 6,
                defaultOrderSize = 2,
                months = Convert.ToBase64String(new byte[] { 3, 6 }),
            });
            // Taken before any contract is selected, so it holds the seeded global values.
            var global = read(provider);
            provider.SetCurrentContract("ZB-ZN");
            var contract = global;
            // Order sizes, default size, months and strategies are the fields given contract
            // values. Step 2 prints these after switching to ZN/ZB, which shows which set the
            // table received.
            contract.qtyBtnVal0 = 10;
            contract.qtyBtnVal5 = 60;
            contract.defaultOrderSize = 20;
            contract.months = Convert.ToBase64String(new byte[] { 9, 12 });
            contract.strategies = strategies(SpreadStrategy.Butterfly, SpreadStrategy.Condor);
            // Written while "ZB-ZN" is current. Resetting the contract right after means the
            // manager is created with no contract selected.
            provider.UpdateSettings(ref contract);
            provider.SetCurrentContract("");

            // Kept as the concrete type for the Dispose calls at the end. Every other step goes
            // through the interface.
            var manager = new SettingsManager(provider);
            ISettingsManager settings = manager;
            var main = new PreferencesTable();
            // Counts Changed events on the main table. It is reset to zero before the account
            // change, so the second count covers only that notification.
            var changes = 0;
            main.Changed += (s, e) => changes++;
            settings.SpreadMatrixPreferencesTable = main;
            // The bid colour is printed as ARGB hex through ToArgb. The size list and default size
            // are read from the table, not from the host.
            Console.WriteLine("1. main table: theme {0}, font {1}, layout {2}, horizontal outrights {3}, bid colour {4:X8}, sizes {5}, default {6}", main.GetPreference<EColorTheme>(PreferencesKey.ColorTheme), main.GetPreference<EFontSize>(PreferencesKey.FontSize), main.GetPreference<System.Windows.Forms.Orientation>(PreferencesKey.Orientation), main.GetPreference<bool>(PreferencesKey.OutrightHorizontal), main.GetButtonColor(ButtonFaceColorScheme.Bid, WorkingOrdersState.None).ToArgb(), string.Join(" ", main.PredefinedOrderSizes), main.DefaultOrderSize);
            // Attaches the same table a second time, so the printed count covers both attachments.
            settings.SpreadMatrixPreferencesTable = main;
            var preview = new PreferencesTable();
            // The preview table's theme is printed right away and again in step 5, after a
            // view-specific host update.
            settings.PreviewPreferencesTable = preview;
            Console.WriteLine("   attached again: {0} Changed in all; preview only stored: theme {1}", changes, preview.GetPreference<EColorTheme>(PreferencesKey.ColorTheme));

            // Prints the provider's current commodity and contract afterwards, which can be
            // compared with the "ZB-ZN" key used when seeding.
            settings.SetCommodities("ZN", "ZB");
            Console.WriteLine("2. ZN/ZB: host commodity {0}, contract {1}; sizes {2}, months {3}, strategies {4}", provider.CurrentCommodity, provider.CurrentContract, string.Join(" ", main.PredefinedOrderSizes), string.Join(" ", main.GetPreference<byte[]>(PreferencesKey.Months)), string.Join(" ", main.GetPreference<SpreadStrategy[]>(PreferencesKey.SpreadStrategies)));
            // The three pairs try a null second commodity, two identical commodities and two empty
            // ones, printing the host contract after each.
            foreach (var pair in new[] { new[] { "CL", null }, new[] { "ES", "ES" }, new[] { "", "" } })
            {
                settings.SetCommodities(pair[0], pair[1]);
                Console.WriteLine("   \"{0}\"/\"{1}\": host contract {2}", pair[0], pair[1], provider.CurrentContract);
            }

            // Restores the ZN/ZB pair before the flushes below.
            settings.SetCommodities("ZN", "ZB");
            // Both the theme and the offer colour are changed while Changed is suspended, so the
            // table already holds both values when FlushSettings(null) runs.
            main.SuspendChanged();
            main.SetPreference(PreferencesKey.ColorTheme, EColorTheme.Alternate);
            main.UpdateButtonColors(new System.Collections.Generic.Dictionary<ButtonColorKey, Color> { { new ButtonColorKey(ButtonFaceColorScheme.Offer, WorkingOrdersState.None), Color.FromArgb(0x12, 0x34, 0x56) } });
            main.ResumeChanged(false);
            settings.FlushSettings(null);
            var stored = read(provider);
            // The host settings are read back rather than the table, so this line shows what the
            // flush wrote.
            Console.WriteLine("3. flushed main: host theme {0}, offer COLORREF {1:X8}, sizes {2}", stored.colorTheme, stored.orderButtonColors[1], stored.qtyBtnVal5);
            var odd = new PreferencesTable();
            odd.UpdatePredefinedOrderSizes(new decimal[] { 7, 8, 9 }, true);
            settings.FlushSettings(odd);
            stored = read(provider);
            Console.WriteLine("   three sizes sent as {0} {1} {2} {3} {4} {5}", stored.qtyBtnVal0, stored.qtyBtnVal1, stored.qtyBtnVal2, stored.qtyBtnVal3, stored.qtyBtnVal4, stored.qtyBtnVal5);
            // Flushing main again puts its values back into the host after the odd table's sizes.
            settings.FlushSettings(main);

            var other = new PreferencesTable();
            // A fresh table is synchronized, so every value printed comes from the host or the
            // table's defaults. The theme shows whether it belongs to the global set.
            settings.SynchronizeGlobalSettings(other);
            Console.WriteLine("4. global settings read: buttons {0}, DOM {1}, show warning {2}, theme left {3}", other.GetPreference<EOrderSizeButtonsBehavior>(PreferencesKey.OrderSizeButtonBehavior), other.GetPreference<EDOMType>(PreferencesKey.DOMType), other.GetPreference<bool>(PreferencesKey.ShowWarning), other.GetPreference<EColorTheme>(PreferencesKey.ColorTheme));

            // Raised while the preview table is attached. Step 5 prints the preview's theme and
            // font afterwards.
            provider.RaiseUpdate(SpreadMatrixCom.ESettingsType.ViewSpecific);
            Console.WriteLine("5. view-specific update to preview: theme {0}, font kept {1}", preview.GetPreference<EColorTheme>(PreferencesKey.ColorTheme), preview.GetPreference<EFontSize>(PreferencesKey.FontSize));
            settings.PreviewPreferencesTable = null;
            // The same update is raised with no preview table, and nothing is printed. Any effect
            // shows only as trace output or an exception.
            provider.RaiseUpdate(SpreadMatrixCom.ESettingsType.ViewSpecific);
            var account = read(provider);
            account.colorTheme = SpreadMatrixCom.EColorTheme.Black;
            account.showWarningOnRemove = 0;
            account.months = Convert.ToBase64String(new byte[] { 1 });
            // Theme, warning flag and months are changed in the host before the account-change
            // notification, so step 5's second line shows which of them reach the main table.
            provider.UpdateSettings(ref account);
            changes = 0;
            provider.RaiseAccountChanged();
            Console.WriteLine("   account changed: {0} Changed; theme {1}, show warning {2}, months {3}", changes, main.GetPreference<EColorTheme>(PreferencesKey.ColorTheme), main.GetPreference<bool>(PreferencesKey.ShowWarning), string.Join(" ", main.GetPreference<byte[]>(PreferencesKey.Months)));

            main.SetPreference(PreferencesKey.OutrightVertical, true);
            // Reads the host directly with no flush in between, so it shows whether a table change
            // alone reaches the host.
            Console.WriteLine("6. vertical outrights on: host has {0}", read(provider).areVerticalOutrightsVisible);
            // The host commodity is printed after setting the flag and again after clearing it.
            main.SetPreference(PreferencesKey.SyntheticReversed, true);
            Console.WriteLine("   reversed: host commodity {0}", provider.CurrentCommodity);
            main.SetPreference(PreferencesKey.SyntheticReversed, false);
            Console.WriteLine("   not reversed: host commodity {0}", provider.CurrentCommodity);

            manager.Dispose();
            provider.RaiseUpdate(SpreadMatrixCom.ESettingsType.None);
            try
            {
                manager.Dispose();
            }
            catch (ObjectDisposedException e)
            {
                Console.WriteLine("7. disposed: the host no longer calls it; again: {0}", e.GetType().Name);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Fills a new struct through GetSettingsInfo by ref and returns it. Each call gives a
        /// separate snapshot of the host's current settings.
        /// </summary>
        private static SpreadMatrixCom.SSettings read(SpreadMatrixCom.SpreadMatrixSettingsProvider provider)
        {
            var settings = new SpreadMatrixCom.SSettings();
            provider.GetSettingsInfo(ref settings);
            return settings;
        }

        private static string strategies(params SpreadStrategy[] list)
        {
            // Serializes the list with the widget's own serializer and Base64-encodes the bytes,
            // the same text form used for the months field.
            var writer = new BitWriter();
            SerializationUtils.SerializeSpreadStrategyList(writer, list);
            return Convert.ToBase64String(writer.Bytes);
        }

        #endregion
    }
}
