// Stand-in for a curve of the study engine (the engine can't be had here).
using System.Collections.Generic;
using QUAREVIA.Market.Service.StudyEngineContract;

namespace MarketDataStandIn
{
    /// <summary>
    /// A study curve holding the conditions the caller sets on it.
    /// </summary>
    public sealed class StudyCurve : IStudyCurve
    {
        public List<ICondition> Conditions { get; } = new List<ICondition>();

        IEnumerable<ICondition> IStudyCurve.Conditions
        {
            get { return Conditions; }
        }
    }
}
