/*
 * Drives portfolio monitor cells (label, output, condition and empty) through subscribe, update,
 * sort, colouring and tooltip calls, and checks what each one shows. The shared fixtures give one
 * EURUSD row, a label column that reads the shared VisualParameters, an RSI(14) indicator column
 * and a study output showing 72.50 in navy. xUnit builds a new class instance for each test, so
 * every test starts from these values. The helpers create a cell, subscribe it and run one Update,
 * because a cell updated before subscribing has no data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MarketDataStandIn;
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Market.Service.StudyEngineContract;
using QUAREVIA.Market.Service.VisualParametersContract;
using QUAREVIA.Market.Service.VisualParametersContract.ConditionalColoring;
using QUAREVIA.Market.Service.VisualParametersContract.Histogram;
using QUAREVIA.Market.UI.StudyEngineUtility.ConditionImageProvider;
using QUAREVIA.Monitor.Domain.Data;
using QUAREVIA.Monitor.Service.ComponentsContract;
using QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor;
using QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource;
using QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
using QUAREVIA.Monitor.Service.MonitorControllerContract.Utils;
using Xunit;

namespace QUAREVIA.Tests
{
    /// <summary>
    /// Part 004: the portfolio monitor's cells, fed by the stand-in study engine and label feed.
    /// </summary>
    public class MonitorControllerTests
    {
        #region Helpers

        private readonly CellComparisonManager _manager = new CellComparisonManager();
        private readonly ConditionShapeImageProvider _images = new ConditionShapeImageProvider();
        private readonly VisualParameters _parameters = new VisualParameters();
        /// <summary>
        /// Built in the constructor because its column context wraps _parameters, so histogram and
        /// colouring changes to _parameters reach label cells.
        /// </summary>
        private readonly PortfolioMonitorLabelColumn _labelColumn;
        private readonly PortfolioMonitorIndicatorColumn _indicatorColumn = new PortfolioMonitorIndicatorColumn("RSI column", "RSI", true, null);
        private readonly PortfolioMonitorRow _row = new PortfolioMonitorRow(new SymbolSpecification("EURUSD"), null);
        private readonly StudyManager _study = new StudyManager("RSI", "14");
        private readonly StudyCurve _curve = new StudyCurve();
        /// <summary>
        /// Value 72.5 formatted as "72.50", navy text and a successful request; output and
        /// condition cells show these values unless a test changes them.
        /// </summary>
        private readonly StudyOutput _output = new StudyOutput("Value") { Value = new FormattedExpressionData(72.5, "72.50"), Color = Color.Navy, ValueRequestState = ValueRequestState.Successful };

        public MonitorControllerTests()
        {
            // IsNewHighSupported lets a New_High price hint mark label cells dirty, as
            // LabelCellShowsItsOutputAndMarksOnlyRealChanges checks.
            _labelColumn = new PortfolioMonitorLabelColumn("Last", true, new PortfolioMonitorColumnContext(_parameters)) { IsNewHighSupported = true };
        }

        private DoubleLabelCell labelCell(double? value)
        {
            var output = new ValueOutput<double> { State = ValueRequestState.Successful };
            // With null nothing is published, so the cell has no value; CellsSortConsistently uses
            // this to get a null-valued cell.
            if (value.HasValue)
            {
                // Invariant culture fixes the text as "1.50" and so on, whatever the machine's
                // culture.
                output.Publish(value.Value, value.Value.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            }
            var cell = new DoubleLabelCell(output, _labelColumn, _row, _manager);
            cell.Subscribe();
            cell.Update();
            return cell;
        }

        private StudyCondition condition(string name, bool? value, Color color, int shapeIndex = 0)
        {
            // Every condition uses the "> 70" expression, which tooltips show in brackets after
            // the name.
            return new StudyCondition(name, "> 70") { Value = value, Color = color, ShapeIndex = shapeIndex, ValueRequestState = ValueRequestState.Successful };
        }

        private OutputCell outputCell()
        {
            // No condition is passed for an output cell; it reads its conditions from _curve
            // instead.
            var cell = new OutputCell(_indicatorColumn, _row, new IndicatorData(_study, _curve, _output, null, true), _images, _manager);
            cell.Subscribe();
            cell.Update();
            return cell;
        }

        private ConditionCell conditionCell(ICondition condition)
        {
            // The condition is passed directly, so the cell shows that one condition rather than
            // the curve's list.
            var cell = new ConditionCell(_indicatorColumn, _row, new IndicatorData(_study, _curve, _output, condition, false), _images, _manager);
            cell.Subscribe();
            cell.Update();
            return cell;
        }

        #endregion

        [Fact]
        public void LabelCellShowsItsOutputAndMarksOnlyRealChanges()
        {
            var output = new ValueOutput<double> { State = ValueRequestState.Successful };
            var cell = new DoubleLabelCell(output, _labelColumn, _row, _manager);
            // Updating before Subscribe leaves the cell without data, so the clipboard gets the
            // not-available text.
            cell.Update();
            Assert.Equal(CellBase.LARGE_NA_TEXT, cell.ClipboardText);

            cell.Subscribe();
            output.Publish(1.5, "1.50");
            cell.Update();
            Assert.Equal("1.50", cell.Text);
            // The clipboard text is the raw double formatted by the current culture, not the
            // published "1.50".
            Assert.Equal(1.5.ToString(), cell.ClipboardText);
            Assert.Equal(1.5, cell.Value);
            Assert.True(cell.IsDirty);
            // With the flag cleared, an Update with nothing new leaves it clear; only a visible
            // change sets it again.
            cell.IsDirty = false;
            cell.Update();
            Assert.False(cell.IsDirty);
            // A hint with TickRange.None changes nothing, but the New_High hint below does,
            // because the column supports new highs.
            _row.PriceDisplayHint = new PriceDisplayHintProvider.PriceDisplayHint(true, TickRange.None, NetChangeType.Flat);
            cell.Update();
            Assert.False(cell.IsDirty);
            _row.PriceDisplayHint = new PriceDisplayHintProvider.PriceDisplayHint(true, TickRange.New_High, NetChangeType.Flat);
            cell.Update();
            Assert.True(cell.IsDirty);

            // Unsubscribe releases the output and clears the cell to empty text with the NoData
            // status.
            cell.Unsubscribe();
            Assert.False(output.IsSubscribed);
            Assert.Equal("", cell.Text);
            Assert.Equal(MonitorCellStatus.NoData, cell.CellState.Status);
            var volume = new ValueOutput<int>();
            volume.Publish(1500, "1,500");
            // IntegerLabelCell exposes its int value widened to double, even without Subscribe or
            // Update.
            Assert.Equal(1500.0, new IntegerLabelCell(volume, _labelColumn, _row, _manager).Value);
        }

        [Fact]
        public void CellStateTakesResolveStateFirstThenRequestState()
        {
            var cell = labelCell(1.0);
            var output = (ValueOutput<double>)cell.SubscribableValueOutput;
            // The request state set below is a timeout, yet each of these resolve states wins over
            // it; note that Resolving maps to Correct and Pending to ErrorOnResolve.
            var expected = new Dictionary<ResolveState, MonitorCellStatus> { { ResolveState.Failed, MonitorCellStatus.InvalidSymbol }, { ResolveState.Refreshing, MonitorCellStatus.RefreshSymbol }, { ResolveState.Pending, MonitorCellStatus.ErrorOnResolve }, { ResolveState.Resolving, MonitorCellStatus.Correct } };
            output.State = ValueRequestState.ResponseTimeout;
            foreach (var pair in expected)
            {
                _row.SymbolSpecification.ResolveState = pair.Key;
                cell.Update();
                Assert.Equal(pair.Value, cell.CellState.Status);
            }
            // Only once the symbol is resolved does the request state decide the status, giving
            // Timeout.
            _row.SymbolSpecification.ResolveState = ResolveState.Resolved;
            cell.Update();
            Assert.Equal(MonitorCellStatus.Timeout, cell.CellState.Status);
            Assert.True(cell.IsCellDataInRequest == false && cell.ClipboardText == CellBase.LARGE_NA_TEXT);

            // The second argument turns an awaiting request from Waiting into NoNewData.
            Assert.Equal(MonitorCellStatus.Waiting, CellBase.GetCellStatus(ValueRequestState.AwaitingFirstResponse, false));
            Assert.Equal(MonitorCellStatus.NoNewData, CellBase.GetCellStatus(ValueRequestState.AwaitingFirstResponse, true));
            Assert.Equal(MonitorCellStatus.Unavailable, CellBase.GetCellStatus(ValueRequestState.ServiceUnavailable, true));
            Assert.Equal(MonitorCellStatus.NoData, CellBase.GetCellStatus(ValueRequestState.NotInitiated, false));
            Assert.Equal(MonitorCellStatus.Correct, CellBase.GetCellStatus(ValueRequestState.Requesting, false));
            // NoNewData still counts as having data, and Waiting counts as data in request.
            Assert.True(MonitorUtils.GetMonitorCellState(MonitorCellStatus.NoNewData).HasData);
            Assert.True(MonitorUtils.GetMonitorCellState(MonitorCellStatus.Waiting).IsCellDataInRequest);
        }

        [Fact]
        public void OutputCellShowsValueAndItsConditions()
        {
            var off = condition("Oversold", false, Color.Orange);
            var on = condition("Overbought", true, Color.Red);
            // Off is added first, then on; GetConditionsState reports them in this order below.
            _curve.Conditions.AddRange(new[] { off, on });

            var cell = outputCell();

            // Text and text colour come from the output, and the background takes the colour of
            // the only met condition, red.
            Assert.Equal(new object[] { "72.50", Color.Navy, Color.Red, 72.5 }, new object[] { cell.Text, cell.TextColor, cell.BackgroundColor, cell.Value });
            // The clipboard uses the system culture here, unlike a label cell.
            Assert.Equal(72.5.ToString(QUAREVIA.Framework.Core.Utility.EnvironmentUtil.SystemCulture), cell.ClipboardText);
            Assert.Equal(new[] { false, true }, cell.GetConditionsState());
            Assert.False(cell.ToDrawAsterisk);
            // ToDrawAsterisk reads the output state live, so it changes without an Update.
            _output.ValueRequestState = ValueRequestState.InitialRequestFailure;
            Assert.True(cell.ToDrawAsterisk);

            var added = condition("Divergence", null, Color.Blue);
            _curve.Conditions.Remove(on);
            _curve.Conditions.Add(added);
            // UpdateConditions subscribes added conditions, keeps existing ones and unsubscribes
            // removed ones; the shown state changes only on the next Update.
            cell.UpdateConditions();
            Assert.True(added.IsSubscribed && off.IsSubscribed && !on.IsSubscribed);
            cell.Update();
            Assert.True(cell.IsDirty);
            // No remaining condition is true (one is false, one is null), so no background is
            // filled.
            Assert.True(cell.BackgroundColor.IsEmpty);
            Assert.False(cell.ToDrawAsterisk);

            // Without a value, the clipboard falls back to the not-available text.
            _output.Value = null;
            cell.Update();
            Assert.Equal(CellBase.LARGE_NA_TEXT, cell.ClipboardText);
            // Dispose releases the output and every condition still attached.
            cell.Dispose();
            Assert.False(_output.IsSubscribed || added.IsSubscribed);
            // IndicatorData.Empty carries no output, so construction throws.
            Assert.Throws<ArgumentNullException>(() => new OutputCell(_indicatorColumn, _row, IndicatorData.Empty, _images, _manager));
        }

        [Fact]
        public void ConditionCellDrawsItsShapeOrItsBackground()
        {
            var overbought = condition("Overbought", true, Color.Red, 3);
            var cell = conditionCell(overbought);

            // Right alignment in a 30-by-12 rectangle puts the shape near the right edge: pixel
            // (24,10) is red and pixel (5,6) is fully transparent.
            var shape = (Bitmap)cell.GetShape(new Rectangle(0, 0, 30, 12), HorizontalAlignment.Right);
            Assert.True(cell.ToDrawShape);
            Assert.Equal(Color.Red.ToArgb(), shape.GetPixel(24, 10).ToArgb());
            Assert.Equal(0, shape.GetPixel(5, 6).A);
            // While a shape is drawn, the background stays unfilled; the clipboard shows the
            // condition's bool.
            Assert.True(cell.BackgroundColor.IsEmpty);
            Assert.Equal(true.ToString(), cell.ClipboardText);

            // Shape index 0 means no shape, so the cell fills its background with the condition
            // colour instead and GetShape returns null.
            overbought.ShapeIndex = 0;
            cell.Update();
            Assert.False(cell.ToDrawShape);
            Assert.Null(cell.GetShape(new Rectangle(0, 0, 30, 12), HorizontalAlignment.Left));
            Assert.Equal(Color.Red, cell.BackgroundColor);

            // A false condition neither draws a shape nor fills the background.
            overbought.Value = false;
            cell.Update();
            Assert.False(cell.ToFillBackground);
            Assert.False(cell.ToDrawShape);
        }

        [Fact]
        public void CellsSortConsistently()
        {
            // Mixed cell kinds: the two condition cells hold bools, the label and output cells
            // hold doubles, and the empty cell and labelCell(null) hold null.
            var cells = new List<CellBase> { labelCell(3), new EmptyCell(_manager), labelCell(null), conditionCell(condition("c", true, Color.Red)), labelCell(1), outputCell(), conditionCell(condition("d", false, Color.Red)), labelCell(2) };

            // Sorting puts false before true, then the numbers in ascending order, then the
            // null-valued cells last.
            cells.Sort();

            Assert.Equal(new object[] { false, true, 1.0, 2.0, 3.0, 72.5, null, null }, cells.Select(cell => cell.CellValue));
            // Any cell ranks above a null reference, two null-valued cells compare equal, and a
            // non-cell argument throws InvalidCastException.
            Assert.True(cells[0].CompareTo(null) > 0);
            Assert.Equal(0, cells[6].CompareTo(cells[7]));
            Assert.Throws<InvalidCastException>(() => cells[0].CompareTo("x"));
        }

        [Fact]
        public void VisualizationColoursAndHistogramDecideWhatIsDrawn()
        {
            _curve.Conditions.Add(condition("Overbought", true, Color.Red));
            var output = outputCell();
            var label = labelCell(1);
            IVisualParametersCell visual = output;

            // The visualization colours set text and background, but the output cell keeps red
            // from its met condition as its background.
            visual.SetVisualizationColors(Color.White, Color.Black);
            ((IVisualParametersCell)label).SetVisualizationColors(Color.White, Color.Black);

            Assert.Equal(new[] { Color.White, Color.Red, Color.White, Color.Black }, new[] { output.TextColor, output.BackgroundColor, label.TextColor, label.BackgroundColor });
            // MatchableValue is the output's number, 72.5.
            Assert.Equal(72.5, visual.MatchableValue);
            Assert.True(label.ToDrawText);
            // An active histogram hides label text until IsTextShown is set; the label column
            // reads _parameters directly, so no Update is needed between the checks.
            _parameters.Histogram = new HistogramGroup { IsActive = true };
            Assert.False(label.ToDrawText);
            _parameters.Histogram.IsTextShown = true;
            Assert.True(label.ToDrawText);
            // The output cell still draws text while the histogram is active.
            Assert.True(output.ToDrawText);
        }

        [Fact]
        public void ToolTipsListCaptionsLinesAndMetConditions()
        {
            // Active Between with reversed bounds 2 and 1; 1.5 lies between them, so this
            // condition is listed.
            _parameters.ConditionalColoringConditions.Add(new ConditionalColoringCondition { IsActive = true, Operator = ConditionOperator.Between, Parameters = new[] { "2", "1" }, Color = Color.Green });
            // Inactive conditions are skipped.
            _parameters.ConditionalColoringConditions.Add(new ConditionalColoringCondition { IsActive = false, Operator = ConditionOperator.GreaterThan, Parameters = new[] { "0" } });
            // "x" does not parse as a number, so this condition is not listed.
            _parameters.ConditionalColoringConditions.Add(new ConditionalColoringCondition { IsActive = true, Operator = ConditionOperator.GreaterThan, Parameters = new[] { "x" } });
            // 1.5 is not between 0 and 1, so NotBetween is met.
            _parameters.ConditionalColoringConditions.Add(new ConditionalColoringCondition { IsActive = true, Operator = ConditionOperator.NotBetween, Parameters = new[] { "0", "1" }, Color = Color.Blue });
            // 1.5 has a value, so HasNoValue is not met.
            _parameters.ConditionalColoringConditions.Add(new ConditionalColoringCondition { IsActive = true, Operator = ConditionOperator.HasNoValue });
            // Only the first parameter appears in the caption, "LessThan 2", and 1.5 is less than
            // 2.
            _parameters.ConditionalColoringConditions.Add(new ConditionalColoringCondition { IsActive = true, Operator = ConditionOperator.LessThan, Parameters = new[] { "2", "9" } });
            _curve.Conditions.Add(condition("Overbought", true, Color.Red));
            _curve.Conditions.Add(condition("Oversold", false, Color.Red));

            var label = labelCell(1.5).GetToolTipData();
            // Turning on parameter display makes the second title "RSI(14)": the study name
            // followed by its parameter.
            _indicatorColumn.AreIndicatorParametersShown = true;
            var output = outputCell().GetToolTipData();
            // Custom names replace the indicator name in captions and the column's title.
            _indicatorColumn.CustomIndicatorName = "Mine";
            _indicatorColumn.CustomName = "My column";
            var custom = outputCell().GetToolTipData();

            Assert.Equal(new[] { "EURUSD", "", "Last", "1.50" }, new[] { label.FirstTitle, label.SecondTitle, label.ContentData[0].Caption, label.ContentData[0].Text });
            Assert.Equal(new[] { "Between 2 1", "NotBetween 0 1", "LessThan 2" }, label.SimpleConditionsData.Select(data => data.Caption));
            Assert.Equal(new[] { "RSI(14)", "RSI(14): Value", "Overbought (> 70)" }, new[] { output.SecondTitle, output.ContentData[0].Caption, output.ContentData[1].Caption });
            // Only the met Overbought condition follows the output line; Oversold is false and is
            // left out.
            Assert.Equal(2, output.ContentData.Count);
            Assert.Equal(new[] { "My column", "Mine: Value" }, new[] { custom.SecondTitle, custom.ContentData[0].Caption });
            Assert.Equal("Mine: Overbought (> 70)", conditionCell(_curve.Conditions[0]).GetToolTipData().ContentData[0].Caption);
            Assert.Null(new EmptyCell(_manager).GetToolTipData());
        }

        [Fact]
        public void EmptyCellStatusFollowsColumnAndRow()
        {
            // A trading-enabled child of _row; the status assertions below depend on it.
            var child = new PortfolioMonitorRow(new SymbolSpecification("EURUSD Z6") { IsTradingEnabled = true }, _row);
            var trading = new PortfolioMonitorLabelColumn("Buy", true, null, ColumnTypeFilter.TradingColumnFilter);
            // Six cases: no column, a column built with false, the label column on the parent row,
            // the label column on the child row, the trading column on the child row, and the
            // trading column on a new XYZ row.
            var cells = new[] { new EmptyCell(_manager), new EmptyCell(new PortfolioMonitorLabelColumn("Old", false, null), _row, _manager), new EmptyCell(_labelColumn, _row, _manager), new EmptyCell(_labelColumn, child, _manager), new EmptyCell(trading, child, _manager), new EmptyCell(trading, new PortfolioMonitorRow(new SymbolSpecification("XYZ"), _row), _manager) };

            foreach (var cell in cells)
            {
                cell.Update();
            }

            // The expected statuses, in the same order as the cases above.
            Assert.Equal(new[] { MonitorCellStatus.Correct, MonitorCellStatus.Incorrect, MonitorCellStatus.Correct, MonitorCellStatus.Disabled, MonitorCellStatus.Disabled, MonitorCellStatus.Correct }, cells.Select(cell => cell.CellState.Status).ToArray());
            Assert.Equal("", cells[3].ClipboardText);
        }
    }
}
