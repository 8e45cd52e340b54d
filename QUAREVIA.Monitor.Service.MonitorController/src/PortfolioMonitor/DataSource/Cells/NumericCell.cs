/*
 * Base for table cells that hold a nullable double and can be painted with histogram, heatmap and
 * conditional-color settings. Derived cells supply Value. The histogram and heatmap values live in
 * the base cell and are only made public here. The visual-parameter code matches rules against
 * Value and pushes colors back through the cell's own color setter.
 */
using QUAREVIA.Market.Service.StudyEngineContract;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
using System.Drawing;
using QUAREVIA.Market.Service.VisualParametersContract.Histogram;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells
{
    /// <summary>
    /// Represents a cell of Portfolio Monitor table, containing a numeric value.
    /// </summary>
    internal abstract class NumericCell : CellBase, INumericCell<double>, IVisualParametersCell
    {
        public abstract double? Value { get; }

        protected NumericCell(IPortfolioMonitorColumn column, IPortfolioMonitorRow row, IndicatorData indicatorData,
            ICellComparisonManager cellComparisonManager)
            : base(column, row, indicatorData, cellComparisonManager)
        {
        }

        #region INumericCell
        /// <summary>
        /// Hides the base member with `new` so the inherited storage can be reached publicly
        /// through INumericCell.
        /// </summary>
        new public double? HistogramValue
        {
            get => base.HistogramValue;
            set => base.HistogramValue = value;
        }
        new public double? HeatmapValue
        {
            get => base.HeatmapValue;
            set => base.HeatmapValue = value;
        }
        #endregion

        #region IVisualParametersCell
        /// <summary>
        /// Boxed Value; null when the cell has no number, so rules match against null.
        /// </summary>
        object IVisualParametersCell.MatchableValue => Value;

        void IVisualParametersCell.SetVisualizationColors(Color foreColor, Color backColor)
        {
            SetVisualizationColors(foreColor, backColor);
        }

        /// <summary>
        /// Text is drawn whenever the column has no context. Otherwise the column's histogram
        /// parameters decide whether text is drawn over the bar.
        /// </summary>
        public bool ToDrawText
        {
            get
            {
                if (Column.Context == null)
                {
                    return true;
                }
                return HistogramGroup.IsHistogramAllowDrawText(Column.Context.Parameters.Histogram);
            }
        }
        #endregion
    }
}
