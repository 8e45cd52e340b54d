using System;

namespace QUAREVIA.Market.UI.Widget.SpreadMatrix
{
    /// <summary>
    /// How traded volume is shown.
    /// </summary>
    [Flags]
    public enum ETradedVolumeDisplaySettings
    {
        None = 0,
        Graphic = 1,
        Numeric = 2
    }
}
