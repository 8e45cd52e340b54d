using System.Globalization;
using QUAREVIA.Framework.Domain.Data.TimeSeries;
using QUAREVIA.Framework.Service.PriceFormattingContract;

namespace QUAREVIA.Framework.Service.PriceFormatting
{
    /// <summary>
    /// Writes a price with its scale's decimals and a volume with thousands separators, in the
    /// invariant culture.
    /// </summary>
    public sealed class PriceFormatter : IPriceFormatter
    {
        public string Format(double value, PriceScale scale, PriceDisplaySpecification priceDisplaySpecification, ExpressionInfoClass expressionInfoClass)
        {
            return value.ToString("F" + (int)scale, CultureInfo.InvariantCulture);
        }

        public string FormatVolume(decimal volume, FormatInfoParams formatInfoParams)
        {
            return volume.ToString("#,0", CultureInfo.InvariantCulture);
        }
    }
}
