/*
 * Shows one study output value in the monitor table, together with the curve's conditions when
 * this output is the curve's first visible one. Subscribe attaches the output and every condition,
 * and UpdateConditions swaps the condition list, re-subscribing only the difference. Each
 * UpdateCellData call refreshes text, clipboard text, background color from the first true
 * condition, text color from the output, and the per-condition shape drawers. A dirty flag makes
 * the next update report a change after subscription, condition edits or marker changes even when
 * no value moved. Tooltips list the output and every condition that is on or not yet successful.
 */
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Market.Service.StudyEngineContract;
using QUAREVIA.Market.Service.VisualParametersContract.ConditionalColoring;
using QUAREVIA.Market.Service.VisualParametersContract.Histogram;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View;
using QUAREVIA.Monitor.Service.ComponentsContract.ToolTipBodyComponentsContract;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip;
using QUAREVIA.Monitor.Service.MonitorControllerContract.Utils;
using QUAREVIA.Market.UI.StudyEngineUtility.ConditionImageProvider;
using QUAREVIA.Monitor.Domain.Data;
using QUAREVIA.Monitor.Service.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using QUAREVIA.Market.Domain.Data;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells
{
    /// <summary>
    /// Represents a cell of Portfolio Monitor table, containing a value obtained from <see cref="StudyOutput"/>.
    /// </summary>
    internal sealed class OutputCell : NumericCell, IPortfolioMonitorCell, IMonitorCell
    {
        /// <summary>
        /// Last output value copied by updateText; null until the output first delivers a value.
        /// </summary>
        private FormattedExpressionData? _value;
        private readonly IConditionImageProvider _conditionImageProvider;
        /// <summary>
        /// Copy of the curve's conditions, replaced as a whole by UpdateConditions. It stays empty
        /// when this is not the curve's first visible output.
        /// </summary>
        private List<ICondition> _conditions;
        /// <summary>
        /// Parallel to _conditions by index. updateConditionDrawers and createConditionsData read
        /// both lists with one index, so the drawers are rebuilt whenever _conditions is replaced.
        /// </summary>
        private List<ConditionShapeDrawer> _conditionShapeDrawers;
        private bool _toDrawModificationMarker;
        /// <summary>
        /// Forces the next UpdateCellData to return true, which is then cleared.
        /// </summary>
        private bool _isDirty;

        public OutputCell(IPortfolioMonitorIndicatorColumn column, IPortfolioMonitorRow row, IndicatorData indicatorData,
            IConditionImageProvider conditionImageProvider, ICellComparisonManager cellComparisonManager)
            : base(column, row, indicatorData, cellComparisonManager)
        {
            // The output is checked up front because most members dereference IndicatorData.Output
            // without a null check.
            QUAREVIAUtils.VerifyArgumentNotNull(indicatorData.Output, "indicatorData.Output");
            _conditionImageProvider = QUAREVIAUtils.EnsureArgumentNotNull(conditionImageProvider, "conditionImageProvider");
            // Only the first visible output of a curve takes the conditions, so they show and
            // color the background on a single cell of the curve.
            _conditions = IndicatorData.IsFirstVisibleOutput
                            ? new List<ICondition>(IndicatorData.Curve.Conditions)
                            : new List<ICondition>();
            createConditionDrawers();
            // Marks the cell dirty so the first update reports a change even when the output is
            // still empty.
            _isDirty = true;
        }

        #region IMonitorCell
        public bool ToDrawShape
        {
            [DebuggerStepThrough]
            get { return false; }
        }

        /// <summary>
        /// Depends only on the output's request state and whether it has a value. Conditions are
        /// not considered here.
        /// </summary>
        public override MonitorCellState OriginalCellState => getOutputState();

        /// <summary>
        /// Flags a cell whose output failed its first request while at least one condition is
        /// nevertheless on.
        /// </summary>
        public override bool ToDrawAsterisk
        {
            get
            {
                var output = IndicatorData.Output;
                return output.ValueRequestState == ValueRequestState.InitialRequestFailure && hasTurnedOnConditions();
            }
        }

        public bool ToDrawModificationMarker
        {
            [DebuggerStepThrough]
            get { return _toDrawModificationMarker; }
        }
        #endregion

        #region IPortfolioTableCell
        /// <summary>
        /// The tooltip title is the custom column name when set, otherwise the chart's short
        /// caption. The body is the output entry followed by the condition entries from
        /// createConditionsData.
        /// </summary>
        public ToolTipData GetToolTipData()
        {
            var outputColumn = (PortfolioMonitorIndicatorColumn)Column;
            bool areIndicatorParametersShown = outputColumn.AreIndicatorParametersShown;
            var toolTipBodyData = new ToolTipBodyData
                (IndicatorCaptionBuilder.CreateOutputCaption(IndicatorData, true, areIndicatorParametersShown,
                    outputColumn.CustomIndicatorName),
                Text, BusinessTextColor, null, getOutputState());
            var toolTipCaption = string.IsNullOrEmpty(outputColumn.CustomName)
                ? IndicatorData.StudyManager.BuildChartSpecification().GetShortCaption(true)
                : outputColumn.CustomName;
            var contentDataList = new List<ToolTipBodyData> { toolTipBodyData };
            contentDataList.AddRange(createConditionsData(areIndicatorParametersShown));
            var simpleConditionsData = NumericCellUtils.CreateSimpleConditionsData(Column.Context, Value);
            return new ToolTipData(Row.SymbolSpecification.DisplaySymbol, toolTipCaption, contentDataList, simpleConditionsData);
        }

        #region ITableCell
        #region IDisplayable
        /// <summary>
        /// Rebuilds the clipboard text from the live output before returning it. LARGE_NA_TEXT is
        /// returned while no value has been stored yet.
        /// </summary>
        public override string ClipboardText
        {
            get
            {
                updateClipboardText();
                return _value != null ? base.ClipboardText : LARGE_NA_TEXT;
            }
        }
        #endregion
        #endregion
        #endregion

        #region NumericCell
        /// <summary>
        /// Normalized number of the stored value; null when there is no value or it has no
        /// normalized number.
        /// </summary>
        public override double? Value
        {
            [DebuggerStepThrough]
            get { return _value?.NormalizedValue; }
        }

        public FormattedExpressionData? FormattedExpressionData => _value;
        #endregion

        /// <summary>
        /// Does nothing unless this is the first visible output. Example: old {A, B} and new {B, C}
        /// subscribe C and unsubscribe A while B is untouched. When unsubscribed, nothing is
        /// attached now; Subscribe later attaches the whole new list.
        /// </summary>
        public void UpdateConditions()
        {
            if (!IndicatorData.IsFirstVisibleOutput)
            {
                return;
            }
            List<ICondition> newConditions = new List<ICondition>(IndicatorData.Curve.Conditions);
            List<ICondition> toSubscribeCond = subtractConditions(newConditions, _conditions);
            List<ICondition> toUnSubscribeCond = subtractConditions(_conditions, newConditions);
            if (IsSubscribed)
            {
                subscribeForConditions(toSubscribeCond);
                unsubscribeFromConditions(toUnSubscribeCond);
            }
            _conditions = newConditions;
            createConditionDrawers();
            _isDirty = true;
        }

        /// <summary>
        /// Returns one entry per condition, in list order. A null condition value counts as false.
        /// </summary>
        public IList<bool> GetConditionsState()
        {
            List<bool> conditionsState = new List<bool>();
            foreach (ICondition condition in _conditions)
            {
                conditionsState.Add(condition.Value == true);
            }
            return conditionsState;
        }

        public override object CellValue => Value;

        /// <summary>
        /// Also reports a pending request while any condition is still requesting its value.
        /// </summary>
        public override bool IsCellDataInRequest
        {
            get
            {
                return base.IsCellDataInRequest || hasConditionsWithRequestState(ValueRequestState.Requesting);
            }
        }

        /// <summary>
        /// Marks the cell dirty only when the marker flag actually flips.
        /// </summary>
        public override void SetModificationMarker(bool cellModified)
        {
            if (_toDrawModificationMarker != cellModified)
            {
                _toDrawModificationMarker = cellModified;
                _isDirty = true;
            }
        }

        /// <summary>
        /// Throws InvalidCastException if other is not a CellBase. The manager decides the
        /// ordering.
        /// </summary>
        public override int CompareTo(object other)
        {
            return CellComparisonManager.CompareCells(this, (CellBase)other);
        }

        #region CellBase
        /// <summary>
        /// Base subscription runs first, then the output and all current conditions. The cell is
        /// marked dirty so the next update repaints.
        /// </summary>
        public override void Subscribe()
        {
            base.Subscribe();
            IndicatorData.Output.SubscribeForValue();
            subscribeForConditions(_conditions);
            _isDirty = true;
        }

        /// <summary>
        /// Releases the output and the conditions before the base, the reverse of Subscribe.
        /// </summary>
        protected override void UnsubscribeFromData()
        {
            IndicatorData.Output.UnsubscribeFromValue();
            unsubscribeFromConditions(_conditions);
            base.UnsubscribeFromData();
        }

        /// <summary>
        /// Non-short-circuit | makes text, background and text color all update even after an
        /// earlier step reports a change. The drawers refresh on every call, changed or not.
        /// </summary>
        protected override bool UpdateCellData()
        {
            bool isDirty = _isDirty | updateText() | updateBackgroundColor()
                | UpdateField(ref BusinessTextColor, IndicatorData.Output.Color);
            updateConditionDrawers();
            _isDirty = false;
            return isDirty;
        }
        #endregion

        /// <summary>
        /// One successful condition makes the cell count as successful with data, even if the
        /// output has nothing. Otherwise the output's own state and value decide.
        /// </summary>
        protected override void GetValueRequestState(out ValueRequestState valueRequestState, out bool hasData)
        {
            if (hasConditionsWithRequestState(ValueRequestState.Successful))
            {
                valueRequestState = ValueRequestState.Successful;
                hasData = true;
            }
            else
            {
                valueRequestState = IndicatorData.Output.ValueRequestState;
                hasData = IndicatorData.Output.Value != null;
            }
        }

        #region Private methods
        /// <summary>
        /// Only a condition whose value is exactly true counts; null and false do not.
        /// </summary>
        private bool hasTurnedOnConditions()
        {
            foreach (ICondition condition in _conditions)
            {
                if (condition.Value == true)
                {
                    return true;
                }
            }
            return false;
        }

        private bool hasConditionsWithRequestState(ValueRequestState requestState)
        {
            foreach (ICondition condition in _conditions)
            {
                if (condition.ValueRequestState == requestState)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates one drawer per condition, so the drawer list matches _conditions in count and
        /// index.
        /// </summary>
        private void createConditionDrawers()
        {
            _conditionShapeDrawers = new List<ConditionShapeDrawer>(_conditions.Count);

            for (int i = 0; i < _conditions.Count; i++)
            {
                _conditionShapeDrawers.Add(new ConditionShapeDrawer(_conditionImageProvider));
            }
        }

        /// <summary>
        /// Caches each condition's shapes, then updates its drawer with on/off state, shape index
        /// and color.
        /// </summary>
        private void updateConditionDrawers()
        {
            for (int i = 0; i < _conditionShapeDrawers.Count; i++)
            {
                ICondition condition = _conditions[i];
                _conditionImageProvider.CacheConditionShapes(condition.ShapeIndex);
                _conditionShapeDrawers[i].Update(condition.Value == true, condition.ShapeIndex, condition.Color);
            }
        }

        /// <summary>
        /// Lazily lists conditions that are on, or not yet Successful (requesting or failed), so
        /// pending and failing ones stay visible. Each entry carries the drawer at the same index
        /// and the condition's own state.
        /// </summary>
        private IEnumerable<ToolTipBodyData> createConditionsData(bool areIndicatorParametersShown)
        {
            for (int i = 0; i < _conditions.Count; i++)
            {
                ICondition condition = _conditions[i];
                if (condition.Value == true || condition.ValueRequestState != ValueRequestState.Successful)
                {
                    yield return new ToolTipBodyData(IndicatorCaptionBuilder.CreateConditionCaption(condition,
                        areIndicatorParametersShown), string.Empty, condition.Color,
                        _conditionShapeDrawers[i], getConditionState(condition));
                }
            }
        }

        /// <summary>
        /// Text is set only when the stored value changed, and is empty when the new value is null.
        /// The clipboard text is rebuilt with it.
        /// </summary>
        private bool updateText()
        {
            if (UpdateField(ref _value, IndicatorData.Output.Value))
            {
                Text = IndicatorData.Output.Value != null ? IndicatorData.Output.Value.Value.FormattedNormalizedValue : string.Empty;
                updateClipboardText();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first true condition in list order sets the color. Example: [A false, B true red, C
        /// true blue] gives red. With none true the color becomes Color.Empty. Cells that are not
        /// the first visible output never change the background.
        /// </summary>
        private bool updateBackgroundColor()
        {
            if (!IndicatorData.IsFirstVisibleOutput)
            {
                return false;
            }
            foreach (ICondition condition in _conditions)
            {
                //No need to handle conditions that are in other than "InitialRequestFailure" or "Successful" state, because it will
                //affect on GetConditionsState method result
                if (condition.Value == true)
                {
                    return UpdateField(ref BusinessBackgroundColor, condition.Color);
                }
            }
            return UpdateField(ref BusinessBackgroundColor, Color.Empty);
        }

        /// <summary>
        /// Formats the raw normalized number with EnvironmentUtil.SystemCulture, not the formatted
        /// display text. It is empty when there is no value or no normalized number.
        /// </summary>
        private void updateClipboardText()
        {
            var normalizedValue = IndicatorData.Output.Value;
            ClipboardText = normalizedValue != null && normalizedValue.Value.NormalizedValue != null
                ? normalizedValue.Value.NormalizedValue.Value.ToString(EnvironmentUtil.SystemCulture)
                : string.Empty;
        }

        /// <summary>
        /// Maps the output's request state and value presence to a cell state through
        /// GetCellStatus.
        /// </summary>
        private MonitorCellState getOutputState()
        {
            return MonitorUtils.GetMonitorCellState(GetCellStatus(IndicatorData.Output.ValueRequestState,
                IndicatorData.Output.Value != null));
        }

        private static MonitorCellState getConditionState(ICondition condition)
        {
            return MonitorUtils.GetMonitorCellState(GetCellStatus(condition.ValueRequestState, condition.Value != null));
        }

        private static void subscribeForConditions(List<ICondition> conditions)
        {
            conditions.ForEach(delegate(ICondition condition) { condition.SubscribeForValue(); });
        }

        private static void unsubscribeFromConditions(List<ICondition> conditions)
        {
            conditions.ForEach(delegate(ICondition condition) { condition.UnsubscribeFromValue(); });
        }

        /// <summary>
        /// Returns the items of minuend not found in subtrahend by Contains, keeping minuend's
        /// order and any duplicates.
        /// </summary>
        private static List<ICondition> subtractConditions(List<ICondition> minuend, ICollection<ICondition> subtrahend)
        {
            return minuend.FindAll(delegate (ICondition condition) { return !subtrahend.Contains(condition); });
        }
        #endregion
    }
}
