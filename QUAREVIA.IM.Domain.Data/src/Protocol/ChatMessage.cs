using System;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// Message which contains a text.
    /// </summary>
    [Serializable]
    public sealed class ChatMessage : Message
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ChatMessage"/>.
        /// </summary>
        public ChatMessage()
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ChatMessage"/>.
        /// </summary>
        /// <param name="to">JabberId of the recipient.</param>
        /// <param name="from">JabberId of the sender.</param>
        /// <param name="text">Text of the message.</param>
        public ChatMessage(string to, string from, string text) :
            base(to, from, text)
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ChatMessage"/>.
        /// </summary>
        /// <param name="to">JabberId of the recipient.</param>
        /// <param name="from">JabberId of the sender.</param>
        /// <param name="text">Text of the message.</param>
        /// <param name="messageId">Message ID.</param>
        public ChatMessage(string to, string from, string text, string messageId) :
            base(to, from, text, messageId, DateTime.UtcNow)
        {
        }
    }
}
