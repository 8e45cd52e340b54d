// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: one of its enums.
namespace SpreadMatrixLib
{
    /// <summary>
    /// The native depth-of-market layouts.
    /// </summary>
    public enum EDOMType
    {
        OneColumnBid,
        OneColumnOffer,
        TwoColumn
    }
}
