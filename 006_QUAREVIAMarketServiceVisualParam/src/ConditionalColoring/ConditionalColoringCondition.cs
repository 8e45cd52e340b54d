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

        public Color Color { get; set; }

        #endregion

        #region Public methods

        public override bool Equals(VisualParametersGroupBase other)
        {
            return other is ConditionalColoringCondition condition && Equals(this, condition);
        }

        public override object Clone()
        {
            return Copy(this);
        }

        public override void Serialize(IBitWriter archive)
        {
            base.Serialize(archive);
            ArchiveUtils.WriteInt32(archive, Color.ToArgb());
        }

        public override void Deserialize(IBitReader archive)
        {
            base.Deserialize(archive);
            Color = Color.FromArgb(ArchiveUtils.ReadInt32(archive));
        }

        #endregion
    }
}
