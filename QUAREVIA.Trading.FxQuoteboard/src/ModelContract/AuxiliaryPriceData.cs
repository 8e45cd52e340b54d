using QUAREVIA.Market.Domain.Data;

namespace QUAREVIA.Trading.FxQuoteboard.ModelContract
{
	/// <summary>
	/// What a quote board row shows beside its prices: the net change with its direction, and the
	/// spread.
	/// </summary>
	public sealed class AuxiliaryPriceData
	{
		/// <summary>
		/// The data of a row with nothing to show.
		/// </summary>
		public static readonly AuxiliaryPriceData Empty = new AuxiliaryPriceData(string.Empty, NetChangeType.Flat, string.Empty);

		/// <summary>
		/// Creates the data of a row.
		/// </summary>
		public AuxiliaryPriceData(string formattedNetChange, NetChangeType netChangeType, string formattedSpread)
		{
			FormattedNetChange = formattedNetChange;
			NetChangeType = netChangeType;
			FormattedSpread = formattedSpread;
		}

		/// <summary>
		/// Gets the net change as shown.
		/// </summary>
		public string FormattedNetChange { get; private set; }

		/// <summary>
		/// Gets the direction of the net change.
		/// </summary>
		public NetChangeType NetChangeType { get; private set; }

		/// <summary>
		/// Gets the spread as shown.
		/// </summary>
		public string FormattedSpread { get; private set; }
	}
}
