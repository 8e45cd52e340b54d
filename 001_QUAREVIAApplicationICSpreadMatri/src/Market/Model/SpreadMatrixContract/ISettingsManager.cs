using QUAREVIA.Market.UI.Widget.SpreadMatrix;

namespace QUAREVIA.Market.Model.SpreadMatrixContract
{
    /// <summary>
    /// Carries the spread matrix's settings between the host and the widget's preferences tables.
    /// </summary>
    public interface ISettingsManager
    {
        /// <summary>
        /// Chooses the commodities whose contract's settings the main table shows.
        /// </summary>
        void SetCommodities(string first, string second);

        PreferencesTable SpreadMatrixPreferencesTable { set; }

        PreferencesTable PreviewPreferencesTable { set; }

        void SynchronizeGlobalSettings(PreferencesTable table);

        void FlushSettings(PreferencesTable table);
    }
}
