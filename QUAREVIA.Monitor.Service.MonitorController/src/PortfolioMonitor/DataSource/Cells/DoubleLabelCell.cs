/*
 * Numeric label cell over an output of doubles. Value reads the current output's value and is null
 * while the output has produced nothing; everything else is inherited from NumericLabelCell.
 */
namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells
{
	#region Using Directives

	using QUAREVIA.Market.Domain.Data.Output;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;

	#endregion

	internal sealed class DoubleLabelCell: NumericLabelCell<double, double>
	{
		#region Constructors

		public DoubleLabelCell(ISubscribableValueOutput<double> labelOutput, IPortfolioMonitorColumn column, IPortfolioMonitorRow row, ICellComparisonManager cellComparisonManager) : base(labelOutput, column, row, cellComparisonManager)
		{}

		#endregion

		#region Overrides of NumericLabelCell<double,double>

		public override double? Value => SubscribableValueOutput.Value?.Value;

		#endregion
	}
}
