// Stand-in for the SoapBox XMPP library's AvailableRequest: an available presence.
using System.Xml;
using Coversant.SoapBox.Base;

namespace Coversant.SoapBox.Core.Presence
{
    /// <summary>
    /// A presence stanza with no type, which says the sender is available.
    /// </summary>
    public class AvailableRequest : Packet
    {
        public AvailableRequest()
            : base("presence")
        {
        }

        public override bool MatchesXML(XmlDocument xml)
        {
            if (!base.MatchesXML(xml))
            {
                return false;
            }
            var type = xml.DocumentElement.GetAttribute("type");
            return type.Length == 0 || type == "available";
        }
    }
}
