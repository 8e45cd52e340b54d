namespace QUAREVIA.Market.Service.StudyEngineContract
{
    /// <summary>
    /// A study value and its formatted text.
    /// </summary>
    public struct FormattedExpressionData
    {
        public FormattedExpressionData(double? normalizedValue, string formattedNormalizedValue)
        {
            NormalizedValue = normalizedValue;
            FormattedNormalizedValue = formattedNormalizedValue;
        }

        public double? NormalizedValue { get; }

        public string FormattedNormalizedValue { get; }
    }
}
