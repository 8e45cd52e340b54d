using System.Drawing;
using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Framework.Domain.DataContract;

namespace QUAREVIA.Market.Service.VisualParametersContract.ConditionalColoring
{
    /// <summary>
    /// A condition on a cell's value and the colour the cell takes when the value meets it.
    /// </summary>
    public sealed class ConditionalColoringCondition : ConditionBase
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the colour a value that meets the condition takes.
        /// </summary>
        public Color Color { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns true when the other is a condition with equal values.
        /// </summary>
        public override bool Equals(VisualParametersGroupBase other)
        {
            return other is ConditionalColoringCondition condition && Equals(this, condition);
        }

        /// <summary>
        /// Creates a copy of the condition.
        /// </summary>
        public override object Clone()
        {
            return Copy(this);
        }

        /// <summary>
        /// Serializes the condition and its colour to the archive.
        /// </summary>
        public override void Serialize(IBitWriter archive)
        {
            base.Serialize(archive);
            ArchiveUtils.WriteInt32(archive, Color.ToArgb());
        }

        /// <summary>
        /// Deserializes the condition and its colour from the archive.
        /// </summary>
        public override void Deserialize(IBitReader archive)
        {
            base.Deserialize(archive);
            Color = Color.FromArgb(ArchiveUtils.ReadInt32(archive));
        }

        #endregion
    }
}
