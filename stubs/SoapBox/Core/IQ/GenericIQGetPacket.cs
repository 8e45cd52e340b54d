// Stand-in for the SoapBox XMPP library's GenericIQGetPacket.
namespace Coversant.SoapBox.Core.IQ
{
    /// <summary>
    /// The general packet that matches any iq get.
    /// </summary>
    public class GenericIQGetPacket : IQGetPacket
    {
        public GenericIQGetPacket()
            : base(null)
        {
        }
    }
}
