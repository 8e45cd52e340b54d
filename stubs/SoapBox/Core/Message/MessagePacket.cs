// Stand-in for the SoapBox XMPP library's MessagePacket: <message type> with a <body>.
using System.Xml;
using Coversant.SoapBox.Base;

namespace Coversant.SoapBox.Core.Message
{
    /// <summary>
    /// A message stanza of the given type; the body is left out while it is null.
    /// </summary>
    public class MessagePacket : Packet
    {
        private const string BODY = "body";

        public MessagePacket(string type)
            : base("message")
        {
            Type = type;
        }

        public string Type { get; private set; }

        public string Body { get; set; }

        public override void GetProperties(XmlNode properties)
        {
            base.GetProperties(properties);
            var root = properties["message"];
            root.SetAttribute("type", Type);
            if (Body != null)
            {
                XMLNodeUtilities.SetElementText(root, BODY, Body);
            }
        }

        public override void SetProperties(XmlNode properties)
        {
            base.SetProperties(properties);
            var root = properties["message"];
            Type = root.GetAttribute("type");
            Body = root[BODY]?.InnerText;
        }
    }
}
