using System.Drawing;
using QUAREVIA.Market.Domain.Data;

namespace QUAREVIA.Market.Service.StudyEngineContract
{
    /// <summary>
    /// An output of a study: its last value and colour.
    /// </summary>
    public interface IStudyOutput
    {
        string Name { get; }

        /// <summary>
        /// Gets the last value; null while there is none.
        /// </summary>
        FormattedExpressionData? Value { get; }

        Color Color { get; }

        ValueRequestState ValueRequestState { get; }

        void SubscribeForValue();

        void UnsubscribeFromValue();
    }
}
