/*
 * Numeric label cell over an integer output, whose Value is widened to a nullable double. The
 * null-conditional read returns null while the output has no current value, and everything else is
 * inherited from NumericLabelCell.
 */
namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells
{
	#region Using Directives

	using QUAREVIA.Market.Domain.Data.Output;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;

	#endregion

	internal sealed class IntegerLabelCell: NumericLabelCell<int, double>
	{
		#region Constructors

		public IntegerLabelCell(ISubscribableValueOutput<int> labelOutput, IPortfolioMonitorColumn column, IPortfolioMonitorRow row, ICellComparisonManager cellComparisonManager) : base(labelOutput, column, row, cellComparisonManager)
		{}

		#endregion

		#region Overrides of NumericLabelCell<int,double>

		public override double? Value => SubscribableValueOutput.Value?.Value;

		#endregion
	}
}
