namespace QUAREVIA.Market.Domain.Data
{
    /// <summary>
    /// A kind of spread the spread matrix can show.
    /// </summary>
    public enum SpreadStrategy
    {
        Calendar,
        Butterfly,
        Condor
    }
}
