// Stand-in for the SoapBox XMPP library's Packet (the commercial library can't be had here):
// a stanza that writes itself into an XmlDocument and reads itself back.
using System;
using System.Threading;
using System.Xml;

namespace Coversant.SoapBox.Base
{
    /// <summary>
    /// An XMPP stanza with its id, sender and addressee.
    /// </summary>
    public abstract class Packet
    {
        private static int _lastId;
        private readonly string _elementName;

        protected Packet(string elementName)
        {
            _elementName = elementName;
            ID = "p" + Interlocked.Increment(ref _lastId);
        }

        public string ID { get; set; }

        public JabberID To { get; set; }

        public JabberID From { get; set; }

        public virtual Packet CreateInstance()
        {
            return (Packet)Activator.CreateInstance(GetType());
        }

        /// <summary>
        /// Appends the stanza's root element, with its id, to and from, to the node.
        /// </summary>
        public virtual void GetProperties(XmlNode properties)
        {
            var root = (properties as XmlDocument ?? properties.OwnerDocument).CreateElement(_elementName);
            root.SetAttribute("id", ID);
            if (To != null)
            {
                root.SetAttribute("to", To.ToString());
            }
            if (From != null)
            {
                root.SetAttribute("from", From.ToString());
            }
            properties.AppendChild(root);
        }

        /// <summary>
        /// Reads the id, to and from of the stanza's root element.
        /// </summary>
        public virtual void SetProperties(XmlNode properties)
        {
            var root = properties[_elementName];
            ID = root.GetAttribute("id");
            To = jabberID(root.GetAttribute("to"));
            From = jabberID(root.GetAttribute("from"));
        }

        public virtual bool MatchesXML(XmlDocument xml)
        {
            return xml.DocumentElement != null && xml.DocumentElement.Name == _elementName;
        }

        private static JabberID jabberID(string text)
        {
            return text.Length == 0 ? null : new JabberID(text);
        }
    }
}
