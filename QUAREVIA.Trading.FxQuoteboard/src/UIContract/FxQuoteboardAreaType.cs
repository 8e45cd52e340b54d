namespace QUAREVIA.Trading.FxQuoteboard.UIContract
{
	/// <summary>
	/// The area of the quote board a user action hit.
	/// </summary>
	public enum FxQuoteboardAreaType
	{
		Default
	}
}
