using QUAREVIA.Market.Service.OrdPosTrkAdapterContract;

namespace QUAREVIA.Market.UI.Widget.SpreadMatrix.Nugget
{
    /// <summary>
    /// Names the face colour of one kind of order button in one working-orders state; keys with
    /// the same scheme and state are equal.
    /// </summary>
    public struct ButtonColorKey
    {
        #region Constructors

        /// <summary>
        /// Creates the key of the scheme in the state.
        /// </summary>
        public ButtonColorKey(ButtonFaceColorScheme scheme, WorkingOrdersState state)
        {
            Scheme = scheme;
            State = state;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the kind of order button.
        /// </summary>
        public ButtonFaceColorScheme Scheme { get; }

        /// <summary>
        /// Gets the working-orders state.
        /// </summary>
        public WorkingOrdersState State { get; }

        #endregion
    }
}
