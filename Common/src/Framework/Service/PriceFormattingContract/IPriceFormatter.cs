/*
 * Declares price and volume formatting. Format takes its display settings as separate arguments,
 * while FormatVolume gets them bundled in FormatInfoParams.
 */
using QUAREVIA.Framework.Domain.Data.TimeSeries;

namespace QUAREVIA.Framework.Service.PriceFormattingContract
{
    /// <summary>
    /// Formats prices and volumes for display.
    /// </summary>
    public interface IPriceFormatter
    {
        string Format(double value, PriceScale scale, PriceDisplaySpecification priceDisplaySpecification, ExpressionInfoClass expressionInfoClass);

        string FormatVolume(decimal volume, FormatInfoParams formatInfoParams);
    }
}
