using System;
using System.Collections.Generic;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// Message that is sent to multiple recipients.
    /// </summary>
    [Serializable]
    public sealed class BroadcastMessage : Message
    {
        /// <summary>
        /// This stays null when the four-argument constructor is used, so Recipients can return
        /// null.
        /// </summary>
        private IList<Contact> _recipients = null;

        /// <summary>
        /// Constructs a new instance of the <see cref="BroadcastMessage"/>.
        /// </summary>
        /// <param name="to">JabberId of the recipient.</param>
        /// <param name="from">JabberId of the sender.</param>
        /// <param name="text">Text of the message.</param>
        /// <param name="messageId">Message ID.</param>
        public BroadcastMessage(string to, string from, string text, string messageId)
            :base(to, from, text, messageId, DateTime.UtcNow)
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="BroadcastMessage"/>.
        /// </summary>
        /// <param name="from">JabberId of the sender.</param>
        /// <param name="recipients">Collection of targeted recipients.</param>
        /// <param name="text">Text of the message.</param>
        public BroadcastMessage(IList<Contact> recipients, string from, string text) :
            base(string.Empty, from, text)
        {
            // The list reference is kept, not copied, so later changes made by the caller show
            // through Recipients. The base addressee is empty here, and the list carries the
            // targets.
            _recipients = recipients;
            
        }

        /// <summary>
        /// Contacts that message is addressed to.
        /// </summary>
        public IList<Contact> Recipients
        {
            get
            {
                return _recipients;
            }
        }
    }
}
