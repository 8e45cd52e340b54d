namespace QUAREVIA.Market.Service.StudyEngineContract
{
    /// <summary>
    /// The description of a study as a chart shows it.
    /// </summary>
    public interface IChartSpecification
    {
        /// <summary>
        /// Gets the study's short name, with its parameters when asked.
        /// </summary>
        string GetShortCaption(bool withParameters);
    }
}
