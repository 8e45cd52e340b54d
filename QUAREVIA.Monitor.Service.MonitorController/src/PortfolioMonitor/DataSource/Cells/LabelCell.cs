/*
 * Shows a study or market output as a label cell and decides when the label must be redrawn. On
 * each update it reads the current output value and compares it, and the row's price display hint,
 * with the state saved at the last accepted update. When either differs, it saves both and
 * rebuilds the display text and the clipboard text. Display hint changes count only for options
 * the label column supports, except net change type, which always counts.
 */
using QUAREVIA.Market.Domain.Data.Output;
using QUAREVIA.Monitor.Domain.Data;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip;
using QUAREVIA.Monitor.Service.MonitorControllerContract.Utils;
using System;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View;
using QUAREVIA.Monitor.Service.ComponentsContract;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells
{
    /// <summary>
    /// Represents a cell of Portfolio Monitor table, containing a label.
    /// </summary>
    internal class LabelCell<T> : ValueCell<T>
        where T : IComparable<T>, IEquatable<T>
    {
        /// <summary>
        /// Row display hint saved at the last accepted update; areDisplayOptionsChanged compares
        /// the row's current hint with it.
        /// </summary>
        private PriceDisplayHintProvider.PriceDisplayHint _lastPriceDisplayHint;

        public LabelCell(ISubscribableValueOutput<T> labelOutput, IPortfolioMonitorColumn column, IPortfolioMonitorRow row,
            ICellComparisonManager cellComparisonManager)
            : base(labelOutput, column, row, cellComparisonManager)
        {
        }

        #region IPortfolioTableCell
        /// <summary>
        /// Tooltip body has the full column caption, the cell text, an empty color, no shape drawer
        /// and the current cell state, under the row's display symbol with an empty second title.
        /// </summary>
        public override ToolTipData GetToolTipData()
        {
            var toolTipBodyData = new ToolTipBodyData(Column.GetCaption(true), Text, System.Drawing.Color.Empty, null, CellState);
            return new ToolTipData(Row.SymbolSpecification.DisplaySymbol, string.Empty, toolTipBodyData);
        }
        #endregion

        #region CellBase

        protected override bool UpdateCellData()
        {
            return updateValue();
        }
        #endregion

        /// <summary>
        /// Returns false without reading the output while the cell is unsubscribed. It returns true
        /// only when the value or a relevant display option changed and the text was rebuilt.
        /// </summary>
        private bool updateValue()
        {
            if (!IsSubscribed)
                return false;

            OutputData<T> outputData = SubscribableValueOutput.Value;
            if (isDifferentValue(outputData, Row.PriceDisplayHint))
            {
                // Value and hint are saved before the text is rebuilt, so the rebuild sees the new
                // state and the next comparison starts from it.
                LastOutputData = outputData;
                _lastPriceDisplayHint = Row.PriceDisplayHint;
                UpdateText();
                UpdateClipboardText();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null new value after a non-null one counts as a change. When both are null, only a
        /// display option change can trigger a redraw.
        /// </summary>
        private bool isDifferentValue(OutputData<T> outputData, PriceDisplayHintProvider.PriceDisplayHint rowPriceDisplayHint)
        {
            if ((LastOutputData != null && !LastOutputData.Equals(outputData))
                || (LastOutputData == null && outputData != null))
                return true;

            return areDisplayOptionsChanged(rowPriceDisplayHint);
        }

        /// <summary>
        /// Casting Column throws InvalidCastException if the column does not implement
        /// IPortfolioMonitorLabelColumn. If a column supports New High but not New Low, a move from
        /// New_High to another range counts as a change. A move from New_Low is ignored.
        /// </summary>
        private bool areDisplayOptionsChanged(PriceDisplayHintProvider.PriceDisplayHint rowPriceDisplayHint)
        {
            bool flag = false;
            IPortfolioMonitorLabelColumn labelMonitorColumn = (IPortfolioMonitorLabelColumn)Column;

            flag |= checkDisplayOptionChanging(labelMonitorColumn.IsFastMarketSupported, _lastPriceDisplayHint.IsFastMarket, rowPriceDisplayHint.IsFastMarket);
            flag |= checkDisplayOptionChanging(labelMonitorColumn.IsNewHighSupported, _lastPriceDisplayHint.TickRange == TickRange.New_High, rowPriceDisplayHint.TickRange == TickRange.New_High);
            flag |= checkDisplayOptionChanging(labelMonitorColumn.IsNewLowSupported, _lastPriceDisplayHint.TickRange == TickRange.New_Low, rowPriceDisplayHint.TickRange == TickRange.New_Low);
            // Net change type is compared whatever the column supports.
            flag |= _lastPriceDisplayHint.NetChangeType != rowPriceDisplayHint.NetChangeType;
            return flag;
        }

        private static bool checkDisplayOptionChanging(bool isSupported, bool previousValue, bool currentValue)
        {
            return isSupported && (previousValue != currentValue);
        }
    }
}
