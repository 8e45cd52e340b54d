// Stand-in for an output of the study engine (the engine can't be had here): the caller publishes
// the value, colour and request state.
using System.Drawing;
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Market.Service.StudyEngineContract;

namespace MarketDataStandIn
{
    /// <summary>
    /// A study output whose value the caller publishes.
    /// </summary>
    public sealed class StudyOutput : IStudyOutput
    {
        public StudyOutput(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public FormattedExpressionData? Value { get; set; }

        public Color Color { get; set; }

        public ValueRequestState ValueRequestState { get; set; }

        public bool IsSubscribed { get; private set; }

        public void SubscribeForValue()
        {
            IsSubscribed = true;
        }

        public void UnsubscribeFromValue()
        {
            IsSubscribed = false;
        }
    }
}
