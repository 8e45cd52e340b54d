using QUAREVIA.Market.Domain.Data;

namespace QUAREVIA.Trading.FxQuoteboard.ModelContract
{
	/// <summary>
	/// A value of a quote board row and the state of its request.
	/// </summary>
	public interface IFxQuoteboardOutput<T>
	{
		/// <summary>
		/// Gets the current value.
		/// </summary>
		T GetValue();

		/// <summary>
		/// Gets the state of the value's request.
		/// </summary>
		ValueRequestState State { get; }
	}
}
