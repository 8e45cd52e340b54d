namespace QUAREVIA.Market.Domain.Data
{
    /// <summary>
    /// The direction of a net change.
    /// </summary>
    public enum NetChangeType
    {
        Flat,
        Up,
        Down
    }
}
