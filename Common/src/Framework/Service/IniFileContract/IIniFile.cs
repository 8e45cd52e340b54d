using System.Collections.Generic;

namespace QUAREVIA.Framework.Service.IniFileContract
{
    /// <summary>
    /// Reads and writes the keys of the application's ini files.
    /// </summary>
    public interface IIniFile
    {
        void SetValue(string sectionName, string keyName, string value, IniFileIdentifier fileId);

        string GetValue(string sectionName, string keyName, string defaultValue, IniFileIdentifier fileId);

        IDictionary<string, string> GetSectionEntries(string sectionName, IniFileIdentifier fileId);
    }
}
