/*
 * Label cell whose displayed output also has a numeric value for sorting, histograms, heatmaps and
 * simple conditions. Change detection and text building stay in LabelCell. Derived types only
 * provide Value, which feeds CellValue and the simple-conditions part of the tooltip. Text over a
 * histogram is allowed unless the column's histogram parameters forbid it.
 */
using QUAREVIA.Market.Domain.Data.Output;
using QUAREVIA.Market.Service.VisualParametersContract.ConditionalColoring;
using QUAREVIA.Market.Service.VisualParametersContract.Histogram;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip;
using System;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells
{
    /// <summary>
    /// Represents a cell of Portfolio Monitor table, containing a label with numeric value.
    /// </summary>
    internal abstract class NumericLabelCell<TOutputData, TValue>
        : LabelCell<TOutputData>, INumericCell<TValue>
        where TOutputData : IComparable<TOutputData>, IEquatable<TOutputData>
        where TValue : struct
    {
        /// <summary>
        /// Null when no numeric value can be derived; CellValue and the tooltip conditions then get
        /// null.
        /// </summary>
        public abstract TValue? Value { get; }

        protected NumericLabelCell(ISubscribableValueOutput<TOutputData> labelOutput, IPortfolioMonitorColumn column,
            IPortfolioMonitorRow row, ICellComparisonManager cellComparisonManager)
            : base(labelOutput, column, row, cellComparisonManager)
        {
        }

        #region INumericCell
        /// <summary>
        /// Hides the base member so INumericCell can reach the inherited histogram value.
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
        /// Overrides the inherited setting with the same rule NumericCell uses: text is always
        /// drawn without a column context.
        /// </summary>
        public override bool ToDrawText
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


        #region CellBase

        /// <summary>
        /// Boxes Value, so sorting and matching use the numeric value and not the label text.
        /// </summary>
        public override object CellValue => Value;

        #endregion CellBase

        /// <summary>
        /// Keeps both titles and the body of the label tooltip and adds the simple-conditions data
        /// computed from the column context and Value.
        /// </summary>
        public override ToolTipData GetToolTipData()
        {
            ToolTipData toolTip = base.GetToolTipData();
            var simpleConditionsData = NumericCellUtils.CreateSimpleConditionsData(Column.Context, Value);
            return new ToolTipData(toolTip.FirstTitle, toolTip.SecondTitle, toolTip.ContentData, simpleConditionsData);
        }
    }
}
