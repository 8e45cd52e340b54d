using System;
using System.ComponentModel;
using System.Diagnostics;

namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// Contains (not necessarily the full) information about the contact.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("UserId = {UserId}, DisplayName = {DisplayName}, Group = {Group}, Status = {Status}, Blocked = {Blocked}")]
    public sealed class Contact
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="Contact"/>.
        /// </summary>
        /// <param name="userId">User's name. Cannot be null or empty.</param>
        /// <param name="displayName">Display name. Cannot be null or empty.</param>
        /// <param name="group">System's (user's) group. Cannot be null.</param>
        /// <param name="status">Contact's <see cref="UserStatus"/>.</param>
        /// <param name="blocked">Indicates whether the user (contact) is blocked.</param>
        public Contact(string userId, string displayName, string group, UserStatus status, bool blocked)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("The user's name cannot be empty or null.");
            }
            _userId = userId;

            if (string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentException("The display name cannot be empty or null.");
            }
            _displayName = displayName;

            if (group == null)
            {
                throw new ArgumentException("The group's name be null.");
            }
            _group = group;

            this.checkContactStatusValue(status);
            _status = status;
            _blocked = blocked;
        }

        /// <summary>
        /// Returns the user's name (id);
        /// </summary>
        public string UserId
        {
            [DebuggerStepThrough]
            get { return _userId; }
        }

        /// <summary>
        /// Indicates user's display name.
        /// </summary>
        public string DisplayName
        {
            [DebuggerStepThrough]
            get { return _displayName; }
        }

        /// <summary>
        /// Indicates user's (system's) group.
        /// </summary>
        public string Group
        {
            [DebuggerStepThrough]
            get { return _group; }
        }

        /// <summary>
        /// Returns the user status.
        /// </summary>
        public UserStatus Status
        {
            [DebuggerStepThrough]
            get { return _status; }
        }
        
        private void checkContactStatusValue(UserStatus status)
        {
            if (status != UserStatus.Available && status != UserStatus.Unavailable)
            {
                throw new InvalidEnumArgumentException("status", (int) status, typeof (UserStatus));
            }
        }

        /// <summary>
        /// Indicates whether the contact is blocked.
        /// </summary>
        public bool Blocked
        {
            [DebuggerStepThrough]
            get { return _blocked; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UserStatus _status = default(UserStatus);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _blocked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _userId = string.Empty;       
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]        
        private string _displayName = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]        
        private string _group = string.Empty;        
    }
}
