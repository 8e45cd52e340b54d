namespace QUAREVIA.Framework.Service.CdpClientContract.Label
{
    /// <summary>
    /// One label of a subscription and the scale its value comes in.
    /// </summary>
    public class LabelSubscriptionData
    {
        public LabelSubscriptionData(string label, ScaleMode scaleMode)
        {
            Label = label;
            ScaleMode = scaleMode;
        }

        public string Label { get; }

        public ScaleMode ScaleMode { get; }
    }
}
