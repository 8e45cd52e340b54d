// Stand-in for the SoapBox XMPP library's iq packets: <iq type id to from> with one child element
// (query, or a named one) in the packet's namespace.
using System;
using System.Xml;
using Coversant.SoapBox.Base;

namespace Coversant.SoapBox.Core.IQ
{
    /// <summary>
    /// An iq stanza of one type; a null namespace matches any iq of that type.
    /// </summary>
    public abstract class IQPacket : Packet
    {
        private const string QUERY = "query";
        private readonly string _type;
        private readonly string _childName;

        protected IQPacket(string type, string ns, string childName, Type responseType, JabberID to)
            : base("iq")
        {
            _type = type;
            _childName = childName ?? QUERY;
            Namespace = ns;
            To = to;
        }

        public string Namespace { get; }

        public override void GetProperties(XmlNode properties)
        {
            base.GetProperties(properties);
            var root = properties["iq"];
            root.SetAttribute("type", _type);
            root.AppendChild(root.OwnerDocument.CreateElement(_childName, Namespace));
        }

        public override bool MatchesXML(XmlDocument xml)
        {
            return base.MatchesXML(xml)
                && xml.DocumentElement.GetAttribute("type") == _type
                && (Namespace == null || xml.DocumentElement[_childName, Namespace] != null);
        }
    }
}
