// Stand-in for the SoapBox XMPP library's XMLNodeUtilities.
using System.Xml;

namespace Coversant.SoapBox.Base
{
    /// <summary>
    /// Sets the text of a child element, creating the element when there is none.
    /// </summary>
    public static class XMLNodeUtilities
    {
        /// <summary>
        /// Finds the child by name; a new one takes the parent's namespace.
        /// </summary>
        public static void SetElementText(XmlNode parent, string name, string text)
        {
            setText(parent, parent[name], name, parent.NamespaceURI, text);
        }

        public static void SetElementText(XmlNode parent, string name, string text, string ns)
        {
            setText(parent, parent[name, ns], name, ns, text);
        }

        private static void setText(XmlNode parent, XmlElement element, string name, string ns, string text)
        {
            if (element == null)
            {
                element = parent.OwnerDocument.CreateElement(name, ns);
                parent.AppendChild(element);
            }
            element.InnerText = text ?? string.Empty;
        }
    }
}
