using System;
using System.Collections.Generic;

namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// Encapsulates an ability to save preferences for IMService.
    /// </summary>
    [Serializable]
    public sealed class IMPreferences : ICloneable
    {
        private bool _availableStatus = true;
        private string _displayName = string.Empty;
        private int _broadcastTimeout = 60;
        private bool _confirmLiveChatClosing = true;
        private List<MessageTemplate> _messageTemplates = new List<MessageTemplate>();

        /// <summary>
        /// Constructs a new instance of the <see cref="IMPreferences"/> class using the default parameters.
        /// </summary>
        public IMPreferences()
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="IMPreferences"/> class using the specified parameters.
        /// </summary>
        /// <param name="availableStatus">User's selectedUserAvailableState.</param>
        /// <param name="displayName">User's display name.</param>
        /// <param name="broadcastTimeout">IM Broadcast Timeout to use. (in seconds)</param>
        /// <param name="confirmLiveChatClosing">Indicates whether Live Chat should attempt to confirm closing of chat windows.</param>
        public IMPreferences(bool availableStatus, string displayName, int broadcastTimeout, bool confirmLiveChatClosing)
            : this(availableStatus, displayName, broadcastTimeout, confirmLiveChatClosing, null)
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="IMPreferences"/> class using the specified parameters.
        /// </summary>
        /// <param name="availableStatus">User's selectedUserAvailableState.</param>
        /// <param name="displayName">User's display name.</param>
        /// <param name="broadcastTimeout">IM Broadcast Timeout to use. (in seconds)</param>
        /// <param name="confirmLiveChatClosing">Indicates whether Live Chat should attempt to confirm closing of chat windows.</param>
        /// <param name="messageTemplates">List with the MessageTemplates.</param>
        public IMPreferences(bool availableStatus, string displayName, int broadcastTimeout, bool confirmLiveChatClosing, List<MessageTemplate> messageTemplates)
        {
            if(string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException("displayName", "displayName can't be null or empty");
            }

            if(broadcastTimeout <= 0)
            {
                throw new ArgumentException("timeout can't be negative", "broadcastTimeout");
            }

            _availableStatus = availableStatus;
            _displayName = displayName;
            _broadcastTimeout = broadcastTimeout;
            _confirmLiveChatClosing = confirmLiveChatClosing;

            if (messageTemplates != null)
            {
                _messageTemplates = messageTemplates;
            }
        }

        /// <summary>
        /// Gets or sets the value of the user's available status preference.
        /// </summary>
        public bool AvailableStatus
        {
            get { return _availableStatus; }
            set { _availableStatus = value; }
        }

        /// <summary>
        /// Gets or sets the user's display name preference.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("DisplayName");
                }

                _displayName = value;
            }
        }

        /// <summary>
        /// Gets or sets the IM Broadcast timeout.
        /// </summary>
        /// <exception cref="ArgumentException">The specified value is a non-positive.</exception>
        public int BroadcastTimeout
        {
            get { return _broadcastTimeout; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentException("timeout can't be negative");
                }

                _broadcastTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether Live Chat should attempt to confirm closing of chat windows.
        /// </summary>
        public bool ConfirmLiveChatClosing
        {
            get
            {
                return _confirmLiveChatClosing;
            }
            set
            {
                _confirmLiveChatClosing = value;
            }
        }

        /// <summary>
        /// Gets the list of message templates preferences.
        /// </summary>
        public List<MessageTemplate> MessageTemplates
        {
            get { return _messageTemplates; }
        }

        #region ICloneable

        /// <summary>
        /// Clones the current instance of the <see cref="IMPreferences"/>.
        /// </summary>
        public object Clone()
        {
            var clone = (IMPreferences)MemberwiseClone();
            clone._messageTemplates = new List<MessageTemplate>(MessageTemplates);
            return clone;
        }

        #endregion
    }
}
