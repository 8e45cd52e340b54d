using System.Drawing;

namespace QUAREVIA.Trading.FxQuoteboard.UIContract
{
	/// <summary>
	/// Provides additional information about the performing action.
	/// </summary>
	public sealed class FxQuoteboardActionContext
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FxQuoteboardActionContext"/> class.
		/// </summary>
		/// <param name="areaType">Area type in which action was requested.</param>
		/// <param name="dataSourceRowIndex">Row index in the data source. Can be negative.</param>
		/// <param name="hitLocation">Hit location.</param>
		public FxQuoteboardActionContext(FxQuoteboardAreaType areaType, int dataSourceRowIndex, Point hitLocation)
		{
			// Nothing is validated, so a negative or int.MinValue row index passes through
			// unchanged.
			AreaType = areaType;
			DataSourceRowIndex = dataSourceRowIndex;
			HitLocation = hitLocation;
		}

		/// <summary>
		/// Gets empty action context.
		/// </summary>
		public static FxQuoteboardActionContext Empty = new FxQuoteboardActionContext(FxQuoteboardAreaType.Default, int.MinValue, Point.Empty);

		/// <summary>
		/// Gets area type in which action was requested.
		/// </summary>
		public FxQuoteboardAreaType AreaType { get; private set; }

		/// <summary>
		/// Gets row index in the data source.
		/// </summary>
		/// <remarks>
		/// This property can be negative in the following cases:
		/// - application works in the add rows mode and takes new symbol from the last row;
		/// - this is not data cell and row index is not applicable.
		/// </remarks>
		public int DataSourceRowIndex { get; private set; }

		/// <summary>
		/// Gets hit location.
		/// </summary>
		public Point HitLocation { get; private set; }
	}
}
