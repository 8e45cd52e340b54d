namespace QUAREVIA.Market.UI.Widget.SpreadMatrix
{
    /// <summary>
    /// How the order-size buttons work.
    /// </summary>
    public enum EOrderSizeButtonsBehavior
    {
        UpDown,
        Buttons
    }
}
