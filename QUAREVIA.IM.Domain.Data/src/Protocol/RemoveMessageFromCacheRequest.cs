/*
 * An IQ set request that removes one message, named by its id, from a recipient's cache. The
 * constructor requires both values and keeps the recipient without its resource part.
 * GetProperties writes Recipient and MessageId as children of the iq query element, in a namespace
 * equal to this type's full name, and SetProperties reads them back.
 */
using System;
using Coversant.SoapBox.Base;
using Coversant.SoapBox.Core;
using Coversant.SoapBox.Core.IQ;
using System.Xml;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// For removing a message from a user in cache.
    /// </summary>
    [AsynchronousPacket(typeof(GenericIQSetPacket))]
    public sealed class RemoveMessageFromCacheRequest : IQSetPacket
    {
        private static readonly string _iqTypeId = typeof(RemoveMessageFromCacheRequest).ToString();
        
        private const string RECIPIENT_NODE = "Recipient";
        private const string MESSAGE_ID_NODE = "MessageId";

        /// <summary>
        /// The recipient the message was sent to.
        /// </summary>
        public string Recipient
        {
            get { return recipient; }
        }

        private string recipient = string.Empty;

        /// <summary>
        /// The message's ID.
        /// </summary>
        public string MessageId
        {
            get { return messageId; }
        }

        private string messageId = string.Empty;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RemoveMessageFromCacheRequest() : base(_iqTypeId, typeof(RemoveMessageFromCacheRequest)) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public RemoveMessageFromCacheRequest(JabberID recipient, string messageId, JabberID to)
            : base(_iqTypeId, typeof(RemoveMessageFromCacheRequest), to)
        {
            // Both arguments are checked before any field is assigned. A null recipient, or a null
            // or empty messageId, raises an ArgumentException naming the parameter.
            if (recipient == null)
            {
                throw new ArgumentException("recipient's jabber ID can't be null", "recipient");
            }
            if (string.IsNullOrEmpty(messageId))
            {
                throw new ArgumentException("message ID can't be null or empty", "messageId");
            }
            // Only the bare form without the resource is stored, the same as in
            // GetCachedMessagesRequest.
            this.recipient = recipient.JabberIDNoResource;
            this.messageId = messageId;
        }

        #region IXMLPacket Members

        public override void GetProperties(XmlNode properties)
        {
            base.GetProperties(properties);
            XmlElement iqElement = properties["iq"]["query"];

            XMLNodeUtilities.SetElementText(iqElement, RECIPIENT_NODE, this.recipient, _iqTypeId);
            XMLNodeUtilities.SetElementText(iqElement, MESSAGE_ID_NODE, this.messageId, _iqTypeId);
        }

        public override void SetProperties(XmlNode properties)
        {
            base.SetProperties(properties);
            XmlElement iqElement = properties["iq"]["query"];

            // Children are found by name with no namespace argument. Each missing child leaves its
            // field unchanged, which is empty on a default-constructed instance, so one value can
            // arrive without the other.
            XmlElement subElement = iqElement[RECIPIENT_NODE];
            if (subElement != null) this.recipient = subElement.InnerText;

            subElement = iqElement[MESSAGE_ID_NODE];
            if (subElement != null) this.messageId = subElement.InnerText;
        }

        #endregion
    }
}
