using System;
using System.ComponentModel;

namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// Represents a user of IM system.
    /// </summary>
    [Serializable]
    public sealed class User
    {
        /// <summary>
        /// Constructs an instance of the class.
        /// </summary>
        /// <param name="userId">Represents id of the user. It can't be <see langword="null"/>.</param>
        /// <param name="systemId">System which user has logged in.</param>
        /// <param name="version">Client's version.</param>
        /// <param name="customerName">Name of client's customer.</param>
        /// <param name="email">User's email address.</param>
        /// <param name="firstName">User's first name.</param>
        /// <param name="lastName">User's last name.</param>
        /// <param name="role">User's role.</param>
        /// <param name="systemGroup">Name of the system group.</param>
        /// <param name="displayName">User's display name.</param>
        public User(string userId, uint systemId, string version, string customerName, string email, 
            string firstName, string lastName, UserRole role, string systemGroup, string displayName)
        {
            // Every string argument must be non-null, but empty strings pass. systemId is not
            // range-checked.
            if (userId == null)
            {
                throw new ArgumentNullException("userId");
            }
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }
            if (customerName == null)
            {
                throw new ArgumentNullException("customerName");
            }
            if (email == null)
            {
                throw new ArgumentNullException("email");
            }
            if (firstName == null)
            {
                throw new ArgumentNullException("firstName");
            }
            if (lastName == null)
            {
                throw new ArgumentNullException("lastName");
            }
            if (systemGroup == null)
            {
                throw new ArgumentNullException("systemGroup");
            }
            if (displayName == null)
            {
                throw new ArgumentNullException("displayName");
            }
            // The role is checked before any field is assigned, using the same rule as the Role
            // setter.
            checkUserRoleValue(role);
            _userId = userId;
            _systemId = systemId;
            _version = version;
            _customerName = customerName;
            _email = email;
            _firstName = firstName;
            _lastName = lastName;
            _role = role;
            _systemGroup = systemGroup;
            _displayName = displayName;
        }

        /// <summary>
        /// Constructs an instance of the class with default parameters.
        /// </summary>
        public User()
            : this(string.Empty, 0, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, UserRole.Unknown, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Gets or sets user's customer name.
        /// </summary>
        public string CustomerName
        {
            get
            {
                return _customerName;
            }
            // Unlike the constructor, this and the other string setters accept null. Only UserId
            // and Role check their input.
            set
            {
                _customerName = value;
            }
        }

        /// <summary>
        /// Gets or sets user's display name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        /// <summary>
        /// Gets or sets user's email.
        /// </summary>
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }

        /// <summary>
        /// Gets or sets user's first name.
        /// </summary>
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
            }
        }

        /// <summary>
        /// Gets user's last name.
        /// </summary>
        public string LastName
        {
            // There is no setter, so only the constructor sets the last name.
            get
            {
                return _lastName;
            }
        }

        /// <summary>
        /// Gets or sets user's role.
        /// </summary>
        public UserRole Role
        {
            get
            {
                return _role;
            }
            set
            {
                // A value cast from an integer that names no UserRole member throws
                // InvalidEnumArgumentException, and the previous role is kept.
                checkUserRoleValue(value);
                _role = value;
            }
        }

        /// <summary>
        /// Gets or sets user's group.
        /// </summary>
        public string SystemGroup
        {
            get
            {
                return _systemGroup;
            }
            set
            {
                _systemGroup = value;
            }
        }

        /// <summary>
        /// Gets or sets user's system id.
        /// </summary>
        public uint SystemId
        {
            get
            {
                return _systemId;
            }
            set
            {
                // Any uint is accepted, including 0, which the default constructor uses.
                _systemId = value;
            }
        }

        /// <summary>
        /// Gets or sets user's ID.
        /// </summary>
        public string UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                // Null or empty values are ignored without error and the previous ID is kept, so
                // assigning "" cannot clear it.
                if(!string.IsNullOrEmpty(value))
                {
                    _userId = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets user's client version.
        /// </summary>
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        private static void checkUserRoleValue(UserRole value)
        {
            // Enum.IsDefined accepts only values that match a declared member exactly.
            if (!Enum.IsDefined(typeof(UserRole), value))
            {
                throw new InvalidEnumArgumentException(string.Format(
                    "{0} value doesn't represent a known user role.", value.ToString()));
            }
        }

        /// <summary>
        /// Every constructor path assigns all fields, so these initial values are always replaced.
        /// The default constructor ends with SystemId 0, not 2147483647.
        /// </summary>
        private UserRole _role;
        private string _customerName = string.Empty;
        private string _displayName = string.Empty;
        private string _email = string.Empty;
        private string _firstName = string.Empty;
        private string _lastName = string.Empty;
        private string _systemGroup = string.Empty;
        // default value
        private uint _systemId = int.MaxValue;
        private string _userId = string.Empty;
        private string _version = string.Empty;
    }
}
