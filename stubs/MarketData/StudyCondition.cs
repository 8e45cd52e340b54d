// Stand-in for a condition of the study engine (the engine can't be had here): the caller
// publishes whether it is met, its colour, shape index and request state.
using System.Drawing;
using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Market.Service.StudyEngineContract;

namespace MarketDataStandIn
{
    /// <summary>
    /// A study condition whose value the caller publishes.
    /// </summary>
    public sealed class StudyCondition : ICondition
    {
        public StudyCondition(string name, string parameters)
        {
            Name = name;
            Parameters = parameters;
        }

        public string Name { get; }

        public string Parameters { get; }

        public bool? Value { get; set; }

        public Color Color { get; set; }

        public int ShapeIndex { get; set; }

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
