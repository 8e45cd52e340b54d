// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: one of its enums.
namespace SpreadMatrixLib
{
    /// <summary>
    /// The price the native matrix shows.
    /// </summary>
    public enum EUsedPriceType
    {
        Close,
        Settle,
        Market,
        PriorSettle
    }
}
