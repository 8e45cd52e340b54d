// Stand-in for the SoapBox XMPP library's IQGetPacket.
using System;
using Coversant.SoapBox.Base;

namespace Coversant.SoapBox.Core.IQ
{
    /// <summary>
    /// An iq get with a query child in the given namespace.
    /// </summary>
    public class IQGetPacket : IQPacket
    {
        public IQGetPacket(string ns)
            : this(ns, null, null)
        {
        }

        public IQGetPacket(string ns, Type responseType)
            : this(ns, responseType, null)
        {
        }

        public IQGetPacket(string ns, Type responseType, JabberID to)
            : base("get", ns, null, responseType, to)
        {
        }
    }
}
