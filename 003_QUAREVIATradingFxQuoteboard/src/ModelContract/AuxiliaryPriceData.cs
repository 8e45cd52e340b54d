using QUAREVIA.Market.Domain.Data;

namespace QUAREVIA.Trading.FxQuoteboard.ModelContract
{
	/// <summary>
	/// What a quote board row shows beside its prices: the net change with its direction, and the
	/// spread.
	/// </summary>
	public sealed class AuxiliaryPriceData
	{
		public static readonly AuxiliaryPriceData Empty = new AuxiliaryPriceData(string.Empty, NetChangeType.Flat, string.Empty);

		public AuxiliaryPriceData(string formattedNetChange, NetChangeType netChangeType, string formattedSpread)
		{
			FormattedNetChange = formattedNetChange;
			NetChangeType = netChangeType;
			FormattedSpread = formattedSpread;
		}

		public string FormattedNetChange { get; private set; }

		public NetChangeType NetChangeType { get; private set; }

		public string FormattedSpread { get; private set; }
	}
}
