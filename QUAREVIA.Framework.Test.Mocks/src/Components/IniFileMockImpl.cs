/*
 * Stands in for the ini file service in tests. Writes are not stored; each one is shown to the
 * user in a modal information box. Reads return fixed values, so a value passed to SetValue is
 * never seen by GetValue.
 */
using System;
using System.Collections.Generic;
using QUAREVIA.Framework.Service.IniFileContract;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace QUAREVIA.Framework.Test.Mocks.Components
{
    [ExcludeFromCodeCoverage]
    public sealed class IniFileMockImpl : IIniFile
    {
        #region IIniFile Members

        public void SetValue(string sectionName, string keyName, string value, IniFileIdentifier fileId)
        {
            string message = String.Format("Ini file {0}. Value on '[{1}] {2}' is set to {3}.", fileId, sectionName,
                                           keyName, value);
            // MessageBox.Show blocks until the box is closed, so a test that calls SetValue waits
            // for a click.
            MessageBox.Show(message, "IniFileMockImpl", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public string GetValue(string sectionName, string keyName, string defaultValue, IniFileIdentifier fileId)
        {
            // Every key in every file reads as "yes", and defaultValue is ignored, so callers
            // never get their fallback value.
            return "yes";
        }

        public IDictionary<string, string> GetSectionEntries(string sectionName, IniFileIdentifier fileId)
        {
            // A new empty dictionary is returned on each call, so every section looks empty.
            return new Dictionary<string, string>();
        }

        #endregion
    }
}
