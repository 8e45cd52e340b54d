using QUAREVIA.Market.Service.StudyEngineContract;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// The study behind an indicator cell: its manager, curve, output and condition.
    /// </summary>
    public sealed class IndicatorData
    {
        #region Fields

        public static readonly IndicatorData Empty = new IndicatorData(null, null, null, null, false);

        #endregion

        #region Constructors

        /// <param name="isFirstVisibleOutput">Whether the output is its curve's first visible one, which carries the curve's conditions.</param>
        public IndicatorData(IStudyManager studyManager, IStudyCurve curve, IStudyOutput output, ICondition condition, bool isFirstVisibleOutput)
        {
            StudyManager = studyManager;
            Curve = curve;
            Output = output;
            Condition = condition;
            IsFirstVisibleOutput = isFirstVisibleOutput;
        }

        #endregion

        #region Properties

        public IStudyManager StudyManager { get; }

        public IStudyCurve Curve { get; }

        public IStudyOutput Output { get; }

        public ICondition Condition { get; }

        public bool IsFirstVisibleOutput { get; }

        #endregion
    }
}
