/*
 * Builds one 12-pixel outline per shape index, caches it and renders filled bitmaps from it in any
 * colour. GetConditionShape caches first, so callers need not call CacheConditionShapes
 * beforehand. Indices outside 1 to 5 are never cached and give null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QUAREVIA.Market.UI.StudyEngineUtility.ConditionImageProvider
{
    /// <summary>
    /// Draws the conditions' shapes with GDI+: 1 circle, 2 square, 3 triangle up, 4 triangle down,
    /// 5 diamond; 0 and any other index have no shape.
    /// </summary>
    public sealed class ConditionShapeImageProvider : IConditionImageProvider
    {
        #region Fields

        /// <summary>
        /// Outlines span 0 to SIZE-1, so an 11-pixel outline stays inside the 12 by 12 bitmap.
        /// </summary>
        private const int SIZE = 12;
        private readonly Dictionary<int, GraphicsPath> _shapes = new Dictionary<int, GraphicsPath>();

        #endregion

        #region IConditionImageProvider Members

        public void CacheConditionShapes(int shapeIndex)
        {
            if (!NeedToDrawShape(shapeIndex) || _shapes.ContainsKey(shapeIndex))
            {
                return;
            }
            var path = new GraphicsPath();
            var last = SIZE - 1;
            switch (shapeIndex)
            {
                case 1:
                    path.AddEllipse(0, 0, last, last);
                    break;
                case 2:
                    path.AddRectangle(new Rectangle(0, 0, last, last));
                    break;
                case 3:
                    // Upward triangle: apex at x = last / 2 = 5 by integer division of 11, base
                    // along the bottom row.
                    path.AddPolygon(new[] { new Point(last / 2, 0), new Point(last, last), new Point(0, last) });
                    break;
                case 4:
                    path.AddPolygon(new[] { new Point(0, 0), new Point(last, 0), new Point(last / 2, last) });
                    break;
                default:
                    // The guard above lets only 1 to 5 through, so only index 5 reaches this
                    // diamond, whose vertices sit at coordinate 5 on each edge.
                    path.AddPolygon(new[] { new Point(last / 2, 0), new Point(last, last / 2), new Point(last / 2, last), new Point(0, last / 2) });
                    break;
            }
            _shapes[shapeIndex] = path;
        }

        public bool NeedToDrawShape(int shapeIndex)
        {
            return shapeIndex >= 1 && shapeIndex <= 5;
        }

        /// <summary>
        /// Gets the shape filled with the colour, or null for an index with no shape.
        /// </summary>
        public Image GetConditionShape(int shapeIndex, Color color)
        {
            CacheConditionShapes(shapeIndex);
            GraphicsPath path;
            // This fails only for indices that NeedToDrawShape rejects.
            if (!_shapes.TryGetValue(shapeIndex, out path))
            {
                return null;
            }
            // Each call returns a new bitmap that the caller owns; ConditionShapeDrawer disposes
            // it.
            var image = new Bitmap(SIZE, SIZE);
            using (var graphics = Graphics.FromImage(image))
            using (var brush = new SolidBrush(color))
            {
                graphics.FillPath(brush, path);
            }
            return image;
        }

        #endregion
    }
}
