// Stand-in for the SoapBox XMPP library's IQResultResponse.
namespace Coversant.SoapBox.Core.IQ
{
    /// <summary>
    /// The general packet that matches any iq result.
    /// </summary>
    public class IQResultResponse : IQResultPacket
    {
        public IQResultResponse()
            : base(null)
        {
        }
    }
}
