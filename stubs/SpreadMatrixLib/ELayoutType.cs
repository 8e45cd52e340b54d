// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: one of its enums.
namespace SpreadMatrixLib
{
    /// <summary>
    /// The native layout of the outrights.
    /// </summary>
    public enum ELayoutType
    {
        LayoutHorizontal,
        LayoutVertical
    }
}
