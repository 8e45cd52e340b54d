using System.Drawing;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// A cell that the column's visual parameters colour.
    /// </summary>
    public interface IVisualParametersCell
    {
        /// <summary>
        /// Gets the value the visual parameters' conditions are matched against.
        /// </summary>
        object MatchableValue { get; }

        void SetVisualizationColors(Color foreColor, Color backColor);

        bool ToDrawText { get; }
    }
}
