using QUAREVIA.Market.Domain.Data;

namespace QUAREVIA.Trading.FxQuoteboard.ModelContract
{
	/// <summary>
	/// A value of a quote board row and the state of its request.
	/// </summary>
	public interface IFxQuoteboardOutput<T>
	{
		T GetValue();

		ValueRequestState State { get; }
	}
}
