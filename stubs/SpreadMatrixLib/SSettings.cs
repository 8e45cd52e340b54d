// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib (the host can't be
// had here): the settings record it passes to and from its consumers.
namespace SpreadMatrixLib
{
    /// <summary>
    /// The spread matrix's settings; flags are 0 or 1, colours are COLORREF (0x00BBGGRR), months
    /// and strategies are Base64 text.
    /// </summary>
    public struct SSettings
    {
        public ESettingsType type;
        public string months;
        public string strategies;
        public EColorTheme colorTheme;
        public EUsedPriceType showPrices;
        public EFontSize fontSize;
        public ELayoutType abLayout;
        public EOrderSizeButtonsBehavior buttonBehavior;
        public EButtonsStyle buttonsStyle;
        public EDOMType domType;
        public uint[] orderButtonColors;
        public decimal qtyBtnVal0;
        public decimal qtyBtnVal1;
        public decimal qtyBtnVal2;
        public decimal qtyBtnVal3;
        public decimal qtyBtnVal4;
        public decimal qtyBtnVal5;
        public decimal defaultOrderSize;
        public short areHorizontalOutrightsVisible;
        public short areVerticalOutrightsVisible;
        public short showColumnHeaders;
        public short showLMTButtons;
        public short showMKTButtons;
        public short cancelOrdersByRightClick;
        public short showGraphicTradedVolume;
        public short showNumericTradedVolume;
        public short colorizeNativePrices;
        public short colorizeNativeVolumes;
        public short colorizeSynthPrices;
        public short colorizeSynthVolumes;
        public short displayNetChange;
        public short showWarningOnRemove;
        public short showOpenPositionForSpreads;
        public short showCombinedNetPosition;
        public short showThermometer;
    }
}
