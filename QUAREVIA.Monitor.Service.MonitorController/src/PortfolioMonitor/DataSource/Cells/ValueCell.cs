/*
 * Base for cells that show one typed value from a subscribable output. Subscribe sets the base
 * flag and then subscribes the output. Unsubscribing stops the output, drops the last output data
 * and blanks the text and clipboard text before the base flag is cleared. Text and clipboard text
 * are built from LastOutputData, which subclasses set. The status comes from the output's request
 * state while subscribed and from NotInitiated otherwise.
 */
namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells
{
	#region Using Directives

	using System;
	using System.Diagnostics;
	using QUAREVIA.Framework.Core.Utility;
	using QUAREVIA.Market.Domain.Data;
	using QUAREVIA.Market.Domain.Data.Output;
	using QUAREVIA.Market.Service.StudyEngineContract;
	using QUAREVIA.Market.UI.StudyEngineUtility.ConditionImageProvider;
	using QUAREVIA.Monitor.Domain.Data;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip;
	using QUAREVIA.Monitor.Service.Resources;

	#endregion

	internal abstract class ValueCell<T>: CellBase, IPortfolioMonitorCell, IVisualParametersCell
		where T: IComparable<T>, IEquatable<T>
	{
		private readonly ISubscribableValueOutput<T> _subscribableValueOutput;

		/// <summary>
		/// Null until a subclass stores output; while null, the text is empty and CellValue is
		/// default(T).
		/// </summary>
		private OutputData<T> _lastOutputData;

		#region .ctors

		protected ValueCell(
			ISubscribableValueOutput<T> subscribableValueOutput,
			IPortfolioMonitorColumn column,
			IPortfolioMonitorRow row,
			ICellComparisonManager cellComparisonManager) : base(column, row, cellComparisonManager)
		{
			_subscribableValueOutput = subscribableValueOutput.EnsureArgumentNotNull(nameof(subscribableValueOutput));
		}

		#endregion

		public abstract ToolTipData GetToolTipData();

		public virtual object MatchableValue => CellValue;

		/// <summary>
		/// Explicit interface implementation that forwards to the protected base method, so
		/// visualization colors can be set through the interface.
		/// </summary>
		void IVisualParametersCell.SetVisualizationColors(System.Drawing.Color foreColor, System.Drawing.Color backColor)
		{
			this.SetVisualizationColors(foreColor, backColor);
		}

		#region Properties

		public ISubscribableValueOutput<T> SubscribableValueOutput
		{
			[DebuggerStepThrough]
			get { return _subscribableValueOutput; }
		}

		protected OutputData<T> LastOutputData
		{
			[DebuggerStepThrough]
			get { return _lastOutputData; }
			[DebuggerStepThrough]
			set { _lastOutputData = value; }
		}

		#endregion

		#region Methods

		protected virtual void UpdateText()
		{
			Text = getFormattedLastValue();
		}

		protected virtual void UpdateClipboardText()
		{
			ClipboardText = getPlainTextLastValue();
		}

		#endregion

		#region IPortfolioMonitorCell Members

		public virtual bool ToDrawText
		{
			[DebuggerStepThrough]
			get { return true; }
		}

		public bool ToDrawShape
		{
			[DebuggerStepThrough]
			get { return false; }
		}

		public bool ToDrawModificationMarker
		{
			[DebuggerStepThrough]
			get { return false; }
		}

		#endregion

		#region Overrides of MonitorCellBase

		public override object CellValue => _lastOutputData == null ? default(T) : _lastOutputData.Value;

		/// <summary>
		/// Recomputed from the last output on every read and then passed through the base rules, so
		/// a disabled or no-data state still overrides the value.
		/// </summary>
		public override string ClipboardText
		{
			get
			{
				UpdateClipboardText();

				return base.ClipboardText;
			}
		}

		#endregion

		#region Overrides of MonitorCellBase

		public override int CompareTo(object other)
		{
			return CellComparisonManager.CompareCells<T>(this, (CellBase)other);
		}

		/// <summary>
		/// If the output throws MonitorModelException, the error is logged and swallowed. By that
		/// point base.Subscribe has already set the subscribed flag.
		/// </summary>
		public override void Subscribe()
		{
			try
			{
				base.Subscribe();

				_subscribableValueOutput.Subscribe();
			}
			catch (QUAREVIA.Monitor.Model.Data.MonitorModelException ex)
			{
				Log.Error(ex, "[ValueCell.Subscribe] Cannot subscribe for output.");

				return;
			}
		}

		/// <summary>
		/// The output is unsubscribed first, then the cached value is cleared and the texts
		/// recomputed, so the next draw shows blanks.
		/// </summary>
		protected override void UnsubscribeFromData()
		{
			_subscribableValueOutput.Unsubscribe();

			_lastOutputData = null;
			UpdateText();
			UpdateClipboardText();

			base.UnsubscribeFromData();
		}

		#endregion

		#region Overrides of PortfolioMonitorCellBase

		protected override void GetValueRequestState(out ValueRequestState valueRequestState, out bool hasData)
		{
			valueRequestState = IsSubscribed ? _subscribableValueOutput.State : ValueRequestState.NotInitiated;
			hasData = cellHasValue();
		}

		#endregion

		#region Service methods

		private bool cellHasValue()
		{
			return IsSubscribed && _subscribableValueOutput.Value != null;
		}

		private string getFormattedLastValue()
		{
			return _lastOutputData == null ? string.Empty : _lastOutputData.FormattedValue;
		}

		private string getPlainTextLastValue()
		{
			// Uses the value's own ToString, while Text uses the output's formatted value.
			return _lastOutputData == null ? string.Empty : _lastOutputData.Value.ToString();
		}

		#endregion
	}
}
