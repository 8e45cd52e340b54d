using System.Drawing;
using System.Windows.Forms;
using QUAREVIA.Framework.Core.Components.Utils;

namespace QUAREVIA.Market.UI.StudyEngineUtility.ConditionImageProvider
{
    /// <summary>
    /// Draws one condition's shape: on or off, and its shape index.
    /// </summary>
    public class ConditionShapeDrawer : IConditionShapeDrawer
    {
        #region Fields

        private readonly IConditionImageProvider _conditionImageProvider;
        private int _shapeIndex;

        #endregion

        #region Constructors

        public ConditionShapeDrawer(IConditionImageProvider conditionImageProvider)
        {
            _conditionImageProvider = conditionImageProvider;
        }

        #endregion

        #region Properties

        public bool IsOn { get; private set; }

        #endregion

        #region Methods

        public void Update(bool isOn, int shapeIndex, Color color)
        {
            IsOn = isOn;
            _shapeIndex = shapeIndex;
        }

        #endregion

        #region IConditionShapeDrawer Members

        /// <summary>
        /// Gets an image of the bounds' size with the shape in the colour, placed as the alignment
        /// says and centred vertically; null when the condition is off or its index has no shape.
        /// </summary>
        public Image GetShape(Rectangle bounds, HorizontalAlignment alignment, Color color)
        {
            if (!IsOn || !_conditionImageProvider.NeedToDrawShape(_shapeIndex))
            {
                return null;
            }
            using (var shape = _conditionImageProvider.GetConditionShape(_shapeIndex, color))
            {
                var image = new Bitmap(bounds.Width, bounds.Height);
                var x = alignment == HorizontalAlignment.Left ? 0
                    : alignment == HorizontalAlignment.Right ? bounds.Width - shape.Width
                    : (bounds.Width - shape.Width) / 2;
                using (var graphics = Graphics.FromImage(image))
                {
                    graphics.DrawImage(shape, x, (bounds.Height - shape.Height) / 2, shape.Width, shape.Height);
                }
                return image;
            }
        }

        #endregion
    }
}
