// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: one of its enums.
namespace SpreadMatrixLib
{
    /// <summary>
    /// Which settings an update carries.
    /// </summary>
    public enum ESettingsType
    {
        None,
        ViewSpecific
    }
}
