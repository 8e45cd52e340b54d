// Stand-in for the SoapBox XMPP library's IQSetPacket.
using System;
using Coversant.SoapBox.Base;

namespace Coversant.SoapBox.Core.IQ
{
    /// <summary>
    /// An iq set with a query child, or a child of the given name, in the given namespace.
    /// </summary>
    public class IQSetPacket : IQPacket
    {
        public IQSetPacket(string ns, string elementName)
            : this(ns, elementName, null)
        {
        }

        public IQSetPacket(string ns, string elementName, JabberID to)
            : base("set", ns, elementName, null, to)
        {
        }

        public IQSetPacket(string ns, Type responseType)
            : this(ns, responseType, null)
        {
        }

        public IQSetPacket(string ns, Type responseType, JabberID to)
            : base("set", ns, null, responseType, to)
        {
        }
    }
}
