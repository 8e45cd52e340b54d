/*
 * Names each preference a PreferencesTable stores and reports in its Changed event.
 */
namespace QUAREVIA.Market.UI.Widget.SpreadMatrix
{
    /// <summary>
    /// The preferences a PreferencesTable holds.
    /// </summary>
    public enum PreferencesKey
    {
        /// <summary>
        /// Months starts as an empty byte array in the table; any other key read before it is set
        /// gives its type's default.
        /// </summary>
        Months,
        SpreadStrategies,
        ColorTheme,
        OutrightHorizontal,
        OutrightVertical,
        ShowColumnHeaders,
        PriceDisplaySetting,
        FontSize,
        Orientation,
        ShowLmt,
        ShowMkt,
        CancelOrdersByRightClick,
        TradedVolumeDisplaySetting,
        NativeColoring,
        SyntheticColoring,
        NetChangeColoring,
        OrderSizeButtonBehavior,
        ButtonsStyle,
        ShowWarning,
        DOMType,
        ShowOpenPosForSpread,
        CombinedNetPositionsForSpreads,
        ShowTradedVolumeCharts,
        SyntheticReversed,
        /// <summary>
        /// These last three keys are not kept in the table's generic value map. The table holds
        /// them in their own fields and raises Changed with these keys.
        /// </summary>
        PredefinedOrderSizes,
        DefaultOrderSize,
        ButtonColors
    }
}
