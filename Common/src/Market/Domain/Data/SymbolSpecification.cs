namespace QUAREVIA.Market.Domain.Data
{
    /// <summary>
    /// A symbol as the user entered it, with the state of its resolution and whether it may be
    /// traded.
    /// </summary>
    public class SymbolSpecification
    {
        public SymbolSpecification(string symbol)
        {
            DisplaySymbol = symbol ?? string.Empty;
        }

        public string DisplaySymbol { get; }

        public ResolveState ResolveState { get; set; }

        public bool IsTradingEnabled { get; set; }

        /// <summary>
        /// Returns true for a blank row, whose specification never resolves.
        /// </summary>
        public bool IsEmptyUnresolvableSpecification()
        {
            return DisplaySymbol.Trim().Length == 0;
        }

        /// <summary>
        /// Returns true when the symbol is resolved and may be traded.
        /// </summary>
        public bool IsSymbolEnabledForTrading()
        {
            return ResolveState == ResolveState.Resolved && IsTradingEnabled;
        }
    }
}
