// Stand-in for the SoapBox XMPP library's IQResultPacket.
namespace Coversant.SoapBox.Core.IQ
{
    /// <summary>
    /// An iq result; one that answers a request takes its id and goes back to its sender.
    /// </summary>
    public class IQResultPacket : IQPacket
    {
        public IQResultPacket(string ns)
            : base("result", ns, null, null, null)
        {
        }

        public IQResultPacket(string ns, IQPacket request)
            : base("result", ns, null, null, request.From)
        {
            ID = request.ID;
            From = request.To;
        }
    }
}
