using System;

namespace QUAREVIA.Market.Service.VisualParametersContract.BasicFormatting
{
    /// <summary>
    /// The values of a <see cref="BasicFormattingGroup"/>, as flags of its visible and known masks.
    /// </summary>
    [Flags]
    public enum BasicFormattingGroupParameters
    {
        ForeColor = 1,
        ForeColorUsed = 2,
        BackColor = 4,
        BackColorUsed = 8,
        FontFamily = 16,
        FontSize = 32,
        FontStyle = 64,
        ContentAlignment = 128,
        All = ForeColor | ForeColorUsed | BackColor | BackColorUsed | FontFamily | FontSize | FontStyle | ContentAlignment
    }
}
