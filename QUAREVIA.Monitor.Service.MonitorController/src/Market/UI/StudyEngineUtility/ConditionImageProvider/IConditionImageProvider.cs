using System.Drawing;

namespace QUAREVIA.Market.UI.StudyEngineUtility.ConditionImageProvider
{
    /// <summary>
    /// Gives the images of the conditions' shapes, by shape index.
    /// </summary>
    public interface IConditionImageProvider
    {
        /// <summary>
        /// Prepares the shape of the index, so that drawing it later is cheap.
        /// </summary>
        void CacheConditionShapes(int shapeIndex);

        /// <summary>
        /// Returns false for an index that has no shape.
        /// </summary>
        bool NeedToDrawShape(int shapeIndex);

        /// <summary>
        /// Gets the shape of the index filled with the colour.
        /// </summary>
        Image GetConditionShape(int shapeIndex, Color color);
    }
}
