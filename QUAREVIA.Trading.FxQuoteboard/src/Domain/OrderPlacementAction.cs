namespace QUAREVIA.Trading.FxQuoteboard.Domain
{
	/// <summary>
	/// What the user asks to do with an order from the quote board.
	/// </summary>
	public enum OrderPlacementAction
	{
		Place
	}
}
