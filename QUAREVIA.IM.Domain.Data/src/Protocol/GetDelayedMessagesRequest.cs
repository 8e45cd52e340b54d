/*
 * An IQ set request asking for the packets held for a given user. The user's full JabberID,
 * including the resource, is written as a ForUser child directly under the iq element and read
 * back in SetProperties.
 */
using Coversant.SoapBox.Base;
using Coversant.SoapBox.Core;
using Coversant.SoapBox.Core.IQ;
using System.Xml;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    [AsynchronousPacket(typeof(GenericIQSetPacket))]
    public sealed class GetDelayedMessagesRequest : IQSetPacket
    {
        private static readonly string _namespaceAsTypeName = typeof(GetDelayedMessagesRequest).ToString();
        private const string FOR_USER = "ForUser";

        public string ForUser
        {
            get { return _forUser; }
        } string _forUser = string.Empty;

        public GetDelayedMessagesRequest() : base(_namespaceAsTypeName, GetDelayedMessagesRequest.FOR_USER) { }

        public GetDelayedMessagesRequest(JabberID to, JabberID forUser) : base(_namespaceAsTypeName, GetDelayedMessagesRequest.FOR_USER, to)
        {
            // Unlike the cache requests, this keeps the resource part by using
            // JabberIDWithResource.
            this._forUser = forUser.JabberIDWithResource;
        }

        #region IXMLPacket Members

        public override void GetProperties(XmlNode properties)
        {
            base.GetProperties(properties);
            // No namespace is passed here, which matches the plain name lookup in SetProperties.
            XMLNodeUtilities.SetElementText(properties["iq"], FOR_USER, _forUser);
        }

        public override void SetProperties(XmlNode properties)
        {
            base.SetProperties(properties);
            XmlElement subElement = properties["iq"][FOR_USER];

            // A missing ForUser element leaves the earlier value in place, which is empty on a
            // default-constructed instance.
            if (subElement != null)
            {
                this._forUser = subElement.InnerText;
            }
        }
        #endregion        
    }
}
