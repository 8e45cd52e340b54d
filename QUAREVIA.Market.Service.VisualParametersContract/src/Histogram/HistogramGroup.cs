using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Domain.DataContract;

namespace QUAREVIA.Market.Service.VisualParametersContract.Histogram
{
    /// <summary>
    /// The histogram drawn behind a numeric cell, and whether the cell's text is drawn over it.
    /// </summary>
    public sealed class HistogramGroup : VisualParametersGroupBase
    {
        #region Private fields

        private const byte SERIALIZATION_VERSION = 1;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets whether the text is drawn over the histogram.
        /// </summary>
        public bool IsTextShown { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns true when the text may be drawn: there is no active histogram, or it shows the
        /// text.
        /// </summary>
        public static bool IsHistogramAllowDrawText(HistogramGroup histogram)
        {
            return histogram == null || !histogram.IsActive || histogram.IsTextShown;
        }

        /// <summary>
        /// Returns true when the other is a histogram with equal values.
        /// </summary>
        public override bool Equals(VisualParametersGroupBase other)
        {
            return other is HistogramGroup group && Equals(this, group);
        }

        /// <summary>
        /// Creates a copy of the group.
        /// </summary>
        public override object Clone()
        {
            return Copy(this);
        }

        /// <summary>
        /// Serializes the group to the archive.
        /// </summary>
        public override void Serialize(IBitWriter archive)
        {
            base.Serialize(archive);
            archive.WriteByte(SERIALIZATION_VERSION);
            archive.WriteBool(IsTextShown);
        }

        /// <summary>
        /// Deserializes the group from the archive; an unknown version fails.
        /// </summary>
        public override void Deserialize(IBitReader archive)
        {
            base.Deserialize(archive);
            var version = archive.ReadByte();
            QUAREVIAUtils.Verify(version == SERIALIZATION_VERSION, "Not supported serialization version {0} of the type {1}.", version, typeof(HistogramGroup));
            IsTextShown = archive.ReadBool();
        }

        #endregion
    }
}
