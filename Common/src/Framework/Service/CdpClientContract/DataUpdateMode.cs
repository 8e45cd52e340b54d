namespace QUAREVIA.Framework.Service.CdpClientContract
{
    /// <summary>
    /// How a subscription's data is updated.
    /// </summary>
    public enum DataUpdateMode
    {
        StreamUpdates
    }
}
