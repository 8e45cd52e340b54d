/*
 * Declares what the view reads to draw an indicator cell: which marks to draw, the histogram and
 * heat-map values, the cell's original state, the study behind it, and its shape as an image for
 * given bounds and alignment.
 */
using System.Drawing;
using System.Windows.Forms;
using QUAREVIA.Monitor.Domain.Data;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View
{
    /// <summary>
    /// What the monitor's view draws for an indicator cell.
    /// </summary>
    public interface IMonitorCell
    {
        bool ToDrawShape { get; }

        bool ToDrawAsterisk { get; }

        bool ToDrawModificationMarker { get; }

        bool ToDrawHistogram { get; }

        double? HistogramValue { get; }

        double? HeatmapValue { get; }

        MonitorCellState OriginalCellState { get; }

        IndicatorData IndicatorData { get; }

        Image GetShape(Rectangle bounds, HorizontalAlignment alignment);

        /// <summary>
        /// Same as the overload above, but the caller gives the shape's colour.
        /// </summary>
        Image GetShape(Rectangle bounds, HorizontalAlignment alignment, Color shapeColor);
    }
}
