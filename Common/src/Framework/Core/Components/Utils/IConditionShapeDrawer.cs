using System.Drawing;
using System.Windows.Forms;

namespace QUAREVIA.Framework.Core.Components.Utils
{
    /// <summary>
    /// Draws a condition's shape.
    /// </summary>
    public interface IConditionShapeDrawer
    {
        /// <summary>
        /// Gets the shape in the colour, aligned in the bounds; null when there is none to draw.
        /// </summary>
        Image GetShape(Rectangle bounds, HorizontalAlignment alignment, Color color);
    }
}
