/*
 * A placeholder cell that draws nothing, has no tooltip and never reports a data change, so only a
 * change in its status can make it dirty. No row or column gives Correct and a disabled column
 * gives Incorrect; otherwise the row and the column's trading filter choose between Disabled and
 * Correct.
 */
namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells
{
	#region Using Directives

	using System.Diagnostics;
	using QUAREVIA.Monitor.Domain.Data;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip;

	#endregion

	[DebuggerStepThrough]
	sealed class EmptyCell: CellBase, IPortfolioMonitorCell
	{
		public EmptyCell(ICellComparisonManager cellComparisonManager): base(cellComparisonManager)
		{ }

		public EmptyCell(IPortfolioMonitorColumn column, IPortfolioMonitorRow row, ICellComparisonManager cellComparisonManager) : base(column, row, cellComparisonManager)
		{ }

		public EmptyCell(IPortfolioMonitorColumn column, IPortfolioMonitorRow row, IndicatorData indicatorData, ICellComparisonManager cellComparisonManager) : base(column, row, indicatorData, cellComparisonManager)
		{ }

		#region IPortfolioMonitorCell Members

		public override bool IsEmpty => true;

		public bool ToDrawText
		{
			get { return false; }
		}

		public bool ToDrawShape
		{
			get { return false; }
		}

		public bool ToDrawModificationMarker
		{
			get { return false; }
		}

		public ToolTipData GetToolTipData()
		{
			return null;
		}

		#endregion

		#region Overrides of MonitorCellBase

		public override int CompareTo(object other)
		{
			return CellComparisonManager.CompareCells(this, (CellBase)other);
		}

		protected override bool UpdateCellData()
		{
			return false;
		}

		/// <summary>
		/// Example: a child row, meaning one with a parent, under an enabled non-trading column
		/// gives Disabled, which also makes its clipboard text empty. A header row, or a trading
		/// column whose symbol is not enabled for trading, gives Correct.
		/// </summary>
		protected override MonitorCellStatus GetMonitorCellStatus()
		{
			if (Row == null || Column == null)
				return MonitorCellStatus.Correct;

			if (!((PortfolioMonitorColumnBase)Column).IsEnabled)
				return MonitorCellStatus.Incorrect;

			var isHeaderRow = Row.ParentRow == null;
			var isSymbolDisabledForTrading = Column.Match(ColumnTypeFilter.TradingColumnFilter)
						 && !Row.SymbolSpecification.IsSymbolEnabledForTrading();

			return !isHeaderRow && !isSymbolDisabledForTrading
				? MonitorCellStatus.Disabled
				: MonitorCellStatus.Correct;
		}

		#endregion
	}
}
