namespace QUAREVIA.Market.Service.StudyEngineContract
{
    /// <summary>
    /// Runs a study and describes it.
    /// </summary>
    public interface IStudyManager
    {
        IChartSpecification BuildChartSpecification();
    }
}
