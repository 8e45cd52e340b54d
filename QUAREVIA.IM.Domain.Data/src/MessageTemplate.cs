using System;

namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// Represents the message keystroke template.
    /// </summary>
    /// <remarks>
    /// 	<para>
    /// 		<font color="#000000">Represents the message keystroke template for the IM instance.</font>
    /// 	</para>
    /// </remarks>
    [Serializable]
    public sealed class MessageTemplate : ICloneable
    {
        /// <summary>
        /// Both fields stay null after the parameterless constructor, and no member replaces null
        /// with an empty string.
        /// </summary>
        private string _keystroke;
        private string _messageTemplate;

        /// <summary>
        /// Constructs a new instance of the <see cref="MessageTemplate"/> class using a specified keystroke and message template.
        /// </summary>
        /// <param name="keystroke">The keystroke associated with this template.</param>
        /// <param name="messageTemplate">The message template associated with this template.</param>
        public MessageTemplate(string keystroke, string messageTemplate)
        {
            // Values are stored as given, null included.
            _keystroke = keystroke;
            _messageTemplate = messageTemplate;
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="MessageTemplate"/> class using a default value.
        /// </summary>
        public MessageTemplate()
        {
        }

        /// <summary>
        /// Gets or sets the keystroke value for the message template.
        /// </summary>
        /// <remarks>
        /// 	<para>
        /// 		<font color="#000000">The keystroke used for the <see cref="QUAREVIA.IM.Domain.Data.MessageTemplate">MessageTemplate</see>.</font>
        /// 	</para>
        /// </remarks>
        public string KeyStroke
        {
            get { return _keystroke;}
            set { _keystroke = value; }
        }

        /// <summary>
        /// Gets or sets the message for the Message Template.
        /// </summary>
        public string Message
        {
            get { return _messageTemplate;}
            set { _messageTemplate = value; }
        }

        #region ICloneable

        /// <summary>
        /// Clones the current instance of the <see cref="QUAREVIA.IM.Domain.Data.MessageTemplate">MessageTemplate</see>.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone makes a shallow copy. Both fields are immutable strings, so setting
            // KeyStroke or Message on the clone never changes the original.
            return MemberwiseClone();            
        }

        #endregion
    }
}
