using System.Collections.Generic;

namespace QUAREVIA.Market.Service.StudyEngineContract
{
    /// <summary>
    /// A curve of a study and the conditions set on it.
    /// </summary>
    public interface IStudyCurve
    {
        IEnumerable<ICondition> Conditions { get; }
    }
}
