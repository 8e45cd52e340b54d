/*
 * A presence request that carries a new display name as an extra DisplayName child of the presence
 * element. GetProperties writes the name into the XML and SetProperties reads it back. MatchesXML
 * picks this type for any presence document that has that child.
 */
using System;
using Coversant.SoapBox.Base;
using Coversant.SoapBox.Core;
using Coversant.SoapBox.Core.Presence;
using System.Xml;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    [AsynchronousPacket(typeof(AvailableRequest))]
    public class ChangeDisplayNameRequest : AvailableRequest
    {
        private const string CHILD_ELEMENT = "DisplayName";
        private string _displayName = string.Empty;

        /// <summary>
        /// CreateInstance uses this parameterless form, and DisplayName stays empty until
        /// SetProperties fills it.
        /// </summary>
        public ChangeDisplayNameRequest() : base() { }

        /// <param name="displayName">The new display name. Cannot be null or empty.</param>
        public ChangeDisplayNameRequest(string displayName) : base()
        {
            if (string.IsNullOrEmpty(displayName)) throw new ArgumentException("displayName can't be null or empty", "displayName");
            _displayName = displayName;
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
        }

        #region IXMLPacket Members

        public override Packet CreateInstance()
        {
            return new ChangeDisplayNameRequest();
        }

        public override void GetProperties(XmlNode properties)
        {
            base.GetProperties(properties);
            XMLNodeUtilities.SetElementText(properties["presence"], CHILD_ELEMENT, _displayName);
        }

        public override void SetProperties(XmlNode properties)
        {
            base.SetProperties(properties);
            XmlElement toSet = properties["presence"][CHILD_ELEMENT];

            // A missing DisplayName child gives an empty name instead of keeping an earlier one,
            // so a reused instance carries no stale value.
            if (toSet != null)
                _displayName = toSet.InnerText;
            else
                _displayName = string.Empty;
        }

        public override bool MatchesXML(XmlDocument xml)
        {
            return xml["presence"][CHILD_ELEMENT] != null;
        }

        #endregion
    }
}
