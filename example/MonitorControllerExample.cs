/*
 * Builds cells of a portfolio monitor for EURUSD and GBPUSD rows and prints how they react to data
 * and state changes. Label cells read ValueOutput objects that the example fills by hand.
 * Indicator cells read a StudyOutput and its StudyConditions. Every cell shares one
 * CellComparisonManager. The label column shares one VisualParameters object through its column
 * context, so changes to that object after the cells exist are seen through the cells. Each
 * printout follows Subscribe, Update or a change to the data. The cells' texts and states are read
 * only after the data changes are applied.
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
using QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor;
using QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource;
using QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip;
using QUAREVIA.Monitor.Service.MonitorControllerContract.Utils;
using QUAREVIA.Monitor.Service.ComponentsContract;

namespace QUAREVIA.Example
{
    /// <summary>
    /// Part 004: the cells of a small portfolio monitor (rows for EURUSD and GBPUSD, a label column
    /// and an indicator column), fed by the stand-in study engine and label feed.
    /// </summary>
    internal static class MonitorControllerExample
    {
        #region Run

        public static void Run(string[] args)
        {
            // The one manager instance is passed to every cell below, including the empty ones.
            var manager = new CellComparisonManager();
            var images = new ConditionShapeImageProvider();
            // Histogram and the colouring condition on values above 1.0 reach the label cells only
            // through the column context built from this object.
            var parameters = new VisualParameters { Histogram = new HistogramGroup { IsActive = true } };
            parameters.ConditionalColoringConditions.Add(new ConditionalColoringCondition { Operator = ConditionOperator.GreaterThan, Parameters = new[] { "1.0" }, Color = Color.Green, IsActive = true });
            var labelColumn = new PortfolioMonitorLabelColumn("Last", true, new PortfolioMonitorColumnContext(parameters)) { IsFastMarketSupported = true };
            // Unlike the label column, this column gets no context.
            var indicatorColumn = new PortfolioMonitorIndicatorColumn("RSI", "RSI", true, null) { AreIndicatorParametersShown = true };
            // The null parent makes these top-level rows; the child row further down passes eur
            // here instead.
            var eur = new PortfolioMonitorRow(new SymbolSpecification("EURUSD"), null);
            var gbp = new PortfolioMonitorRow(new SymbolSpecification("GBPUSD"), null);

            // The output is marked Successful, but nothing has been published to it yet.
            var eurLast = new ValueOutput<double> { State = ValueRequestState.Successful };
            var eurCell = new DoubleLabelCell(eurLast, labelColumn, eur, manager);
            // Update runs before Subscribe and before any data, showing the text and copy value of
            // a cell that has none.
            eurCell.Update();
            Console.WriteLine("1. before data: text \"{0}\", copy {1}", eurCell.Text, eurCell.ClipboardText);
            eurCell.Subscribe();
            eurLast.Publish(1.1002, "1.1002");
            eurCell.Update();
            Console.WriteLine("   EURUSD: text {0}, value {1}, copy {2}, dirty {3}", eurCell.Text, eurCell.Value, eurCell.ClipboardText, eurCell.IsDirty);
            // IsDirty is reset by hand, so the next Update shows whether an unchanged value marks
            // the cell again.
            eurCell.IsDirty = false;
            eurCell.Update();
            Console.WriteLine("   same value again: dirty {0}", eurCell.IsDirty);
            // Only the row's hint changes here; the value stays the same.
            eur.PriceDisplayHint = new PriceDisplayHintProvider.PriceDisplayHint(true, TickRange.None, NetChangeType.Up);
            eurCell.Update();
            Console.WriteLine("   fast market hint: dirty {0}", eurCell.IsDirty);
            // This output is filled before its cell exists, so the first Update after Subscribe
            // already finds data.
            var gbpVolume = new ValueOutput<int> { State = ValueRequestState.Successful };
            gbpVolume.Publish(1500, "1,500");
            var gbpCell = new IntegerLabelCell(gbpVolume, labelColumn, gbp, manager);
            gbpCell.Subscribe();
            gbpCell.Update();
            Console.WriteLine("   GBPUSD volume cell: text {0}, value {1}", gbpCell.Text, gbpCell.Value);
            gbpCell.Unsubscribe();
            Console.WriteLine("   unsubscribed: text \"{0}\", copy {1}, status {2}", gbpCell.Text, gbpCell.ClipboardText, gbpCell.CellState.Status);

            Console.Write("2. states:");
            // Each resolve state is set on the row's symbol and read back through the cell's
            // status.
            foreach (var resolve in new[] { ResolveState.Failed, ResolveState.Refreshing, ResolveState.Pending })
            {
                eur.SymbolSpecification.ResolveState = resolve;
                eurCell.Update();
                Console.Write(" {0}->{1}", resolve, eurCell.CellState.Status);
            }
            // The symbol goes back to Resolved before the loop over request states, and that loop
            // leaves the output on Successful.
            eur.SymbolSpecification.ResolveState = ResolveState.Resolved;
            foreach (var state in new[] { ValueRequestState.AwaitingFirstResponse, ValueRequestState.ResponseTimeout, ValueRequestState.ServiceUnavailable, ValueRequestState.Successful })
            {
                eurLast.State = state;
                eurCell.Update();
                Console.Write(" {0}->{1}", state, eurCell.CellState.Status);
            }
            // Passing false asks for the status while awaiting a first response with no data.
            Console.WriteLine("; waiting without data: {0}", CellBase.GetCellStatus(ValueRequestState.AwaitingFirstResponse, false));

            var rsi = new StudyManager("RSI", "14");
            var curve = new StudyCurve();
            var oversold = new StudyCondition("Oversold", "< 30") { Value = false, Color = Color.Orange, ValueRequestState = ValueRequestState.Successful };
            var overbought = new StudyCondition("Overbought", "> 70") { Value = true, Color = Color.Red, ShapeIndex = 1, ValueRequestState = ValueRequestState.Successful };
            curve.Conditions.Add(oversold);
            curve.Conditions.Add(overbought);
            var rsiOutput = new StudyOutput("RSI") { Value = new FormattedExpressionData(72.5, "72.50"), Color = Color.Navy, ValueRequestState = ValueRequestState.Successful };
            // The condition argument is null for this output cell; the condition cell below passes
            // overbought there.
            var outputCell = new OutputCell(indicatorColumn, eur, new IndicatorData(rsi, curve, rsiOutput, null, true), images, manager);
            outputCell.Subscribe();
            outputCell.Update();
            Console.WriteLine("3. output cell: text {0}, colour {1}, background {2}, conditions [{3}], asterisk {4}", outputCell.Text, outputCell.TextColor.Name, outputCell.BackgroundColor.Name, string.Join(", ", outputCell.GetConditionsState()), outputCell.ToDrawAsterisk);
            // The request state is changed and set back with no Update in between, so
            // ToDrawAsterisk is read straight from the output's state.
            rsiOutput.ValueRequestState = ValueRequestState.InitialRequestFailure;
            Console.WriteLine("   initial request failed: asterisk {0}", outputCell.ToDrawAsterisk);
            rsiOutput.ValueRequestState = ValueRequestState.Successful;
            // Oversold is removed and divergence added before UpdateConditions, and the
            // IsSubscribed flags show how each change was handled.
            var divergence = new StudyCondition("Divergence", "") { ValueRequestState = ValueRequestState.Requesting };
            curve.Conditions.Remove(oversold);
            curve.Conditions.Add(divergence);
            outputCell.UpdateConditions();
            Console.WriteLine("   conditions updated: oversold subscribed {0}, overbought {1}, divergence {2}", oversold.IsSubscribed, overbought.IsSubscribed, divergence.IsSubscribed);

            var conditionCell = new ConditionCell(indicatorColumn, gbp, new IndicatorData(rsi, curve, rsiOutput, overbought, true), images, manager);
            conditionCell.Subscribe();
            conditionCell.Update();
            // The cast assumes GetShape returns a Bitmap; (20, 8) is the centre of the 40 by 16
            // rectangle.
            var shape = conditionCell.GetShape(new Rectangle(0, 0, 40, 16), HorizontalAlignment.Center);
            Console.WriteLine("4. condition true with a circle: shape {0}x{1}, centre pixel {2}, fills the background {3}", shape.Width, shape.Height, ((Bitmap)shape).GetPixel(20, 8).Name, conditionCell.ToFillBackground);
            // Per the printout, ShapeIndex 0 means no shape.
            overbought.ShapeIndex = 0;
            conditionCell.Update();
            Console.WriteLine("   no shape: shape {0}, background {1}", conditionCell.ToDrawShape, conditionCell.BackgroundColor.Name);
            overbought.Value = false;
            conditionCell.Update();
            Console.WriteLine("   false: shape {0}, fills the background {1}", conditionCell.ToDrawShape, conditionCell.ToFillBackground);
            // The value and shape index are restored for the tooltip and sort steps that follow.
            overbought.Value = true;
            overbought.ShapeIndex = 1;

            // The second cell's output is never published to, so it gives the sort a cell with no
            // value.
            var cells = new List<CellBase> { eurCell, new DoubleLabelCell(new ValueOutput<double>(), labelColumn, gbp, manager) };
            foreach (var value in new[] { 1.3, 0.9 })
            {
                var output = new ValueOutput<double>();
                // ToString uses the current culture, so the text may use a comma decimal
                // separator.
                output.Publish(value, value.ToString());
                var cell = new DoubleLabelCell(output, labelColumn, gbp, manager);
                cell.Subscribe();
                cell.Update();
                cells.Add(cell);
            }
            // List.Sort with no comparer uses the cells' IComparable implementation and throws
            // InvalidOperationException if there is none.
            cells.Sort();
            // Cells without a value print as "(none)".
            Console.WriteLine("5. sorted: {0}", string.Join(", ", cells.Select(cell => cell.CellValue ?? "(none)")));

            // Calling through the interface works whether the cell implements
            // SetVisualizationColors explicitly or publicly.
            IVisualParametersCell visual = outputCell;
            visual.SetVisualizationColors(Color.White, Color.Black);
            Console.WriteLine("6. visualization colours: text {0}, background {1} (the condition's); label cell draws text over its histogram: {2}", outputCell.TextColor.Name, outputCell.BackgroundColor.Name, eurCell.ToDrawText);
            // The flag is changed on the shared parameters object after the cells are built, and
            // eurCell's ToDrawText is read again to show the change.
            parameters.Histogram.IsTextShown = true;
            Console.WriteLine("   histogram shows text: {0}", eurCell.ToDrawText);

            show("7. label", eurCell.GetToolTipData());
            show("   output", outputCell.GetToolTipData());
            Console.WriteLine("   empty cell: {0}", new EmptyCell(manager).GetToolTipData() == null ? "none" : "some");

            // A trading column that is given no context and that filters by column type.
            var trading = new PortfolioMonitorLabelColumn("Buy", true, null, ColumnTypeFilter.TradingColumnFilter);
            var child = new PortfolioMonitorRow(new SymbolSpecification("EURUSD Z6"), eur);
            var disabledColumn = new PortfolioMonitorLabelColumn("Old", false, null);
            // The four cells cover no row or column, a disabled column, a child row in a label
            // column and a child row in a trading column.
            var emptyCells = new[] { new EmptyCell(manager), new EmptyCell(disabledColumn, eur, manager), new EmptyCell(labelColumn, child, manager), new EmptyCell(trading, child, manager) };
            foreach (var cell in emptyCells)
            {
                cell.Update();
            }
            Console.WriteLine("8. empty cells: no row {0}, disabled column {1}, child row {2} (copies \"{3}\"), trading column for an untradable symbol {4}", emptyCells[0].CellState.Status, emptyCells[1].CellState.Status, emptyCells[2].CellState.Status, emptyCells[2].ClipboardText, emptyCells[3].CellState.Status);
        }

        #endregion

        #region Private methods

        private static void show(string name, ToolTipData toolTip)
        {
            Console.WriteLine("{0} tooltip: {1} / {2}", name, toolTip.FirstTitle, toolTip.SecondTitle);
            foreach (var line in toolTip.ContentData)
            {
                Console.WriteLine("     {0}: {1} ({2})", line.Caption, line.Text, line.State.Status);
            }
            // When SimpleConditionsData is null, an empty array keeps the foreach from throwing.
            foreach (var condition in toolTip.SimpleConditionsData ?? new QUAREVIA.Monitor.Service.ComponentsContract.ToolTipBodyComponentsContract.SimpleConditionData[0])
            {
                Console.WriteLine("     met: {0} ({1})", condition.Caption, condition.Color.Name);
            }
        }

        #endregion
    }
}
