using System.Drawing;
using QUAREVIA.Market.Domain.Data;

namespace QUAREVIA.Market.Service.StudyEngineContract
{
    /// <summary>
    /// A condition of a study curve: whether it is met, with the colour and shape it is shown in.
    /// </summary>
    public interface ICondition
    {
        string Name { get; }

        /// <summary>
        /// Gets the condition's parameters as text, empty when it has none.
        /// </summary>
        string Parameters { get; }

        /// <summary>
        /// Gets whether the condition is met; null while it is not known.
        /// </summary>
        bool? Value { get; }

        Color Color { get; }

        int ShapeIndex { get; }

        ValueRequestState ValueRequestState { get; }

        void SubscribeForValue();

        void UnsubscribeFromValue();
    }
}
