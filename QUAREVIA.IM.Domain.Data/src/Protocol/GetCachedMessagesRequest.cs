/*
 * An IQ get request naming the recipient whose cached messages are wanted. The constructor stores
 * the recipient without its resource part. GetProperties writes it as a Recipient child of the iq
 * query element, with this type's full name as namespace, and SetProperties reads it back.
 */
using System;
using Coversant.SoapBox.Base;
using Coversant.SoapBox.Core;
using Coversant.SoapBox.Core.IQ;
using System.Xml;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// Request for retrieving a list of messages from cache.
    /// </summary>
    [AsynchronousPacket(typeof(GenericIQGetPacket))]
    public sealed class GetCachedMessagesRequest : IQGetPacket
    {
        private const string RECIPIENT_NODE = "Recipient";

        /// <summary>
        /// The Recipient whose cached messages to retrieve.
        /// </summary>
        public string Recipient
        {
            get { return this._recipient; }
        }

        private static readonly string _iqTypeId = typeof(GetCachedMessagesRequest).ToString();

        private string _recipient = string.Empty;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public GetCachedMessagesRequest() : base(_iqTypeId, typeof(GetCachedMessagesRequest)) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GetCachedMessagesRequest(JabberID recipient, JabberID to)
            : base(_iqTypeId, typeof(GetCachedMessagesRequest), to)
        {
            if (recipient == null)
            {
                throw new ArgumentException("recipient's jabber ID can't be null", "recipient");
            }
            // Only the bare JabberIDNoResource form is kept, so any resource carried by the
            // caller's JabberID is dropped.
            this._recipient = recipient.JabberIDNoResource;
        }

        #region IXMLPacket Members

        public override void GetProperties(XmlNode properties)
        {
            base.GetProperties(properties);
            XMLNodeUtilities.SetElementText(properties["iq"]["query"], RECIPIENT_NODE, _recipient, _iqTypeId);
        }

        public override void SetProperties(XmlNode properties)
        {
            base.SetProperties(properties);
            // The lookup goes by name through the XmlNode indexer, with no namespace argument.
            // When no Recipient child is found, the current value is kept, which is empty on an
            // instance built by the default constructor.
            XmlElement toSet = properties["iq"]["query"][RECIPIENT_NODE];
            if (toSet != null)
            {
                this._recipient = toSet.InnerText;
            }
        }

        #endregion        
    }
}
