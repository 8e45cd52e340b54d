using System;

namespace QUAREVIA.Market.UI.Widget.SpreadMatrix
{
    /// <summary>
    /// What market data is coloured.
    /// </summary>
    [Flags]
    public enum EDataColorings
    {
        None = 0,
        Price = 1,
        Volume = 2
    }
}
