namespace QUAREVIA.Framework.Service.CdpClientContract
{
    /// <summary>
    /// When a subscriber is told of updates.
    /// </summary>
    public enum DataUpdateNotificationMode
    {
        SessionInheritedMode
    }
}
