using System;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// Base of the messages users exchange: addressee, sender, text, id and UTC time.
    /// </summary>
    [Serializable]
    public abstract class Message
    {
        /// <summary>
        /// Constructs an empty message with a new id, sent now.
        /// </summary>
        protected Message()
            : this(string.Empty, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Constructs a message with a new id, sent now.
        /// </summary>
        /// <param name="to">JabberId of the recipient.</param>
        /// <param name="from">JabberId of the sender.</param>
        /// <param name="text">Text of the message.</param>
        protected Message(string to, string from, string text)
            : this(to, from, text, Guid.NewGuid().ToString(), DateTime.UtcNow)
        {
        }

        /// <param name="to">JabberId of the recipient.</param>
        /// <param name="from">JabberId of the sender.</param>
        /// <param name="text">Text of the message.</param>
        /// <param name="messageId">Message ID.</param>
        /// <param name="time">UTC time the message was sent.</param>
        protected Message(string to, string from, string text, string messageId, DateTime time)
        {
            To = to;
            From = from;
            Text = text;
            MessageId = messageId;
            Time = time;
        }

        /// <summary>
        /// Gets or sets the addressee.
        /// </summary>
        public string To { get; set; }

        /// <summary>
        /// Gets or sets the sender.
        /// </summary>
        public string From { get; set; }

        /// <summary>
        /// Gets or sets the text of the message.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the message ID.
        /// </summary>
        public string MessageId { get; set; }

        /// <summary>
        /// Gets or sets the UTC time the message was sent.
        /// </summary>
        public DateTime Time { get; set; }
    }
}
