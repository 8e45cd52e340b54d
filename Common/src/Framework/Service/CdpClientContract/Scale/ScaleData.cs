/*
 * An immutable value, set once by the constructor, that describes how a symbol's prices are scaled
 * and shown. Equality compares all five properties, and the hash folds in the same five in the
 * same order, so equal instances hash alike.
 */
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Domain.Data.TimeSeries;
using QUAREVIA.Framework.Service.PriceFormattingContract;

namespace QUAREVIA.Framework.Service.CdpClientContract.Scale
{
    /// <summary>
    /// How a symbol's prices are scaled and shown.
    /// </summary>
    public sealed class ScaleData
    {
        public ScaleData(PriceScale scale, PriceDisplaySpecification priceDisplaySpecification, ExpressionInfoClass expressionInfoClass, int extraResolution, int extraResolutionForHighPrecision)
        {
            Scale = scale;
            PriceDisplaySpecification = priceDisplaySpecification;
            ExpressionInfoClass = expressionInfoClass;
            ExtraResolution = extraResolution;
            ExtraResolutionForHighPrecision = extraResolutionForHighPrecision;
        }

        public PriceScale Scale { get; }

        public PriceDisplaySpecification PriceDisplaySpecification { get; }

        public ExpressionInfoClass ExpressionInfoClass { get; }

        public int ExtraResolution { get; }

        public int ExtraResolutionForHighPrecision { get; }

        public override bool Equals(object obj)
        {
            // A null or an object of another type is never equal, because the pattern match fails.
            return obj is ScaleData other
                && Scale == other.Scale
                && PriceDisplaySpecification == other.PriceDisplaySpecification
                && ExpressionInfoClass == other.ExpressionInfoClass
                && ExtraResolution == other.ExtraResolution
                && ExtraResolutionForHighPrecision == other.ExtraResolutionForHighPrecision;
        }

        public override int GetHashCode()
        {
            // Starts at SEED and folds in each property, in the order Equals compares them. For
            // example, if every property hashes to 0, the result is 17 × 31⁵ = 486695567; larger
            // values wrap unchecked.
            return HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.SEED, Scale), PriceDisplaySpecification), ExpressionInfoClass), ExtraResolution), ExtraResolutionForHighPrecision);
        }
    }
}
