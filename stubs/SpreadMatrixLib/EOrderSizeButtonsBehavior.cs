// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: one of its enums.
namespace SpreadMatrixLib
{
    /// <summary>
    /// How the native order-size buttons work.
    /// </summary>
    public enum EOrderSizeButtonsBehavior
    {
        UpDown,
        Buttons
    }
}
