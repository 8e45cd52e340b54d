/*
 * An IQ get packet with no payload beyond its type id, which is this type's full name; the string
 * constructor only wraps the addressee in a JabberID and sets To.
 */
using Coversant.SoapBox.Base;
using Coversant.SoapBox.Core;
using Coversant.SoapBox.Core.IQ;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// The service implementation of MQ polling
    /// </summary>
    [AsynchronousPacket(typeof(GenericIQGetPacket))]
    public sealed class CheckForServiceMessages : IQGetPacket
    {
        public CheckForServiceMessages() : base(_iqTypeId) { }

        public CheckForServiceMessages(string to) : this()
        {
            this.To = new JabberID(to);
        }

        private static readonly string _iqTypeId = typeof(CheckForServiceMessages).ToString();
    }
}
