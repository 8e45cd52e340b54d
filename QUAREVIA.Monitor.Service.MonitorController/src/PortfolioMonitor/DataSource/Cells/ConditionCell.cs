/*
 * Shows a boolean study condition either as a shape or as a filled background. The constructor
 * caches the condition's shapes and marks the cell dirty, Subscribe starts the condition's value
 * feed, and UnsubscribeFromData stops that feed before clearing the base flag. On each
 * UpdateCellData the cell reads the value, color and shape index from the condition and passes
 * them to the shape drawer. If the image provider needs a shape, a true value draws the shape;
 * otherwise a true value fills the background with the condition color. Comparison is delegated to
 * the shared comparison manager.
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
	using QUAREVIA.Market.Service.StudyEngineContract;
	using QUAREVIA.Market.UI.StudyEngineUtility.ConditionImageProvider;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View;
	using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip;

	#endregion

	sealed class ConditionCell : CellBase, IPortfolioMonitorCell
	{
		private readonly IConditionImageProvider _conditionImageProvider;
		private readonly ConditionShapeDrawer _conditionShapeDrawer;

		private bool? _value;
		private int _shapeIndex;
		private bool _toDrawShape;
		private bool _toDrawModificationMarker;
		private Color _conditionColor;

		/// <summary>
		/// Kept apart from the base IsDirty. It records pending changes from construction,
		/// Subscribe and marker changes, is folded into the result of the next UpdateCellData, and
		/// is reset there.
		/// </summary>
		private bool _isDirty;

		public ConditionCell(
			IPortfolioMonitorIndicatorColumn column,
			IPortfolioMonitorRow row,
			IndicatorData indicatorData,
			IConditionImageProvider conditionImageProvider,
			ICellComparisonManager cellComparisonManager) : base(column, row, indicatorData, cellComparisonManager)
		{
			indicatorData.Condition.EnsureArgumentNotNull("indicatorData.Condition");
			_conditionImageProvider = conditionImageProvider.EnsureArgumentNotNull(nameof(conditionImageProvider));
			_conditionShapeDrawer = new ConditionShapeDrawer(conditionImageProvider);

			_conditionColor = indicatorData.Condition.Color;

			_isDirty = true;
			_conditionImageProvider.CacheConditionShapes(IndicatorData.Condition.ShapeIndex);
		}

		#region IPortfolioMonitorCell Members

		public bool ToDrawText
		{
			[DebuggerStepThrough]
			get { return false; }
		}

		/// <summary>
		/// A null or false value hides the shape even when the provider asks for one.
		/// </summary>
		public bool ToDrawShape
		{
			[DebuggerStepThrough]
			get { return _toDrawShape && (_value ?? false); }
		}

		public bool ToDrawModificationMarker
		{
			[DebuggerStepThrough]
			get { return _toDrawModificationMarker; }
		}

		public override Image GetShape(Rectangle bounds, HorizontalAlignment alignment)
		{
			return GetShape(bounds, alignment, _conditionColor);
		}

		public override Image GetShape(Rectangle bounds, HorizontalAlignment alignment, Color shapeColor)
		{
			return _conditionShapeDrawer.GetShape(bounds, alignment, shapeColor);
		}

		/// <summary>
		/// The tooltip title is the column's custom name when one is set, otherwise the short
		/// caption built from the indicator's chart specification.
		/// </summary>
		public ToolTipData GetToolTipData()
		{
            PortfolioMonitorIndicatorColumn column = (PortfolioMonitorIndicatorColumn)Column;

			string conditionCaption = string.IsNullOrEmpty(column.CustomName)
					? IndicatorData.StudyManager.BuildChartSpecification().GetShortCaption(true)
					: column.CustomName;

            bool areIndicatorParametersShown = column.AreIndicatorParametersShown;

			return new ToolTipData(
				Row.SymbolSpecification.DisplaySymbol,
				conditionCaption,
				new ToolTipBodyData(
            		IndicatorCaptionBuilder.CreateConditionCaption(IndicatorData, areIndicatorParametersShown, column.CustomIndicatorName),
						string.Empty,
						Color.Empty,
						_conditionShapeDrawer,
						CellState));
		}

		#endregion

		#region Properties

		public bool? Value
		{
			[DebuggerStepThrough]
			get { return _value; }
		}

		/// <summary>
		/// A condition that has no value yet is reported as false.
		/// </summary>
		public override object CellValue => _value ?? false;

		#endregion

		#region Overrides of MonitorCellBase

		/// <summary>
		/// Only a real change sets the pending flag.
		/// </summary>
		public override void SetModificationMarker(bool cellModified)
		{
			if (_toDrawModificationMarker != cellModified)
			{
				_toDrawModificationMarker = cellModified;
				_isDirty = true;
			}
		}

		#endregion

		#region Overrides of MonitorCellBase

		public override int CompareTo(object other)
		{
			return CellComparisonManager.CompareCells(this, (CellBase)other);
		}

		public override void Subscribe()
		{
			base.Subscribe();

			IndicatorData.Condition.SubscribeForValue();

			_isDirty = true;
		}

		protected override void UnsubscribeFromData()
		{
			IndicatorData.Condition.UnsubscribeFromValue();

			base.UnsubscribeFromData();
		}

		/// <summary>
		/// Example: a true value with a shape index the provider needs no shape for gives
		/// _toDrawShape false, so the background fills with the condition color and the text color
		/// stays empty. With a drawable shape the background stays empty, and the text color takes
		/// the condition color when the drawer reports itself on.
		/// </summary>
		protected override bool UpdateCellData()
		{
			var isDirty = _isDirty;

			isDirty |= UpdateField(ref _value, IndicatorData.Condition.Value);
			isDirty |= UpdateField(ref _conditionColor, IndicatorData.Condition.Color);
			isDirty |= UpdateField(ref _shapeIndex, IndicatorData.Condition.ShapeIndex);

			// A null value copies as empty text; otherwise the boolean's text is used.
			ClipboardText = _value == null ? string.Empty : _value.Value.ToString(QUAREVIA.Framework.Core.Utility.EnvironmentUtil.SystemCulture);

			_conditionShapeDrawer.Update(_value ?? false, _shapeIndex, _conditionColor);

			_toDrawShape = _conditionImageProvider.NeedToDrawShape(_shapeIndex);

			_isDirty = false;

			BusinessBackgroundColor = toFillBackground
										? _conditionColor
										: Color.Empty;
			BusinessTextColor = _conditionShapeDrawer.IsOn && _toDrawShape
										? _conditionColor
										: Color.Empty;

			if (_toDrawShape && isDirty)
			{
				// if condition's shape index was changed then we need to cache it
				_conditionImageProvider.CacheConditionShapes(_shapeIndex);
			}

			return isDirty;
		}

		bool toFillBackground => !_toDrawShape && (_value ?? false);

		/// <summary>
		/// hasData follows whether the condition currently has a value, so AwaitingFirstResponse
		/// with an earlier value maps to NoNewData.
		/// </summary>
		protected override void GetValueRequestState(out ValueRequestState valueRequestState, out bool hasData)
		{
			valueRequestState = IndicatorData.Condition.ValueRequestState;
			hasData = IndicatorData.Condition.Value.HasValue;
		}

		#endregion
	}
}
