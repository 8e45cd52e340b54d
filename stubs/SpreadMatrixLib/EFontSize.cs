// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: one of its enums.
namespace SpreadMatrixLib
{
    /// <summary>
    /// The native font sizes.
    /// </summary>
    public enum EFontSize
    {
        Auto,
        Large1,
        VeryLarge1,
        ExtraLarge1,
        Largest1
    }
}
