namespace QUAREVIA.Market.UI.Widget.SpreadMatrix
{
    /// <summary>
    /// The spread matrix's font sizes.
    /// </summary>
    public enum EFontSize
    {
        Auto,
        Large,
        VeryLarge,
        ExtraLarge,
        Largest
    }
}
