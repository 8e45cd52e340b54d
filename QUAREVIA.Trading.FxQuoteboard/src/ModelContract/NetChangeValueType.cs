namespace QUAREVIA.Trading.FxQuoteboard.ModelContract
{
	/// <summary>
	/// Whether the net change is shown as an absolute value or as a percentage.
	/// </summary>
	public enum NetChangeValueType
	{
		AbsoluteValue,
		PercentValue
	}
}
