/*
 * Bundles the settings a value is formatted with into an immutable object. The constructor is
 * private, so instances come only from Create, and every property is get-only.
 */
namespace QUAREVIA.Framework.Service.PriceFormattingContract
{
    /// <summary>
    /// What a value is formatted with: its expression class, scale and display specification.
    /// </summary>
    public sealed class FormatInfoParams
    {
        private FormatInfoParams(ExpressionInfoClass expressionInfoClass, int scale, int extraResolution, int extraResolutionForHighPrecision, PriceDisplaySpecification priceDisplaySpecification)
        {
            ExpressionInfoClass = expressionInfoClass;
            Scale = scale;
            ExtraResolution = extraResolution;
            ExtraResolutionForHighPrecision = extraResolutionForHighPrecision;
            PriceDisplaySpecification = priceDisplaySpecification;
        }

        /// <summary>
        /// Passes its arguments through unchanged and checks none of them, so the scale and both
        /// resolutions may be any int, negative included.
        /// </summary>
        public static FormatInfoParams Create(ExpressionInfoClass expressionInfoClass, int scale, int extraResolution, int extraResolutionForHighPrecision, PriceDisplaySpecification priceDisplaySpecification)
        {
            return new FormatInfoParams(expressionInfoClass, scale, extraResolution, extraResolutionForHighPrecision, priceDisplaySpecification);
        }

        public ExpressionInfoClass ExpressionInfoClass { get; }

        /// <summary>
        /// Kept as a plain int, while IPriceFormatter.Format takes a PriceScale.
        /// </summary>
        public int Scale { get; }

        public int ExtraResolution { get; }

        public int ExtraResolutionForHighPrecision { get; }

        public PriceDisplaySpecification PriceDisplaySpecification { get; }
    }
}
