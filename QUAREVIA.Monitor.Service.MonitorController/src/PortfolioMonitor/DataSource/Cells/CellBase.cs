/*
 * Holds the shared state and refresh cycle for a portfolio monitor grid cell: its text, clipboard
 * text, colors, histogram and heatmap values, and a status that says whether data is available.
 * Update first recomputes the status from the row's symbol resolve state, or from the subclass's
 * value request state once the symbol is resolved. It then asks the subclass to refresh its data
 * through UpdateCellData and ORs both change flags into IsDirty, so callers can tell whether to
 * redraw. Colors come in two layers, business colors that subclasses derive from data and
 * visualization colors passed to SetVisualizationColors. Subscribe and Unsubscribe toggle a flag
 * and log the change at debug level, and Unsubscribe and Dispose both go through the overridable
 * UnsubscribeFromData.
 */
namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells
{
	#region Using Directives

	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
	using QUAREVIA.Framework.Core.Utility;
	using QUAREVIA.Market.Domain.Data;
	using QUAREVIA.Monitor.Domain.Data;
	using QUAREVIA.Monitor.Service.MonitorControllerContract;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
	using QUAREVIA.Monitor.Service.Resources;

	#endregion

	internal abstract class CellBase: IComparable, ISubscribable, IDisposable
	{
		/// <summary>
		/// Returned as the clipboard text when the cell state reports that it has no data.
		/// </summary>
		internal const string LARGE_NA_TEXT = "N/A";

		#region Fields

		private string _text = string.Empty;
		private string _clipboardText = string.Empty;

		/// <summary>Computed background color for rendering. Business color has higher priority.</summary>
		private Color _visualizationBackgroundColor = Color.Empty;

		/// <summary>Computed text color for rendering. Visualization color has higher priority.</summary>
		private Color _visualizationTextColor = Color.Empty;

		/// <summary>Background color depends only from data.</summary>
		protected Color BusinessBackgroundColor = Color.Empty;

		/// <summary>Text color depends only from data.</summary>
		protected Color BusinessTextColor = Color.Empty;

		/// <summary>
		/// Starts as the Correct state and is replaced on every Update.
		/// </summary>
		private MonitorCellState _cellState;

		/// <summary>
		/// Within this class it is only ever ORed to true; clearing it is left to whoever reads it
		/// through the IsDirty setter.
		/// </summary>
		private bool _isDirty;

		protected internal readonly IPortfolioMonitorColumn Column;

		protected internal readonly IPortfolioMonitorRow Row;

		/// <summary>
		/// Set to IndicatorData.Empty by the column/row constructor that takes no indicator data,
		/// and never assigned by the constructor that takes only the comparison manager.
		/// </summary>
		private readonly IndicatorData _indicatorData;

		private bool _isSubscribed;

		/// <summary>
		/// Null means there is no value; a null HistogramValue also turns ToDrawHistogram off.
		/// </summary>
		private double? _heatmapValue;
		private double? _histogramValue;

		#endregion

		#region Constructors

		/// <summary>
		/// Used alone only for cells without a column or row, such as EmptyCell's first
		/// constructor. Column and Row stay null, and both getCellStatus and the debug log check
		/// for that.
		/// </summary>
		protected CellBase(ICellComparisonManager cellComparisonManager)
		{
			CellComparisonManager = cellComparisonManager.EnsureArgumentNotNull(nameof(cellComparisonManager));

			_cellState = MonitorUtils.GetMonitorCellState(MonitorCellStatus.Correct);
			IsTradeStatusHighlighted = false;
		}

		protected CellBase(IPortfolioMonitorColumn column, IPortfolioMonitorRow row, ICellComparisonManager cellComparisonManager)
			: this(column, row, IndicatorData.Empty, cellComparisonManager)
		{ }

		protected CellBase(IPortfolioMonitorColumn column, IPortfolioMonitorRow row, IndicatorData indicatorData, ICellComparisonManager cellComparisonManager)
			: this(cellComparisonManager)
		{
			Column = column.EnsureArgumentNotNull(nameof(column));
			Row = row.EnsureArgumentNotNull(nameof(row));

			_indicatorData = indicatorData;
		}

		#endregion

		#region Methods

		public abstract int CompareTo(object other);

		/// <summary>
		/// The business color wins, so a cell colored by its data keeps that background even when a
		/// visualization background is set.
		/// </summary>
		public Color BackgroundColor
		{
			[DebuggerStepThrough]
			get
			{
				if (!BusinessBackgroundColor.IsEmpty)
					return BusinessBackgroundColor;

				return _visualizationBackgroundColor;
			}
		}

		/// <summary>
		/// Priority is the opposite of BackgroundColor: a visualization text color overrides the
		/// business one.
		/// </summary>
		public Color TextColor
		{
			[DebuggerStepThrough]
			get
			{
				if (!_visualizationTextColor.IsEmpty)
					return _visualizationTextColor;

				return BusinessTextColor;
			}
		}

		public bool ToFillBackground
		{
			[DebuggerStepThrough]
			get { return !BackgroundColor.IsEmpty; }
		}

		public string Text
		{
			[DebuggerStepThrough]
			get { return _text; }
			[DebuggerStepThrough]
			protected set { _text = value; }
		}

		/// <summary>
		/// A disabled cell copies as empty and a cell whose state reports no data copies as N/A,
		/// whatever value is stored. Otherwise the value set by the subclass is returned.
		/// </summary>
		public virtual string ClipboardText
		{
			get
			{
				if (_cellState.Status == MonitorCellStatus.Disabled)
					return string.Empty;

				if (!_cellState.HasData)
					return LARGE_NA_TEXT;

				return _clipboardText;
			}
			set { _clipboardText = value; }
		}

		public bool IsDirty
		{
			[DebuggerStepThrough]
			get { return _isDirty; }
			[DebuggerStepThrough]
			set { _isDirty = value; }
		}

		public virtual bool IsEmpty
		{
			[DebuggerStepThrough]
			get { return false; }
		}

		public virtual bool IsTradeStatusHighlighted { get; protected set; }

		public MonitorCellState CellState
		{
			[DebuggerStepThrough]
			get { return _cellState; }
		}

		/// <summary>
		/// Same as CellState here; it is virtual so a subclass can expose a different underlying
		/// state.
		/// </summary>
		public virtual MonitorCellState OriginalCellState
		{
			[DebuggerStepThrough]
			get { return _cellState; }
		}

		#region IMonitorCell Members

		public virtual bool ToDrawAsterisk
		{
			[DebuggerStepThrough]
			get { return false; }
		}

		/// <summary>
		/// No shape by default; ConditionCell overrides both overloads.
		/// </summary>
		public virtual Image GetShape(Rectangle bounds, HorizontalAlignment alignment)
		{
			return null;
		}

		public virtual Image GetShape(Rectangle bounds, HorizontalAlignment alignment, Color shapeColor)
		{
			return null;
		}

		#endregion

		#endregion

		protected ICellComparisonManager CellComparisonManager { get; private set; }

		/// <summary>
		/// Each color is compared on its own, so IsDirty is set only if at least one of them really
		/// changed.
		/// </summary>
		protected void SetVisualizationColors(Color foreColor, Color backColor)
		{
			IsDirty |= UpdateField(ref _visualizationTextColor, foreColor);
			IsDirty |= UpdateField(ref _visualizationBackgroundColor, backColor);
		}

		#region Overrides of MonitorCellBase

		public bool IsSubscribed
		{
			[DebuggerStepThrough]
			get { return _isSubscribed; }
		}

		#endregion

		#region ISubscribable Members

		public virtual void Subscribe()
		{
			subscribe(true);
		}

		/// <summary>
		/// Unlike Subscribe, this runs Update at once so the status reflects the unsubscribed cell;
		/// for a ValueCell on a resolved symbol that gives NoData.
		/// </summary>
		public void Unsubscribe()
		{
			UnsubscribeFromData();
			Update();
		}

		#endregion

		#region IMonitorCell Members

		public virtual bool ToDrawHistogram
		{
			[DebuggerStepThrough]
			get { return HistogramValue != null; }
		}

		public double? HistogramValue
		{
			[DebuggerStepThrough]
			get { return _histogramValue; }
			protected set { IsDirty |= UpdateField(ref _histogramValue, value); }
		}

		public double? HeatmapValue
		{
			[DebuggerStepThrough]
			get { return _heatmapValue; }
			protected set { IsDirty |= UpdateField(ref _heatmapValue, value); }
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Only releases the data subscription and, unlike Unsubscribe, runs no Update.
		/// </summary>
		public virtual void Dispose()
		{
			UnsubscribeFromData();
		}

		#endregion

		#region Methods

		/// <summary>
		/// By default nothing has been requested, which GetCellStatus maps to NoData.
		/// </summary>
		protected virtual void GetValueRequestState(out ValueRequestState valueRequestState, out bool hasData)
		{
			valueRequestState = ValueRequestState.NotInitiated;
			hasData = false;
		}

		protected virtual MonitorCellStatus GetMonitorCellStatus()
		{
            GetValueRequestState(out ValueRequestState valueRequestState, out bool hasData);
			return GetCellStatus(valueRequestState, hasData);
		}

		/// <summary>
		/// Example: AwaitingFirstResponse with hasData true gives NoNewData because an earlier
		/// value exists, and with hasData false it gives Waiting. Any state not listed yields
		/// Correct.
		/// </summary>
		public static MonitorCellStatus GetCellStatus(ValueRequestState valueRequestState, bool hasData)
		{
			switch (valueRequestState)
			{
				case ValueRequestState.ResponseTimeout:
					return MonitorCellStatus.Timeout;

				case ValueRequestState.ServiceUnavailable:
					return MonitorCellStatus.Unavailable;

				case ValueRequestState.AwaitingFirstResponse when !hasData:
					return MonitorCellStatus.Waiting;

				case ValueRequestState.AwaitingFirstResponse:
					return MonitorCellStatus.NoNewData;

				case ValueRequestState.NotInitiated:
					return MonitorCellStatus.NoData;

				default:
					return MonitorCellStatus.Correct;
			}

		}

		/// <summary>
		/// Returns at once when the flag already matches, so repeated Subscribe or Unsubscribe
		/// calls neither change anything nor log. Captions are gathered only when debug logging is
		/// on. A row whose symbol specification is empty and unresolvable is labelled with the
		/// blank comment row caption.
		/// </summary>
		private void subscribe(bool toSubscribe)
		{
			if (_isSubscribed == toSubscribe)
				return;

			_isSubscribed = toSubscribe;

			if (Log.IsDebugEnabled)
			{
                string methodName = toSubscribe ? "Subscribe" : "Unsubscribe";

                string indicatorCaption = string.Empty;
                string columnCaption = string.Empty;
				if (Column != null)
				{
					columnCaption = Column.GetCaption(true);

					if (Column is IPortfolioMonitorIndicatorColumn column)
						indicatorCaption = column.GetIndicatorCaption(true);
				}

                string symbol = string.Empty;
                if (Row != null)
                {
                    if (Row.SymbolSpecification.IsEmptyUnresolvableSpecification())
                        symbol = Resource.BlankCommentRowCaption;
                    else
                        symbol = Row.SymbolSpecification.DisplaySymbol;
                }

                Log.Debug("[CellBase.{0}] Symbol:{1}, Primary caption:{2}, Secondary caption:{3}.", methodName, symbol, columnCaption, indicatorCaption);
			}
		}

		protected virtual void UnsubscribeFromData()
		{
			subscribe(false);
		}

		/// <summary>
		/// Returns true only when the value actually changed, so callers can OR the result into
		/// their dirty flag. For Nullable&lt;T&gt;, Equals treats two nulls as equal.
		/// </summary>
		protected static bool UpdateField<T>(ref T field, T newValue)
		{
			if (!field.Equals(newValue))
			{
				field = newValue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only Status is compared, so a new state with the same status does not mark the cell
		/// dirty.
		/// </summary>
		private bool updateCellState()
		{
			MonitorCellState oldState = _cellState;
			_cellState = MonitorUtils.GetMonitorCellState(getCellStatus());

			return oldState.Status != CellState.Status;
		}

		/// <summary>
		/// Symbol resolution takes precedence over data: the subclass's value request state decides
		/// the status only when the resolve state is none of the four listed. A cell with no row is
		/// always Correct.
		/// </summary>
		private MonitorCellStatus getCellStatus()
		{
			if (Row == null)
				return MonitorCellStatus.Correct;

			switch (Row.SymbolSpecification.ResolveState)
			{
				case ResolveState.Resolving:
					return MonitorCellStatus.Correct;

				case ResolveState.Failed:
					return MonitorCellStatus.InvalidSymbol;

				case ResolveState.Refreshing:
					return MonitorCellStatus.RefreshSymbol;

				case ResolveState.Pending:
					return MonitorCellStatus.ErrorOnResolve;

				default:
					return GetMonitorCellStatus();
			}
		}

		/// <summary>
		/// Subclasses refresh their displayed values here and return whether anything visible
		/// changed.
		/// </summary>
		protected abstract bool UpdateCellData();

		public virtual bool IsCellDataInRequest
		{
			[DebuggerStepThrough]
			get { return _cellState.IsCellDataInRequest; }
		}

		public virtual object CellValue
		{
			[DebuggerStepThrough]
			get { return null; }
		}

		public virtual void SetModificationMarker(bool cellModified) {}

		public object Identity
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Use when need to update cell.
		/// </summary>
		public void Update()
		{
			// State is refreshed before data so that UpdateCellData sees the new CellState. Both
			// lines always run because |= does not short-circuit.
			_isDirty |= updateCellState();
			_isDirty |= UpdateCellData();
		}

		public override string ToString()
		{
			return _text ?? string.Empty;
		}

		#region Implementation of IMonitorCell

		public IndicatorData IndicatorData
		{
			[DebuggerStepThrough]
			get { return _indicatorData; }
		}

		#endregion

		#endregion
	}
}
