using QUAREVIA.Framework.Domain.Data.TimeSeries;

namespace QUAREVIA.Framework.Service.CdpClientContract.Label
{
    /// <summary>
    /// The scale of a label's value, and for text its format.
    /// </summary>
    public class ScaleMode
    {
        public ScaleMode(PriceScale scale)
        {
            Scale = scale;
        }

        public ScaleMode(PriceScale scale, ScaleStringFormat format)
            : this(scale)
        {
            Format = format;
        }

        public PriceScale Scale { get; }

        public ScaleStringFormat? Format { get; }
    }
}
