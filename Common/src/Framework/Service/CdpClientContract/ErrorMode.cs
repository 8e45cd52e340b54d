namespace QUAREVIA.Framework.Service.CdpClientContract
{
    /// <summary>
    /// What a subscription's data becomes on an error.
    /// </summary>
    public enum ErrorMode
    {
        CanceledData
    }
}
