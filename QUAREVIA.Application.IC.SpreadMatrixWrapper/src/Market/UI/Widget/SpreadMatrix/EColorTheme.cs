namespace QUAREVIA.Market.UI.Widget.SpreadMatrix
{
    /// <summary>
    /// The spread matrix's colour themes.
    /// </summary>
    public enum EColorTheme
    {
        Ice,
        Alternate,
        BlackWhite,
        Gray
    }
}
