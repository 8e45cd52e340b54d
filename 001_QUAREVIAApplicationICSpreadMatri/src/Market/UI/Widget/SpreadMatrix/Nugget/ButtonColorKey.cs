using System;
using QUAREVIA.Market.Service.OrdPosTrkAdapterContract;

namespace QUAREVIA.Market.UI.Widget.SpreadMatrix.Nugget
{
    /// <summary>
    /// Names the face colour of one kind of order button in one working-orders state.
    /// </summary>
    public struct ButtonColorKey : IEquatable<ButtonColorKey>
    {
        public ButtonColorKey(ButtonFaceColorScheme scheme, WorkingOrdersState state)
        {
            Scheme = scheme;
            State = state;
        }

        public ButtonFaceColorScheme Scheme { get; }

        public WorkingOrdersState State { get; }

        public bool Equals(ButtonColorKey other)
        {
            return Scheme == other.Scheme && State == other.State;
        }

        public override bool Equals(object obj)
        {
            return obj is ButtonColorKey key && Equals(key);
        }

        public override int GetHashCode()
        {
            return (int)Scheme * 31 + (int)State;
        }
    }
}
