using System.Drawing;

namespace QUAREVIA.Monitor.Service.ComponentsContract.ToolTipBodyComponentsContract
{
    /// <summary>
    /// A simple condition a cell's value meets, as a tooltip shows it.
    /// </summary>
    public sealed class SimpleConditionData
    {
        #region Constructors

        public SimpleConditionData(string caption, Color color)
        {
            Caption = caption;
            Color = color;
        }

        #endregion

        #region Properties

        public string Caption { get; }

        public Color Color { get; }

        #endregion
    }
}
