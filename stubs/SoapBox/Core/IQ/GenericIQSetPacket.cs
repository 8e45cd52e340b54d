// Stand-in for the SoapBox XMPP library's GenericIQSetPacket.
namespace Coversant.SoapBox.Core.IQ
{
    /// <summary>
    /// The general packet that matches any iq set.
    /// </summary>
    public class GenericIQSetPacket : IQSetPacket
    {
        public GenericIQSetPacket()
            : base(null, (string)null)
        {
        }
    }
}
