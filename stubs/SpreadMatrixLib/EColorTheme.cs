// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: one of its enums.
namespace SpreadMatrixLib
{
    /// <summary>
    /// The native colour themes.
    /// </summary>
    public enum EColorTheme
    {
        Black,
        White,
        Gray,
        White_Gray
    }
}
