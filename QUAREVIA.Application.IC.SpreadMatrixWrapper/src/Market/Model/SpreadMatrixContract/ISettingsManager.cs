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

        /// <summary>
        /// Sets the main table; a new one is filled from the host's settings at once.
        /// </summary>
        PreferencesTable SpreadMatrixPreferencesTable { set; }

        /// <summary>
        /// Sets the table that view-specific updates go to.
        /// </summary>
        PreferencesTable PreviewPreferencesTable { set; }

        /// <summary>
        /// Reads the host's global settings into the table.
        /// </summary>
        void SynchronizeGlobalSettings(PreferencesTable table);

        /// <summary>
        /// Sends the table's settings to the host; null sends the main table's.
        /// </summary>
        void FlushSettings(PreferencesTable table);
    }
}
