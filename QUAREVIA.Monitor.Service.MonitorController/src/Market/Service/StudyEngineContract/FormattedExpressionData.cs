/*
 * Immutable pair of a study value and its display text, both fixed at construction; the value is
 * nullable, so text can exist without a number.
 */
namespace QUAREVIA.Market.Service.StudyEngineContract
{
    /// <summary>
    /// A study value and its formatted text.
    /// </summary>
    public struct FormattedExpressionData
    {
        #region Constructors

        public FormattedExpressionData(double? normalizedValue, string formattedNormalizedValue)
        {
            NormalizedValue = normalizedValue;
            FormattedNormalizedValue = formattedNormalizedValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// A default instance has a null value and null text.
        /// </summary>
        public double? NormalizedValue { get; }

        public string FormattedNormalizedValue { get; }

        #endregion
    }
}
