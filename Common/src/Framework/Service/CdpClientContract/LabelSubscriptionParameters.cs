namespace QUAREVIA.Framework.Service.CdpClientContract
{
    /// <summary>
    /// How a label subscription delivers its data and errors.
    /// </summary>
    public class LabelSubscriptionParameters
    {
        public DataUpdateMode DataUpdateMode { get; set; }

        public DataUpdateNotificationMode DataUpdateNotificationMode { get; set; }

        public ErrorMode ErrorMode { get; set; }
    }
}
