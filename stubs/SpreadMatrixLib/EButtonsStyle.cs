// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: one of its enums.
namespace SpreadMatrixLib
{
    /// <summary>
    /// The native button styles.
    /// </summary>
    public enum EButtonsStyle
    {
        VistaBlack,
        XP3D,
        XPFlat
    }
}
