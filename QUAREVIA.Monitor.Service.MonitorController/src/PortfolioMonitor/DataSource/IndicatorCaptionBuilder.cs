using QUAREVIA.Market.Service.StudyEngineContract;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource
{
    /// <summary>
    /// Builds the captions of indicator outputs and conditions: the user's indicator name, else the
    /// study's, with parameters only when they are shown.
    /// </summary>
    internal static class IndicatorCaptionBuilder
    {
        #region Methods

        /// <summary>
        /// Gets "indicator: output", or the output's name alone.
        /// </summary>
        public static string CreateOutputCaption(IndicatorData indicatorData, bool withIndicatorCaption, bool areIndicatorParametersShown, string customIndicatorName)
        {
            var outputName = indicatorData.Output.Name;
            return withIndicatorCaption ? createIndicatorCaption(indicatorData, areIndicatorParametersShown, customIndicatorName) + ": " + outputName : outputName;
        }

        /// <summary>
        /// Gets the condition's name, followed by its parameters in brackets when they are shown.
        /// </summary>
        public static string CreateConditionCaption(ICondition condition, bool areIndicatorParametersShown)
        {
            return areIndicatorParametersShown && !string.IsNullOrEmpty(condition.Parameters)
                ? condition.Name + " (" + condition.Parameters + ")"
                : condition.Name;
        }

        /// <summary>
        /// Gets "indicator: condition".
        /// </summary>
        public static string CreateConditionCaption(IndicatorData indicatorData, bool areIndicatorParametersShown, string customIndicatorName)
        {
            return createIndicatorCaption(indicatorData, areIndicatorParametersShown, customIndicatorName) + ": " + CreateConditionCaption(indicatorData.Condition, areIndicatorParametersShown);
        }

        #endregion

        #region Private methods

        private static string createIndicatorCaption(IndicatorData indicatorData, bool areIndicatorParametersShown, string customIndicatorName)
        {
            return string.IsNullOrEmpty(customIndicatorName)
                ? indicatorData.StudyManager.BuildChartSpecification().GetShortCaption(areIndicatorParametersShown)
                : customIndicatorName;
        }

        #endregion
    }
}
