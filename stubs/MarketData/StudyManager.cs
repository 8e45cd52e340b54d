// Stand-in for the study engine's study manager (the engine can't be had here): its chart
// specification gives the study's name and parameters.
using QUAREVIA.Market.Service.StudyEngineContract;

namespace MarketDataStandIn
{
    /// <summary>
    /// A study of the given name and parameters.
    /// </summary>
    public sealed class StudyManager : IStudyManager, IChartSpecification
    {
        private readonly string _name;
        private readonly string _parameters;

        public StudyManager(string name, string parameters)
        {
            _name = name;
            _parameters = parameters;
        }

        public IChartSpecification BuildChartSpecification()
        {
            return this;
        }

        /// <summary>
        /// Gets "name(parameters)", or the name alone.
        /// </summary>
        public string GetShortCaption(bool withParameters)
        {
            return withParameters && !string.IsNullOrEmpty(_parameters) ? _name + "(" + _parameters + ")" : _name;
        }
    }
}
