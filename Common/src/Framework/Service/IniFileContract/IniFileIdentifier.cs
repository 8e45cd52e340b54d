namespace QUAREVIA.Framework.Service.IniFileContract
{
    /// <summary>
    /// Names the ini file a key belongs to.
    /// </summary>
    public enum IniFileIdentifier
    {
        Default
    }
}
