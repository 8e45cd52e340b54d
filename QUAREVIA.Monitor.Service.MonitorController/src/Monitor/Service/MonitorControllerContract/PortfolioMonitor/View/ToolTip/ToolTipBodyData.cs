using System.Drawing;
using QUAREVIA.Framework.Core.Components.Utils;
using QUAREVIA.Monitor.Domain.Data;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip
{
    /// <summary>
    /// A line of a tooltip: a caption, a text in a colour, an optional shape and the state.
    /// </summary>
    public sealed class ToolTipBodyData
    {
        #region Constructors

        public ToolTipBodyData(string caption, string text, Color color, IConditionShapeDrawer shapeDrawer, MonitorCellState state)
        {
            Caption = caption;
            Text = text;
            Color = color;
            ShapeDrawer = shapeDrawer;
            State = state;
        }

        #endregion

        #region Properties

        public string Caption { get; }

        public string Text { get; }

        public Color Color { get; }

        public IConditionShapeDrawer ShapeDrawer { get; }

        public MonitorCellState State { get; }

        #endregion
    }
}
